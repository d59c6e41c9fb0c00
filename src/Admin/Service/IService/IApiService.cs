/*
 * Generic HTTP calls to the back-end API by relative route: reads and POST give a nullable
 * deserialized result, while PUT and DELETE give only a success flag.
 */
namespace Admin.Service.IService
{
    public interface IApiService
    {
        Task<T?> GetAsync<T>(string url);
        Task<T?> GetbyId<T, TKey>(TKey id, string url);
        Task<TResponse?> PostAsync<TRequest, TResponse>(string url, TRequest body);
        Task<bool> PutAsync<T>(string url, T body);
        Task<bool> DeleteAsync<T>(string url, T body);
    }
}
