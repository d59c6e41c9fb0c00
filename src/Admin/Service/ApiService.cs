/*
 * Thin JSON wrapper over the HttpClient to the API that the entity services call. Its methods
 * report failure in different ways, so callers must handle each one separately.
 */
using System.Net.Http.Json;
using Admin.Service.IService;

namespace Admin.Service
{
    public class ApiService : IApiService
    {
        private readonly HttpClient _http;

        public ApiService(HttpClient http)
        {
            _http = http;
        }

        public Task<T?> GetAsync<T>(string url) => _http.GetFromJsonAsync<T>(url);

        /// <summary>
        /// Builds the request path as url/id.
        /// </summary>
        public Task<T?> GetbyId<T, TKey>(TKey id, string url) => _http.GetFromJsonAsync<T>($"{url}/{id}");

        public async Task<TResponse?> PostAsync<TRequest, TResponse>(string url, TRequest body)
        {
            var response = await _http.PostAsJsonAsync(url, body);
            // A non-success status throws here, unlike PutAsync and DeleteAsync, which return
            // false.
            response.EnsureSuccessStatusCode();
            return await response.Content.ReadFromJsonAsync<TResponse>();
        }

        public async Task<bool> PutAsync<T>(string url, T body)
        {
            var response = await _http.PutAsJsonAsync(url, body);
            return response.IsSuccessStatusCode;
        }

        public async Task<bool> DeleteAsync<T>(string url, T body)
        {
            // This DELETE request sends the body as JSON content.
            var response = await _http.SendAsync(new HttpRequestMessage(HttpMethod.Delete, url) { Content = JsonContent.Create(body) });
            return response.IsSuccessStatusCode;
        }
    }
}
