namespace Admin
{
    // Người dùng đang đăng nhập, giữ trong phiên (circuit) của trình duyệt
    public class AppStateService
    {
        public string? CurrentRole { get; set; }
        public string? CurrentUserName { get; set; }
    }
}
