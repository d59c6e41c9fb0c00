/*
 * Contract for fetching the whole customer list as KhachHangDTO items.
 */
using API.Models.DTO;

namespace Admin.Service.IService
{
    public interface IKhachHangService
    {
        Task<List<KhachHangDTO>> GetAll();
    }
}
