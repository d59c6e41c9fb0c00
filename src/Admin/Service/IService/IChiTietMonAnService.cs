/*
 * Reads dish variants, either all of them or those of one MonAnId.
 */
using API.Models.DTO;

namespace Admin.Service.IService
{
    public interface IChiTietMonAnService
    {
        Task<List<ChiTietMonAnDTO>> GetAll();
        Task<List<ChiTietMonAnDTO>> GetChiTiet(string monAnId);
    }
}
