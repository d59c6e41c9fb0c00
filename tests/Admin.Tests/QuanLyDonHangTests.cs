/*
 * Checks the order list page: how rows show item count, total, customer and status; the state
 * buttons that move an order through its chain; cancelling behind a confirm prompt; tab and search
 * filtering; and the detail modal. Row and Ids read the table cells by position, and state changes
 * are checked both in the cells and in Data.HoaDons.
 */
using Admin.Components.Pages.DonHang;

namespace Admin.Tests;

public class QuanLyDonHangTests : SiteTest
{
    private IRenderedComponent<QuanLyDonHang> Open()
    {
        var cut = Render<QuanLyDonHang>();
        // The page starts with seven order rows.
        Settle(cut, () => Assert.Equal(7, cut.FindAll("tbody tr").Count));
        return cut;
    }

    /// <summary>
    /// Finds the row whose second cell holds the order id. The cells are id [1], item count [2],
    /// total [3], customer [4], time [5], kind [6], status [7] and action [8].
    /// </summary>
    private static string[] Row(IRenderedComponent<QuanLyDonHang> cut, string id) =>
        cut.FindAll("tbody tr").Single(r => r.Children[1].TextContent == id).Children.Select(c => c.TextContent.Trim()).ToArray();

    private static string[] Ids(IRenderedComponent<QuanLyDonHang> cut) =>
        cut.FindAll("tbody tr").Select(r => r.Children[1].TextContent).ToArray();

    [Fact]
    public void Rows_show_item_count_total_and_customer()
    {
        var cut = Open();
        var row = Row(cut, "HD006");
        // HD006 has 3 items = 2 + 1 and a total of 130,000 = 2 × 50,000 + 1 × 30,000, matching its
        // lines in the view test.
        Assert.Equal(new[] { "3", 130000f.ToString("N0") + " đ", "Khách lẻ", "06/11/2026 11:20", "Tại quầy", "hoàn thành" }, row[2..8]);
        Assert.Equal("Nguyễn Văn An", Row(cut, "HD001")[4]);
    }

    [Fact]
    public async Task State_buttons_move_an_order_along_the_chain()
    {
        var cut = Open();
        // HD001, the first row and Data.HoaDons[0], starts at "Chờ xác nhận". Each button moves it
        // one step along this chain, and the stored status changes at once.
        foreach (var (button, state) in new[] { ("Xác nhận", "Chờ giao"), ("Giao hàng", "Vận chuyển"), ("Đã giao", "Đã giao"),
                     ("Thanh toán", "Đã thanh toán"), ("Hoàn thành", "hoàn thành") })
        {
            await cut.FindAll("tbody tr")[0].QuerySelectorAll("button").Single(b => b.TextContent == button).ClickAsync(new());
            Assert.Equal(state, Data.HoaDons[0].TrangThai);
            Assert.Equal(state, Row(cut, "HD001")[7]);
        }
        // Once completed, the action cell offers only "Xem".
        Assert.Equal("Xem", Row(cut, "HD001")[8]);
    }

    [Fact]
    public async Task Cancel_happens_only_when_confirmed()
    {
        var cut = Open();
        JSInterop.Setup<bool>("confirm", _ => true).SetResult(false);
        // The first .btn-danger belongs to HD001. Declining the confirm keeps its status.
        await cut.Find(".btn-danger").ClickAsync(new());
        Assert.Equal("Chờ xác nhận", Data.HoaDons[0].TrangThai);

        JSInterop.Setup<bool>("confirm", _ => true).SetResult(true);
        await cut.Find(".btn-danger").ClickAsync(new());
        Assert.Equal("Đã huỷ", Data.HoaDons[0].TrangThai);
        // A cancelled order shows "Đã huỷ" in place of its action buttons.
        Assert.Equal("Đã huỷ", Row(cut, "HD001")[8]);
    }

    [Fact]
    public async Task Tabs_and_search_narrow_the_list()
    {
        var cut = Open();
        await cut.FindAll(".tabs button").Single(b => b.TextContent == "Đã huỷ").ClickAsync(new());
        // The "Đã huỷ" tab shows only HD007.
        Assert.Equal(new[] { "HD007" }, Ids(cut));
        await cut.FindAll(".tabs button").Single(b => b.TextContent == "TẤT CẢ").ClickAsync(new());
        // After the search button, "văn an" matches the orders of Nguyễn Văn An regardless of
        // case.
        await cut.Find(".search-row input").InputAsync("văn an");
        await cut.Find(".search-row button").ClickAsync(new());
        Assert.Equal(new[] { "HD001", "HD003", "HD007" }, Ids(cut));
    }

    [Fact]
    public async Task View_shows_the_lines_of_a_completed_order()
    {
        var cut = Open();
        // The first "Xem" button belongs to HD006, a completed order.
        await cut.Find(".btn-view").ClickAsync(new());
        Assert.Contains("HD006", cut.Find(".modal-content h3").TextContent);
        var lines = cut.FindAll(".chi-tiet tbody tr").Select(r => r.Children.Select(c => c.TextContent).ToArray()).ToArray();
        // Each line shows the variant id, quantity and price.
        Assert.Equal(new[] { "CT001", "2", 50000f.ToString("N0") + " đ" }, lines[0]);
        Assert.Equal(new[] { "CT002", "1", 30000f.ToString("N0") + " đ" }, lines[1]);
        await cut.Find(".modal-content button").ClickAsync(new());
        Assert.Empty(cut.FindAll(".modal-content"));
    }
}
