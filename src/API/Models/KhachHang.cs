/*
 * Customer that holds only an optional linked NguoiDung record.
 */
namespace API.Models
{
    public class KhachHang
    {
        public NguoiDung? NguoiDung { get; set; }
    }
}
