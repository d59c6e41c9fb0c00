namespace API.Models.DTO
{
    public class ChiTietMonAnDTO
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
        public List<AnhDTO> DanhSachAnh { get; set; } = new();
        // Tên món ăn, loại vị và đóng gói (NguyenLieu) do API ghép vào
        public string Ten { get; set; } = "";
        public string LoaiVi { get; set; } = "";
        public string NguyenLieu { get; set; } = "";
        // Số lượng khách đặt khi bán hàng
        public int SoLuongDat { get; set; } = 1;
    }
}
