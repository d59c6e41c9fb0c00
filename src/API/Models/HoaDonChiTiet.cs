namespace API.Models
{
    public class HoaDonChiTiet
    {
        public string HoaDonId { get; set; } = "";
        public int Soluong { get; set; }
    }
}
