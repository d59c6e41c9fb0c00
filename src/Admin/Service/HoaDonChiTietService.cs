/*
 * Implements IHoaDonChiTietService, which declares no members to fulfil.
 */
using Admin.Service.IService;

namespace Admin.Service
{
    public class HoaDonChiTietService : IHoaDonChiTietService
    {
    }
}
