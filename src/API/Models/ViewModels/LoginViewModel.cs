/*
 * Login form input; both fields are required and show Vietnamese validation messages when empty.
 */
using System.ComponentModel.DataAnnotations;

namespace API.Models.ViewModels
{
    public class LoginViewModel
    {
        [Required(ErrorMessage = "Vui lòng nhập tài khoản")]
        public string TaiKhoan { get; set; } = "";
        [Required(ErrorMessage = "Vui lòng nhập mật khẩu")]
        public string MatKhau { get; set; } = "";
    }
}
