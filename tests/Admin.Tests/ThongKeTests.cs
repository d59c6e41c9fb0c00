/*
 * Renders the statistics page after changing one order's state, then checks the per-state counts
 * and the revenue from completed orders.
 */
using Admin.Components.Pages;

namespace Admin.Tests;

public class ThongKeTests : SiteTest
{
    [Fact]
    public void Counts_orders_by_state_and_sums_completed_revenue()
    {
        // Makes a second order completed, so the revenue sums two totals.
        Data.HoaDons[4].TrangThai = "hoàn thành";
        var cut = Render<ThongKe>();
        cut.WaitForAssertion(() => Assert.Contains((160000f + 130000f).ToString("N0"), cut.Find(".doanh-thu").TextContent));
        var counts = cut.FindAll("tbody tr").ToDictionary(r => r.Children[0].TextContent, r => r.Children[1].TextContent);
        // A state with no orders still gets a row, showing 0.
        Assert.Equal("0", counts["Đã thanh toán"]);
        Assert.Equal("2", counts["hoàn thành"]);
        Assert.All(new[] { "Chờ xác nhận", "Chờ giao", "Vận chuyển", "Đã giao", "Đã huỷ" }, s => Assert.Equal("1", counts[s]));
    }
}
