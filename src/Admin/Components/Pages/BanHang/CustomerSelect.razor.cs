/*
 * Popup list of customers that is loaded once from the customer service during initialization and
 * filtered by the search box on every render. Active customers are listed before inactive ones.
 * Clicking an active customer raises OnCustomerSelected and then OnClose. Clicks on inactive
 * customers do nothing. The parent controls display through Visible, and the customer data still
 * loads while Visible is false.
 */
using Admin.Service.IService;
using API.Models.DTO;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;


namespace Admin.Components.Pages.BanHang
{
    public class CustomerSelect : ComponentBase
    {
        [Inject] private IKhachHangService KhachHangService { get; set; }

        /// <summary>
        /// When false, BuildRenderTree emits nothing, but the loaded Customers and the current
        /// searchTerm are kept.
        /// </summary>
        [Parameter] public bool Visible { get; set; }
        [Parameter] public EventCallback<KhachHangDTO> OnCustomerSelected { get; set; }
        [Parameter] public EventCallback OnClose { get; set; }

        private List<KhachHangDTO> Customers = new();
        /// <summary>
        /// Updated on every keystroke by the input's oninput binder, so the list narrows as the
        /// user types.
        /// </summary>
        private string searchTerm = "";

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            if (!Visible)
            {
                return;
            }

            builder.AddMarkupContent(0, "<div class=\"customer-select-overlay\"></div>\r\n    ");
            builder.OpenElement(1, "div");
            builder.AddAttribute(2, "class", "customer-select-box");
            builder.AddMarkupContent(3, "<h3 style=\"margin-top: 0; color: #667eea;\">Chọn khách hàng</h3>\r\n\r\n        ");

            builder.OpenElement(4, "input");
            builder.AddAttribute(5, "type", "text");
            builder.AddAttribute(6, "class", "customer-search");
            builder.AddAttribute(7, "placeholder", "Tìm kiếm khách hàng...");
            builder.AddAttribute(8, "value", BindConverter.FormatValue(searchTerm));
            // Binding to oninput instead of onchange updates searchTerm on each keystroke. The
            // event then re-renders this component, which recomputes FilteredCustomers.
            builder.AddAttribute(9, "oninput", EventCallback.Factory.CreateBinder(this, (string value) => searchTerm = value, searchTerm));
            builder.SetUpdatesAttributeName("value");
            builder.CloseElement();
            builder.AddMarkupContent(10, "\r\n\r\n        ");

            builder.OpenElement(11, "div");
            builder.AddAttribute(12, "class", "customer-select-list");
            foreach (var kh in FilteredCustomers)
            {
                builder.OpenElement(13, "div");
                // Inactive customers get the "disabled" class for styling only. Their click still
                // reaches SelectCustomer, which ignores it.
                builder.AddAttribute(14, "class", "customer-select-item " + (kh.TrangThai ? "" : "disabled"));
                // Each loop iteration has its own kh, so every item's click handler passes that
                // item's customer.
                builder.AddAttribute(15, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => SelectCustomer(kh)));

                builder.OpenElement(16, "div");
                builder.AddAttribute(17, "class", "customer-avatar");
                // The first character of HoTen serves as the avatar letter.
                builder.AddContent(18, kh.HoTen[0]);
                builder.CloseElement();
                builder.AddMarkupContent(19, "\r\n                    ");

                builder.OpenElement(20, "div");
                builder.AddAttribute(21, "class", "customer-details");
                builder.OpenElement(22, "div");
                builder.AddAttribute(23, "class", "name");
                builder.AddContent(24, kh.HoTen);
                builder.CloseElement();
                builder.AddMarkupContent(25, "\r\n                        ");
                builder.OpenElement(26, "div");
                builder.AddAttribute(27, "class", "phone");
                builder.AddContent(28, kh.Sdt);
                builder.CloseElement();
                builder.AddMarkupContent(29, "\r\n                        ");
                builder.OpenElement(30, "span");
                builder.AddAttribute(31, "class", "address-count");
                builder.AddMarkupContent(32, "Địa chỉ: ");
                // A null DiaChis list is shown as 0 addresses.
                builder.AddContent(33, kh.DiaChis?.Count ?? 0);
                builder.CloseElement();
                builder.CloseElement();
                builder.AddMarkupContent(34, "\r\n                    ");

                builder.OpenElement(35, "span");
                builder.AddAttribute(36, "class", "customer-type " + (kh.TrangThai ? "active" : ""));
                builder.AddContent(37, kh.TrangThai ? "Đang hoạt động" : "Không hoạt động");
                builder.CloseElement();
                builder.CloseElement();
            }
            builder.CloseElement();
            builder.AddMarkupContent(38, "\r\n\r\n        ");

            builder.OpenElement(39, "button");
            builder.AddAttribute(40, "class", "close-customer-select");
            builder.AddAttribute(41, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, Close));
            builder.AddMarkupContent(42, "Đóng");
            builder.CloseElement();
            builder.CloseElement();
        }

        protected override async Task OnInitializedAsync()
        {
            Customers = await KhachHangService.GetAll();
        }

        /// <summary>
        /// A blank search term keeps every customer. Otherwise a customer matches when the name
        /// contains the term ignoring case, or the phone number contains it with exact case.
        /// OrderByDescending on TrangThai puts active customers first and keeps the loaded order
        /// within each group. For example, the term "an" matches both "An" and "Lan".
        /// </summary>
        private List<KhachHangDTO> FilteredCustomers =>
            Customers.Where(kh =>
                string.IsNullOrWhiteSpace(searchTerm) ||
                kh.HoTen.Contains(searchTerm, StringComparison.OrdinalIgnoreCase) ||
                kh.Sdt.Contains(searchTerm)
            ).OrderByDescending(k => k.TrangThai).ToList();

        private async Task SelectCustomer(KhachHangDTO kh)
        {
            // Inactive customers cannot be selected, and the popup stays open.
            if (!kh.TrangThai)
            {
                return;
            }
            // The selection is delivered before the close callback, so the parent has the customer
            // before it hides the popup.
            await OnCustomerSelected.InvokeAsync(kh);
            await OnClose.InvokeAsync();
        }


        /// <summary>
        /// Closes the popup without raising a selection.
        /// </summary>
        private async Task Close() => await OnClose.InvokeAsync();
    }
}
