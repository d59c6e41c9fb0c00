/*
 * Shows a login form bound to a LoginViewModel and, once the form passes validation, sends it to
 * the account service. On success it writes the user's id, role and user name to browser
 * localStorage through JS interop and into the shared AppStateService, then navigates to a page
 * chosen by role. On its first interactive render it removes those same three localStorage keys,
 * so landing on this route clears what a previous login stored. Failures set ErrorMessage, which
 * the form shows as an alert above the inputs.
 */
using API.Models.DTO;
using API.Models.ViewModels;
using Admin.Service.IService;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Server.ProtectedBrowserStorage;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Http;
using Microsoft.JSInterop;
using System;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace Admin.Components.Pages.Account
{
    /// <summary>
    /// Routed at the site root, which is also where LoginUserAsync sends users whose role matches
    /// neither known value.
    /// </summary>
    [Layout(typeof(Admin.Components.Layout.LoginLayout))]
    [Route("/")]
    public class Login : ComponentBase
    {
        /// <summary>
        /// Set on the first render so the localStorage clearing in OnAfterRenderAsync runs only
        /// once for this component instance.
        /// </summary>
        private bool _hasRendered = false;

        [Inject] private IJSRuntime JS { get; set; }
        [Inject] private AppStateService AppState { get; set; }
        [Inject] private ProtectedLocalStorage localStorage { get; set; }
        [Inject] private IHttpContextAccessor HttpContextAccessor { get; set; }
        [Inject] private NavigationManager Navigation { get; set; }
        [Inject] private ITaiKhoanService taiKhoanService { get; set; }

        [CascadingParameter]
        private HttpContext httpContext { get; set; }

        /// <summary>
        /// Posted form fields named for the "login" form bind into this model, and the initializer
        /// gives the first render a non-null model to bind to.
        /// </summary>
        [SupplyParameterFromForm]
        private LoginViewModel Input { get; set; } = new();

        /// <summary>
        /// While empty, no alert element is rendered. LoginUserAsync resets it at the start of each
        /// attempt.
        /// </summary>
        private string ErrorMessage = string.Empty;

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Sequence numbers are fixed literals that the renderer uses to diff one render
            // against the next, so they must stay unique and unchanged when markup is edited.
            builder.AddMarkupContent(0, "<link href=\"css/Login.css\" rel=\"stylesheet\">\r\n<link href=\"https://cdn.jsdelivr.net/npm/bootstrap-icons@1.10.5/font/bootstrap-icons.css\" rel=\"stylesheet\">\r\n");

            builder.OpenComponent<PageTitle>(1);
            builder.AddAttribute(2, "ChildContent", (RenderFragment)(title => title.AddContent(3, "Login")));
            builder.CloseComponent();
            builder.AddMarkupContent(4, "\r\n");

            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "class", "signup-container");
            builder.OpenComponent<EditForm>(7);
            builder.AddComponentParameter(8, "Model", Input);
            // EditForm raises OnValidSubmit only after the DataAnnotationsValidator inside the
            // form passes, so LoginUserAsync only runs for input that satisfies the view model's
            // annotations.
            builder.AddComponentParameter(9, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, LoginUserAsync));
            builder.AddComponentParameter(10, "FormName", "login");
            // The EditContext argument is not used. The inputs bind directly to the Input fields.
            builder.AddAttribute(11, "ChildContent", (RenderFragment<EditContext>)(context => form =>
            {
                form.OpenComponent<DataAnnotationsValidator>(12);
                form.CloseComponent();
                form.AddMarkupContent(13, "\r\n        ");
                form.AddMarkupContent(14, "<h2 style=\"text-align:center;\">Login</h2>");

                if (!string.IsNullOrEmpty(ErrorMessage))
                {
                    form.OpenElement(15, "div");
                    form.AddAttribute(16, "class", "alert alert-danger mt-3");
                    form.AddAttribute(17, "role", "alert");
                    form.AddContent(18, ErrorMessage);
                    form.CloseElement();
                }

                form.OpenElement(19, "div");
                form.AddAttribute(20, "class", "text-box");
                form.OpenComponent<InputText>(21);
                form.AddComponentParameter(22, "id", "Input.UserName");
                form.AddComponentParameter(23, "class", "login-text");
                form.AddComponentParameter(24, "autocomplete", "username");
                form.AddComponentParameter(25, "aria-required", "true");
                form.AddComponentParameter(26, "placeholder", "UserName");
                // Value, ValueChanged and ValueExpression together form the two-way binding.
                // ValueExpression lets InputText and the matching ValidationMessage identify the
                // TaiKhoan field for validation messages.
                form.AddComponentParameter(27, "Value", Input.TaiKhoan);
                form.AddComponentParameter(28, "ValueChanged", EventCallback.Factory.Create<string>(this, (string value) => Input.TaiKhoan = value));
                form.AddComponentParameter(29, "ValueExpression", (Expression<Func<string>>)(() => Input.TaiKhoan));
                form.CloseComponent();
                form.AddMarkupContent(30, "\r\n            ");
                form.OpenComponent<ValidationMessage<string>>(31);
                form.AddComponentParameter(32, "For", (Expression<Func<string>>)(() => Input.TaiKhoan));
                form.AddAttribute(33, "class", "text-danger");
                form.CloseComponent();
                form.CloseElement();
                form.AddMarkupContent(34, "\r\n\r\n\r\n        \r\n        ");

                form.OpenElement(35, "div");
                form.OpenComponent<InputText>(36);
                // A password-type input, bound to MatKhau in the same way as the user name.
                form.AddComponentParameter(37, "type", "password");
                form.AddComponentParameter(38, "id", "Input.Password");
                form.AddComponentParameter(39, "class", "form-control login-text");
                form.AddComponentParameter(40, "autocomplete", "current-password");
                form.AddComponentParameter(41, "placeholder", "Password");
                form.AddComponentParameter(42, "Value", Input.MatKhau);
                form.AddComponentParameter(43, "ValueChanged", EventCallback.Factory.Create<string>(this, (string value) => Input.MatKhau = value));
                form.AddComponentParameter(44, "ValueExpression", (Expression<Func<string>>)(() => Input.MatKhau));
                form.CloseComponent();
                form.AddMarkupContent(45, "\r\n            ");
                form.OpenComponent<ValidationMessage<string>>(46);
                form.AddComponentParameter(47, "For", (Expression<Func<string>>)(() => Input.MatKhau));
                form.AddAttribute(48, "class", "text-danger");
                form.CloseComponent();
                form.CloseElement();
                form.AddMarkupContent(49, "\r\n\r\n        ");

                form.AddMarkupContent(51, "\r\n        ");
                form.AddMarkupContent(52, "<div><button class=\"login-text\" type=\"submit\">\r\n                Log in\r\n            </button></div>");
            }));
            builder.CloseComponent();
            builder.CloseElement();
        }

        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender && !_hasRendered)
            {
                _hasRendered = true;
                // Đảm bảo chỉ xóa localStorage 1 lần duy nhất khi render lần đầu
                await JS.InvokeAsync<string>("localStorage.removeItem", "currentId");
                await JS.InvokeAsync<string>("localStorage.removeItem", "currentRole");
                await JS.InvokeAsync<string>("localStorage.removeItem", "currentUserName");

                // Re-renders so markup can reflect the cleared state. On that next render
                // firstRender is false, so this block does not run again.
                StateHasChanged();
            }
        }

        public async Task LoginUserAsync()
        {
            // Clears any earlier message so a retry that succeeds or fails differently does not
            // show a stale alert.
            ErrorMessage = string.Empty;
            try
            {
                var user = await taiKhoanService.Login(Input);
                // A null result from the service is treated as wrong credentials. The method
                // returns before touching storage or navigation.
                if (user == null)
                {
                    ErrorMessage = "Tài khoản hoặc mật khẩu không đúng!";
                    return;
                }

                // Plain values are written under the three keys that the first render removes, so
                // a later visit to this page wipes them again.
                await JS.InvokeVoidAsync("localStorage.setItem", "currentId", user.Id);
                await JS.InvokeVoidAsync("localStorage.setItem", "currentRole", user.Quyen);
                await JS.InvokeVoidAsync("localStorage.setItem", "currentUserName", user.UserName);
                // Also keeps the role and user name in AppStateService so other components in the
                // same circuit can read them without JS interop.
                AppState.CurrentRole = user.Quyen;
                AppState.CurrentUserName = user.UserName;



                // The role picks the target page: "Admin" goes to /thongke, "NhanVien" goes to
                // /quanlysanpham, and any other value, including null, goes back to "/", this
                // login route.
                Navigation.NavigateTo(user.Quyen switch
                {
                    "Admin" => "/thongke",
                    "NhanVien" => "/quanlysanpham",
                    _ => "/"
                });
            }
            catch (Exception ex)
            {
                // Any exception from the service call or the JS interop calls ends up here and is
                // shown with a fixed prefix followed by the exception's message.
                ErrorMessage = "Lỗi đăng nhập: " + ex.Message;
            }
        }
    }
}
