namespace API.Models.DTO
{
    public class DiaChiDTO
    {
        public string Tinh { get; set; } = "";
        public string DiaChiCuThe { get; set; } = "";
        // true: địa chỉ mặc định
        public bool TrangThai { get; set; }
    }
}
