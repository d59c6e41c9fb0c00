/*
 * Loads the customer list from the KhachHang route through the injected IApiService.
 */
using Admin.Service.IService;
using API.Models.DTO;

namespace Admin.Service
{
    public class KhachHangService : IKhachHangService
    {
        private readonly IApiService _api;

        public KhachHangService(IApiService api)
        {
            _api = api;
        }

        /// <summary>
        /// A null reply becomes an empty list, so callers never receive null.
        /// </summary>
        public async Task<List<KhachHangDTO>> GetAll() => await _api.GetAsync<List<KhachHangDTO>>("KhachHang") ?? new();
    }
}
