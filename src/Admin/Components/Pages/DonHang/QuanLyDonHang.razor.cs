/*
 * A Blazor page at /hoadon that lists invoices together with their detail rows, filtered by
 * customer name and status. TaiLai is the single load path: it fetches every invoice and every
 * detail row from the API, indexes the details by invoice id and applies both filters. Cancelling
 * or changing a status fetches that one invoice again, sets its status, PUTs it back, then calls
 * TaiLai. XemChiTiet only reads what the last load cached.
 */
using System.Net.Http;
using API.Models;
using API.Models.DTO;
using Admin.Service.IService;
using AutoMapper;
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;


namespace Admin.Components.Pages.DonHang
{
    [Route("/hoadon")]
    public partial class QuanLyDonHang : ComponentBase
    {
        private List<HoaDon> DanhSachHoaDon;
        private List<HoaDonChiTiet> DanhSachChiTiet;
        private HoaDon? selectedHoaDon;
        private List<HoaDonChiTiet>? selectedChiTiet;
        /// <summary>
        /// Rebuilt on each TaiLai; GroupBy gives one entry per HoaDonId, so ToDictionary cannot hit
        /// a duplicate key.
        /// </summary>
        Dictionary<string, List<HoaDonChiTiet>> ChiTietTheoHoaDon = new();
        private string TuKhoa;
        private readonly List<string> TrangThaiList = new()
        {
            "TẤT CẢ", "Chờ xác nhận", "Chờ giao", "Vận chuyển", "Đã giao", "Đã thanh toán", "Đã huỷ", "hoàn thành"
        };

        private string TrangThai;
        [Inject] private IJSRuntime JS { get; set; }
        [Inject] private IApiService ApiService { get; set; }

        [Inject] private IHoaDonChiTietService hoaDonChiTietService { get; set; }
        [Inject] private IHoaDonService HoaDonService { get; set; }


        protected override async Task OnInitializedAsync()
        {
             await TaiLai();
        }
        /// <summary>
        /// Each call refetches both full collections; a null detail response becomes an empty list
        /// so the grouping still runs.
        /// </summary>
        async Task TaiLai()
        {
            var allHoaDon = await ApiService.GetAsync<List<HoaDon>>("HoaDon");
            var allChiTiet = await ApiService.GetAsync<List<HoaDonChiTiet>>("HoaDonChiTiet");
            DanhSachChiTiet = allChiTiet ?? new List<HoaDonChiTiet>();
            ChiTietTheoHoaDon = DanhSachChiTiet
                .GroupBy(ct => ct.HoaDonId)
                .ToDictionary(g => g.Key, g => g.ToList());
            // =========== LỌC THEO TỪ KHOÁ =============
            DanhSachHoaDon = allHoaDon?
                .Where(hd =>
string.IsNullOrEmpty(TuKhoa)
|| (hd.KhachHang?.NguoiDung?.Ten?.Contains(TuKhoa, StringComparison.OrdinalIgnoreCase) ?? false))
                .ToList();


            // =========== LỌC THEO TRẠNG THÁI =============
            if (!string.IsNullOrEmpty(TrangThai) && TrangThai != "TẤT CẢ")
                DanhSachHoaDon = DanhSachHoaDon.Where(hd => hd.TrangThai == TrangThai).ToList();
        }

        /// <summary>
        /// Refiltering goes through a full reload, so the keyword filter is applied again with the
        /// new status.
        /// </summary>
        async Task LocTheoTrangThai(string tt)
        {
            TrangThai = tt;
            await TaiLai();
        }

        string GetBadgeClass(string status)
        {
            // Matching is exact and case-sensitive, so "hoàn thành" must be lowercase; any other
            // value falls back to badge-gray.
            return status switch
            {
                "hoàn thành" => "badge-purple",
                "Chờ xác nhận" => "badge-blue",
                "Chờ giao" => "badge-orange",
                "Vận chuyển" => "badge-blue",
                "Đã giao" => "badge-green",
                "Đã thanh toán" => "badge-green",
                "Đã huỷ" => "badge-red",
                _ => "badge-gray"
            };
        }
        async Task HuyDon(string hoaDonId)
        {
            // Nothing changes unless the browser confirm dialog returns true.
            var confirm = await JS.InvokeAsync<bool>("confirm", "Bạn có chắc muốn huỷ đơn hàng này không?");
            if (confirm)
            {
                var hoaDon = await ApiService.GetbyId<HoaDon, string>(hoaDonId, "HoaDon");
                if (hoaDon != null)
                {
                    hoaDon.TrangThai = "Đã huỷ";
                    // The whole fetched invoice is sent back with only its status changed.
                    await ApiService.PutAsync<HoaDon>("HoaDon", hoaDon);
                    await TaiLai();
                }
            }
        }
        async Task CapNhatTrangThai(string hoaDonId, string trangThaiMoi)
        {
            var hoaDon = await ApiService.GetbyId<HoaDon, string>(hoaDonId, "HoaDon");
            if (hoaDon != null)
            {
                hoaDon.TrangThai = trangThaiMoi;
                await ApiService.PutAsync<HoaDon>("HoaDon", hoaDon);
                await TaiLai();
            }
        }
        void XemChiTiet(string hoaDonId)
        {
            // selectedHoaDon is null if the id isn't in the currently filtered list.
            selectedHoaDon = DanhSachHoaDon.FirstOrDefault(hd => hd.Id == hoaDonId);
            // An invoice with no detail rows gets an empty list rather than null.
            selectedChiTiet = ChiTietTheoHoaDon.GetValueOrDefault(hoaDonId) ?? new List<HoaDonChiTiet>();
        }
    }
}
