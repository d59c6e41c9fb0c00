using API.Models.DTO;
using API.Models.ViewModels;

namespace Admin.Service.IService
{
    public interface ITaiKhoanService
    {
        // null khi API từ chối tài khoản / mật khẩu
        Task<TaiKhoanDTO?> Login(LoginViewModel login);
    }
}
