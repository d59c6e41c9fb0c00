/*
 * Invoice header with total, creation time, type and status strings, and an optional customer.
 */
namespace API.Models
{
    public class HoaDon
    {
        public string Id { get; set; } = "";
        public float TongTien { get; set; }
        public DateTime NgayTao { get; set; }
        public string LoaiHoaDon { get; set; } = "";
        public string TrangThai { get; set; } = "";
        public KhachHang? KhachHang { get; set; }
    }
}
