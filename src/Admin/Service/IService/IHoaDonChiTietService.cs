/*
 * Declares no members, so implementing it requires nothing.
 */
namespace Admin.Service.IService
{
    public interface IHoaDonChiTietService
    {
    }
}
