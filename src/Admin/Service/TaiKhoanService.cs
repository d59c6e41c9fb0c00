/*
 * Logs in by posting the form straight to the API with HttpClient, without going through
 * IApiService.
 */
using System.Net.Http.Json;
using Admin.Service.IService;
using API.Models.DTO;
using API.Models.ViewModels;

namespace Admin.Service
{
    public class TaiKhoanService : ITaiKhoanService
    {
        private readonly HttpClient _http;

        public TaiKhoanService(HttpClient http)
        {
            _http = http;
        }

        public async Task<TaiKhoanDTO?> Login(LoginViewModel login)
        {
            var response = await _http.PostAsJsonAsync("TaiKhoan/Login", login);
            // A rejected login, or any other non-success status, gives null instead of throwing.
            if (!response.IsSuccessStatusCode)
            {
                return null;
            }
            return await response.Content.ReadFromJsonAsync<TaiKhoanDTO>();
        }
    }
}
