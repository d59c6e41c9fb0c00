/*
 * Invoice line linking an invoice id to a dish-detail id, quantity and price.
 */
namespace API.Models
{
    public class HoaDonChiTiet
    {
        public string HoaDonId { get; set; } = "";
        public string ChiTietMonAnId { get; set; } = "";
        public int Soluong { get; set; }
        public float Gia { get; set; }
    }
}
