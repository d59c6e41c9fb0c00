/*
 * Reads dish details from the API through IApiService.
 */
using Admin.Service.IService;
using API.Models.DTO;

namespace Admin.Service
{
    public class ChiTietMonAnService : IChiTietMonAnService
    {
        private readonly IApiService _api;

        public ChiTietMonAnService(IApiService api)
        {
            _api = api;
        }

        /// <summary>
        /// A null response becomes an empty list.
        /// </summary>
        public async Task<List<ChiTietMonAnDTO>> GetAll() => await _api.GetAsync<List<ChiTietMonAnDTO>>("ChiTietMonAn") ?? new();

        /// <summary>
        /// Fetches every detail and then filters them here by dish id.
        /// </summary>
        public async Task<List<ChiTietMonAnDTO>> GetChiTiet(string monAnId) => (await GetAll()).Where(ct => ct.MonAnId == monAnId).ToList();
    }
}
