/*
 * Customer transfer shape with name, phone, status and a list of addresses.
 */
namespace API.Models.DTO
{
    public class KhachHangDTO
    {
        public string HoTen { get; set; } = "";
        public string Sdt { get; set; } = "";
        public bool TrangThai { get; set; }
        public List<DiaChiDTO> DiaChis { get; set; } = new();
    }
}
