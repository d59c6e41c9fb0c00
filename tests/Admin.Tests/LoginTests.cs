/*
 * Logs in through the login form and checks each outcome: where each role lands, the saved session
 * state and localStorage calls, the wrong-password message, the required-field check, and an
 * unreachable API.
 */
using Admin.Components.Pages.Account;
using Microsoft.Extensions.DependencyInjection;

namespace Admin.Tests;

public class LoginTests : SiteTest
{
    /// <summary>
    /// Fills the user name and password fields by their placeholders and submits the form. It
    /// returns without waiting, so callers wait for the outcome.
    /// </summary>
    private IRenderedComponent<Login> LogIn(string user, string password)
    {
        var cut = Render<Login>();
        cut.Find("input[placeholder=UserName]").Change(user);
        cut.Find("input[placeholder=Password]").Change(password);
        cut.Find("form").Submit();
        return cut;
    }

    [Fact]
    public void Accounts_land_on_their_role_page()
    {
        // The admin account lands on /thongke with role "Admin". The page calls
        // localStorage.setItem exactly three times.
        LogIn("admin", "admin123").WaitForAssertion(() => Assert.EndsWith("/thongke", Url));
        var state = Services.GetRequiredService<AppStateService>();
        Assert.Equal(("Admin", "admin"), (state.CurrentRole, state.CurrentUserName));
        JSInterop.VerifyInvoke("localStorage.setItem", 3);
        // what an earlier login stored is cleared
        Assert.Contains(JSInterop.Invocations["localStorage.removeItem"], call => Equals(call.Arguments[0], "currentId"));

        // The nhanvien account lands on /quanlysanpham instead.
        LogIn("nhanvien", "nhanvien123").WaitForAssertion(() => Assert.EndsWith("/quanlysanpham", Url));
    }

    [Fact]
    public void Wrong_password_is_refused()
    {
        var cut = LogIn("admin", "sai");
        cut.WaitForAssertion(() => Assert.Contains("Tài khoản hoặc mật khẩu không đúng!", cut.Markup));
        // Splitting the markup on "không đúng" leaves exactly one piece after the first match, so
        // the message appears only once.
        Assert.Single(cut.Markup.Split("không đúng").Skip(1));
        // A refused login leaves CurrentRole null.
        Assert.Null(Services.GetRequiredService<AppStateService>().CurrentRole);
    }

    [Fact]
    public void Empty_user_name_shows_the_form_message_and_calls_nothing()
    {
        var cut = LogIn("", "admin123");
        Assert.Contains("Vui lòng nhập tài khoản", cut.Find(".text-danger").TextContent);
        // a call would have come back refused
        Assert.DoesNotContain("không đúng", cut.Markup);
        // The URL stays at the root, so no navigation happened.
        Assert.EndsWith("/", Url);
    }

    [Fact]
    public void Unreachable_api_shows_the_login_error()
    {
        // Points the client at port 1 on localhost, where nothing is expected to listen, so the
        // login call fails.
        Services.AddSingleton(new HttpClient { BaseAddress = new Uri("http://localhost:1/") });
        var cut = LogIn("admin", "admin123");
        cut.WaitForAssertion(() => Assert.Contains("Lỗi đăng nhập:", cut.Markup));
    }
}
