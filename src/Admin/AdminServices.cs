/*
 * Registers the Admin site's services as one extension call, each scoped so a user's circuit gets
 * its own instances. The entity services all depend on an HttpClient that Program registers
 * separately, so that registration must also exist or resolving them fails.
 */
using Admin.Service;
using Admin.Service.IService;

namespace Admin
{
    public static class AdminServices
    {
        // Các dịch vụ mà trang cần; HttpClient tới API được đăng ký riêng
        public static IServiceCollection AddAdminServices(this IServiceCollection services)
        {
            // Gives services access to the current HTTP request context.
            services.AddHttpContextAccessor();
            // Loads the DTO-to-model maps defined in MappingProfile.
            services.AddAutoMapper(typeof(MappingProfile));
            services.AddScoped<AppStateService>();
            services.AddScoped<IApiService, ApiService>();
            services.AddScoped<ITaiKhoanService, TaiKhoanService>();
            services.AddScoped<IKhachHangService, KhachHangService>();
            services.AddScoped<IChiTietMonAnService, ChiTietMonAnService>();
            services.AddScoped<IMonAnService, MonAnService>();
            services.AddScoped<IHoaDonService, HoaDonService>();
            services.AddScoped<IHoaDonChiTietService, HoaDonChiTietService>();
            return services;
        }
    }
}
