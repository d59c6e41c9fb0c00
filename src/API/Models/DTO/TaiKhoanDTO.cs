/*
 * Account result returned after login, carrying id, user name and role string.
 */
namespace API.Models.DTO
{
    public class TaiKhoanDTO
    {
        public string Id { get; set; } = "";
        public string UserName { get; set; } = "";
        public string Quyen { get; set; } = "";
    }
}
