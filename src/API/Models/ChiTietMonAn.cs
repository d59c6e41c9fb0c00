/*
 * Record of one variant of a dish, tied to the dish by the string MonAnId, with optional Guid
 * links, the quantity Soluong, the price Gia and the on/off flag TrangThai.
 */
namespace API.Models
{
    public class ChiTietMonAn
    {
        public string Id { get; set; } = "";
        public string MonAnId { get; set; } = "";
        public Guid? LoaiViId { get; set; }
        public Guid? KichCoId { get; set; }
        public Guid? NhaCungCapId { get; set; }
        public Guid? NguyenLieuId { get; set; }
        public int Soluong { get; set; }
        public float Gia { get; set; }
        public int SoNgayHSD { get; set; }
        public string? Mota { get; set; }
        public bool TrangThai { get; set; }
    }
}
