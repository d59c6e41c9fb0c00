/*
 * Popup product picker that loads menu item details once during initialization, keeping only items
 * with TrangThai true and Soluong of at least 1. It builds a sorted list of distinct NguyenLieu
 * values, shows them as tabs, and preselects the first. Each render lists the products of the
 * selected tab grouped by Ten, each with its price, a quantity stepper and a line total. The
 * stepper changes SoLuongDat on the DTO instance itself, and the add button passes that same
 * instance to OnAddProduct and then raises OnClose.
 */
using API.Models.DTO;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Admin.Service.IService;
using Microsoft.JSInterop;

namespace Admin.Components.Pages.BanHang
{
    public class ProductSelect : ComponentBase
    {
        [Inject] private IJSRuntime JS { get; set; }
        [Inject] private IChiTietMonAnService ChiTietMonAnService { get; set; }
        [Parameter] public bool Visible { get; set; }
        [Parameter] public EventCallback<ChiTietMonAnDTO> OnAddProduct { get; set; }
        [Parameter] public EventCallback OnClose { get; set; }

        /// <summary>
        /// The stepper writes the chosen quantity into SoLuongDat on these instances, so that value
        /// travels with the object handed to OnAddProduct.
        /// </summary>
        private List<ChiTietMonAnDTO> Products = new();
        private string selectedDongGoi = string.Empty;
        /// <summary>
        /// Tab labels in alphabetical order. Products whose NguyenLieu is blank get no tab.
        /// </summary>
        private List<string> allDongGoi = new();

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            if (!Visible)
            {
                return;
            }

            builder.AddMarkupContent(0, "<div class=\"customer-select-overlay\"></div>\r\n    ");
            builder.OpenElement(1, "div");
            builder.AddAttribute(2, "class", "product-select-box");
            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "product-select-list");

            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "class", "donggoi-tabs");
            foreach (var tab in allDongGoi)
            {
                builder.OpenElement(7, "button");
                builder.AddAttribute(8, "class", "choose-customer-btn " + (selectedDongGoi == tab ? "active" : ""));
                // Clicking a tab sets selectedDongGoi. Because the callback targets this
                // component, it re-renders and shows that tab's products.
                builder.AddAttribute(9, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => { selectedDongGoi = tab; }));
                builder.AddContent(10, tab);
                builder.CloseElement();
            }
            builder.CloseElement();

            // Tab membership is an exact, case-sensitive match on NguyenLieu.
            var inTab = Products.Where(p => p.NguyenLieu == selectedDongGoi);
            if (inTab.Any())
            {
                // GroupBy keeps groups in the order each Ten first appears, and items within a
                // group in list order.
                foreach (var group in inTab.GroupBy(p => p.Ten))
                {
                    builder.OpenElement(11, "div");
                    builder.AddAttribute(12, "class", "product-group");
                    builder.OpenElement(13, "h4");
                    builder.AddAttribute(14, "class", "product-title");
                    builder.AddContent(15, group.Key);
                    builder.CloseElement();

                    foreach (var product in group)
                    {
                        builder.OpenElement(16, "div");
                        builder.AddAttribute(17, "class", "product-select-item");

                        builder.OpenElement(18, "img");
                        // Uses the path of the first image, or an empty src when there are no
                        // images.
                        builder.AddAttribute(19, "src", product.DanhSachAnh?.FirstOrDefault()?.DuongDan ?? "");
                        builder.AddAttribute(20, "class", "order-img");
                        builder.AddAttribute(21, "alt", product.Ten);
                        builder.CloseElement();
                        builder.AddMarkupContent(22, "\r\n                                ");

                        builder.OpenElement(23, "div");
                        builder.AddAttribute(24, "class", "item-info");
                        builder.OpenElement(25, "div");
                        builder.AddAttribute(26, "class", "order-size");
                        builder.AddMarkupContent(27, "Thể Loại: ");
                        builder.OpenElement(28, "strong");
                        builder.AddContent(29, product.LoaiVi);
                        builder.CloseElement();
                        builder.CloseElement();
                        builder.AddMarkupContent(30, "\r\n                                    ");
                        builder.OpenElement(31, "div");
                        builder.AddAttribute(32, "class", "order-price");
                        builder.AddMarkupContent(33, "Giá: ");
                        builder.OpenElement(34, "strong");
                        builder.AddContent(35, FormatMoney(product.Gia));
                        builder.CloseElement();
                        builder.CloseElement();
                        builder.CloseElement();
                        builder.AddMarkupContent(36, "\r\n                                ");

                        builder.OpenElement(37, "div");
                        builder.AddAttribute(38, "class", "order-qty");
                        builder.OpenElement(39, "button");
                        builder.AddAttribute(40, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ChangeQty(product, -1)));
                        builder.AddContent(41, "-");
                        builder.CloseElement();
                        builder.AddMarkupContent(42, "\r\n                                    ");
                        builder.OpenElement(43, "input");
                        builder.AddAttribute(44, "type", "number");
                        // The quantity field is read-only and changes only through the minus and
                        // plus buttons.
                        builder.AddAttribute(45, "value", product.SoLuongDat);
                        builder.AddAttribute(46, "readonly");
                        builder.CloseElement();
                        builder.AddMarkupContent(47, "\r\n                                    ");
                        builder.OpenElement(48, "button");
                        builder.AddAttribute(49, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ChangeQty(product, 1)));
                        builder.AddContent(50, "+");
                        builder.CloseElement();
                        builder.CloseElement();
                        builder.AddMarkupContent(51, "\r\n                                ");

                        builder.OpenElement(52, "div");
                        builder.AddAttribute(53, "class", "order-total");
                        // The line total is price times quantity. For example, Gia 25000 with
                        // SoLuongDat 3 shows 75,000 with the current culture's group separator and
                        // the VND suffix.
                        builder.AddContent(54, FormatMoney(product.Gia * product.SoLuongDat));
                        builder.CloseElement();
                        builder.AddMarkupContent(55, "\r\n                                ");

                        builder.OpenElement(56, "button");
                        builder.AddAttribute(57, "class", "add-btn");
                        builder.AddAttribute(58, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => AddToOrder(product)));
                        builder.AddMarkupContent(59, "Thêm");
                        builder.CloseElement();
                        builder.CloseElement();
                    }
                    builder.CloseElement();
                }
            }
            else
            {
                // Shown when the selected tab has no matching products.
                builder.AddMarkupContent(60, "<div class=\"empty-notice\">Không có sản phẩm nào trong đóng gói này.</div>");
            }
            builder.CloseElement();
            builder.AddMarkupContent(61, "\r\n        ");

            builder.OpenElement(62, "button");
            builder.AddAttribute(63, "class", "close-customer-select");
            builder.AddAttribute(64, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, Close));
            builder.AddMarkupContent(65, "Đóng");
            builder.CloseElement();
            builder.CloseElement();
        }

        protected override async Task OnInitializedAsync()
        {
            // A null result from the service becomes an empty list. Keeping only items with
            // Soluong of at least 1 guarantees a valid range for the Math.Clamp call in ChangeQty.
            Products = (await ChiTietMonAnService.GetAll())?
            .Where(p => p.Soluong >=1 && p.TrangThai).ToList()
            ?? new List<ChiTietMonAnDTO>();
            // Blank values are dropped and duplicates removed before sorting, so each tab appears
            // once.
            allDongGoi = Products.Select(p => p.NguyenLieu).Where(s => !string.IsNullOrWhiteSpace(s)).Distinct().OrderBy(s => s).ToList();
            // Preselects the first tab. With no tabs, selectedDongGoi keeps its initial value.
            if (allDongGoi.Count > 0) selectedDongGoi = allDongGoi[0];
        }
        private async void ChangeQty(ChiTietMonAnDTO product, int delta)
        {
            // Decreasing at a quantity of 1 or less shows a two-second info toast through the
            // page's global Swal.fire and leaves the quantity unchanged. For example, SoLuongDat 1
            // with delta -1 only shows the toast.
            if (delta < 0 && product.SoLuongDat <= 1)
            {
                await JS.InvokeVoidAsync("Swal.fire", new
                {
                    toast = true,
                    position = "top-end",
                    icon = "info",
                    text = "Không thể giảm dưới 1",
                    showConfirmButton = false,
                    timer = 2000
                });
                return;
            }
            // Increasing once the quantity has reached the available Soluong is refused in the
            // same way.
            if (delta > 0 && product.SoLuongDat >= product.Soluong)
            {
                await JS.InvokeVoidAsync("Swal.fire", new
                {
                    toast = true,
                    position = "top-end",
                    icon = "info",
                    text = "Số lượng tối đa đã đạt",
                    showConfirmButton = false,
                    timer = 2000
                });
                return;
            }

            product.SoLuongDat += delta;
            // Clamping keeps the quantity within 1 to Soluong. For example, a starting SoLuongDat
            // of 0 with delta +1 becomes 1, and with Soluong 5 a quantity of 4 plus 1 becomes 5.
            product.SoLuongDat = Math.Clamp(product.SoLuongDat, 1, product.Soluong);
            // Requests a re-render so the input and the line total show the new quantity.
            StateHasChanged();
        }

        private async Task AddToOrder(ChiTietMonAnDTO item)
        {
            // Passes the same DTO instance, including the SoLuongDat chosen with the stepper, and
            // then asks the parent to close the popup.
            await OnAddProduct.InvokeAsync(item);
            await OnClose.InvokeAsync();
        }
        /// <summary>
        /// Raises OnClose so the parent can hide the popup.
        /// </summary>
        private void Close() => OnClose.InvokeAsync();
        /// <summary>
        /// N0 rounds to whole units with culture-specific group separators. For example, 12345.6
        /// becomes 12,346 VND under an en-US culture.
        /// </summary>
        private string FormatMoney(float amount) => string.Format("{0:N0} VND", amount);
    }
}
