/*
 * Loads the dish list once from the "MonAn" API endpoint. On every search, status or page change
 * it derives a filtered list and a six-item page from that list. FilterProducts is the single path
 * that rebuilds filteredProducts, recounts active and inactive items over the full list and resets
 * to page one. UpdatePagination then slices out the current page. The statusFilter setter starts
 * that rebuild itself, so a bound status select refreshes the view without a separate handler.
 */
using Microsoft.AspNetCore.Components;
using Admin.Service.IService;
using API.Models.DTO;
using Microsoft.JSInterop;

namespace Admin.Components.Pages.QuanLySanPham
{
    public partial class QuanLySanPham : ComponentBase
    {
        [Inject]
        private NavigationManager nav { get; set; }
        [Inject] private IApiService apiService { get; set; }
        [Inject] private IJSRuntime JSRuntime { get; set; }
        private List<MonAnDTO> allProducts = new List<MonAnDTO>();
        private List<MonAnDTO> filteredProducts = new List<MonAnDTO>();
        private List<MonAnDTO> paginatedProducts = new List<MonAnDTO>();

        private string searchTerm = "";
        private string _statusFilter = "";
        /// <summary>
        /// The setter refilters only when the value actually differs, so choosing the same option
        /// again does not rebuild the lists.
        /// </summary>
        private string statusFilter
        {
            get => _statusFilter;
            set
            {
                if (_statusFilter != value)
                {
                    _statusFilter = value;
                    FilterProducts();
                }
            }
        }

        private int currentPage = 1;
        private int itemsPerPage = 6;
        private int totalPages = 1;
        private int activeCount = 0;
        private int inactiveCount = 0;
        private int expiredCount = 0;

        protected override async Task OnInitializedAsync()
        {
            // FilterProducts must run after the load, or paginatedProducts stays empty and both
            // counts stay zero until the user interacts.
            await LoadProducts();
            FilterProducts();
        }

        private async Task LoadProducts()
        {
            var products = await apiService.GetAsync<List<MonAnDTO>>("MonAn");
            // A null response becomes an empty list, so the LINQ calls in FilterProducts need no
            // null checks.
            allProducts = products ?? new List<MonAnDTO>();
        }

        private void FilterProducts()
        {
            var filtered = allProducts.AsQueryable();

            // Filter by search term
            if (!string.IsNullOrEmpty(searchTerm))
            {
                // Matches name, id or description without regard to case. Only Mota is
                // null-checked; Ten and Id are used as they are.
                filtered = filtered.Where(p =>
                    p.Ten.Contains(searchTerm, StringComparison.OrdinalIgnoreCase) ||
                    p.Id.Contains(searchTerm, StringComparison.OrdinalIgnoreCase) ||
                    (p.Mota != null && p.Mota.Contains(searchTerm, StringComparison.OrdinalIgnoreCase)));
            }

            // Filter by status
            if (!string.IsNullOrEmpty(statusFilter))
            {
                filtered = filtered.Where(p => GetProductStatus(p) == statusFilter);
            }

            filteredProducts = filtered.ToList();

            // Update counts
            activeCount = allProducts.Count(p => GetProductStatus(p) == "active");
            // Counts come from allProducts rather than the filtered list, so the status totals
            // stay the same while searching or filtering.
            inactiveCount = allProducts.Count(p => GetProductStatus(p) == "inactive");

            // Reset to first page
            currentPage = 1;
            // Paging restarts at page one because the previous page may lie beyond the new
            // totalPages.
            UpdatePagination();

            StateHasChanged();
        }

        private void UpdatePagination()
        {
            // For example, 13 items give 13 / 6 = 2.17, which rounds up to 3 pages, and page 3
            // skips 12 items and takes the last 1. An empty list gives 0 pages.
            totalPages = (int)Math.Ceiling(filteredProducts.Count / (double)itemsPerPage);
            var skip = (currentPage - 1) * itemsPerPage;
            paginatedProducts = filteredProducts.Skip(skip).Take(itemsPerPage).ToList();
        }

        private async Task OnSearchChanged(ChangeEventArgs e)
        {
            searchTerm = e.Value?.ToString() ?? "";
            FilterProducts();
            StateHasChanged();
        }

        private void OnFilterChanged()
        {
            FilterProducts();
            StateHasChanged();
        }

        private void ChangePage(int page)
        {
            // Out-of-range requests are ignored. When totalPages is 0, every page number is
            // rejected.
            if (page < 1 || page > totalPages) return;
            currentPage = page;
            UpdatePagination();
            StateHasChanged();
        }

        private string GetProductStatus(MonAnDTO product)
        {
            // Status depends only on TrangThai: false maps to "inactive" and true maps to
            // "active".
            if (!product.TrangThai)
            {
                return "inactive";
            }

            return "active";
        }

        private string GetStatusText(string status)
        {
            return status switch
            {
                "active" => "Đang bán",
                "inactive" => "Ngừng bán",
                _ => "Không xác định"
            };
        }

        private string FormatCurrency(float amount)
        {
            // "N0" uses the current culture's group separators and drops decimals, so 25000
            // becomes "25,000đ" under en-US.
            return amount.ToString("N0") + "đ";
        }


        private async Task AddProduct()
        {
            nav.NavigateTo("/them-mon-an");
        }

        private async Task ViewProduct(string id)
        {
            // The id is appended to the route as a path segment exactly as given.
            nav.NavigateTo("/mon-an/" + id);
        }

        private async Task EditProduct(string id)
        {
            await JSRuntime.InvokeVoidAsync("alert", $"Chức năng chỉnh sửa sản phẩm {id} sẽ được triển khai");
        }

        
    }
}
