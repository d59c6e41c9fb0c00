/*
 * Drives the counter-sales page through its three pickers. Customers are filtered by name or phone
 * number, and only enabled ones can be chosen. Addresses come from the chosen customer, with the
 * default one listed first. Dishes are filtered by packaging tab, and their quantity is held
 * between 1 and a cap before they reach the order table and the total. Each test opens a picker
 * through Open, which renders the page and clicks the picker button, and reads results from
 * CSS-selected elements.
 */
using Admin.Components.Pages.BanHang;

namespace Admin.Tests;

public class BanHangTaiQuayTests : SiteTest
{
    /// <summary>
    /// Clicks the given picker and hands Settle the check that at least one item of the given
    /// selector exists, so each test starts from a filled list.
    /// </summary>
    private IRenderedComponent<BanHangTaiQuay> Open(string picker, string item)
    {
        var cut = Render<BanHangTaiQuay>();
        cut.Find(picker).Click();
        Settle(cut, () => Assert.NotEmpty(cut.FindAll(item)));
        return cut;
    }

    /// <summary>
    /// Names are returned in page order, so the assertions check the order of the list as well as
    /// its content.
    /// </summary>
    private static string[] Names(IRenderedComponent<BanHangTaiQuay> cut) =>
        cut.FindAll(".customer-select-item .name").Select(n => n.TextContent).ToArray();

    [Fact]
    public async Task Customers_are_searched_and_only_active_ones_chosen()
    {
        var cut = Open(".chon-khach-hang", ".customer-select-item");
        // Before any search, the page lists these three customers in this order.
        Assert.Equal(new[] { "Nguyễn Văn An", "Trần Thị Bình", "Lê Văn Cường" }, Names(cut));
        // The lowercase "văn" matches the capitalised "Văn" in two names, so the search ignores
        // case.
        await cut.Find(".customer-search").InputAsync("văn");
        Assert.Equal(new[] { "Nguyễn Văn An", "Lê Văn Cường" }, Names(cut));
        // "0912" appears in no name, so Bình is found by her phone number, the 0912345678 shown in
        // the header further down.
        await cut.Find(".customer-search").InputAsync("0912");
        Assert.Equal(new[] { "Trần Thị Bình" }, Names(cut));

        await cut.Find(".customer-search").InputAsync("cường");
        // Cường is listed but marked disabled. Clicking him leaves the picker open and the header
        // still reads "Chưa chọn".
        await cut.Find(".customer-select-item.disabled").ClickAsync(new());
        Assert.NotEmpty(cut.FindAll(".customer-select-box"));
        Assert.Contains("Chưa chọn", cut.Find(".khach-hang").TextContent);

        await cut.Find(".customer-search").InputAsync("bình");
        // Choosing an enabled customer closes the picker, and the header shows the name and phone
        // joined by " - ".
        await cut.Find(".customer-select-item").ClickAsync(new());
        Assert.Empty(cut.FindAll(".customer-select-box"));
        Assert.Equal("Khách hàng: Trần Thị Bình - 0912345678", cut.Find(".khach-hang").TextContent);
    }

    [Fact]
    public async Task Addresses_of_the_chosen_customer_are_picked()
    {
        var cut = Open(".chon-khach-hang", ".customer-select-item");
        // The address picker stays disabled until a customer is chosen.
        Assert.True(cut.Find(".chon-dia-chi").HasAttribute("disabled"));
        // With no search, the first item is Nguyễn Văn An, as the order in the previous test
        // shows.
        await cut.Find(".customer-select-item").ClickAsync(new());
        await cut.Find(".chon-dia-chi").ClickAsync(new());
        var items = cut.FindAll(".address-select-item");
        // Two addresses: only the first, the default, carries the "Mặc định" label.
        Assert.Equal(2, items.Count);
        Assert.Contains("Mặc định", items[0].TextContent);
        Assert.DoesNotContain("Mặc định", items[1].TextContent);
        // Picking the non-default address closes the box and puts that address in the header.
        await items[1].ClickAsync(new());
        Assert.Empty(cut.FindAll(".address-select-box"));
        Assert.Equal("Địa chỉ: 5 Lý Thái Tổ, Từ Sơn, Bắc Ninh", cut.Find(".dia-chi").TextContent);
    }

    [Fact]
    public async Task Dishes_are_picked_by_packaging_within_their_stock()
    {
        var cut = Open(".chon-mon", ".product-select-item");
        // There are two packaging tabs, Hộp first and Túi second.
        Assert.Equal(new[] { "Hộp", "Túi" }, cut.FindAll(".donggoi-tabs button").Select(b => b.TextContent));
        // out of stock (CT003) and inactive (CT004) variants are left out
        Assert.Equal(new[] { "Khô gà lá chanh", "Mực rim me" }, cut.FindAll(".product-title").Select(t => t.TextContent));
        // The Túi tab narrows the list to the one dish packed that way.
        await cut.FindAll(".donggoi-tabs button")[1].ClickAsync(new());
        Assert.Equal(new[] { "Khô gà lá chanh" }, cut.FindAll(".product-title").Select(t => t.TextContent));
        // Back on Hộp, the first product row is Khô gà lá chanh, as the order table at the end
        // confirms.
        await cut.FindAll(".donggoi-tabs button")[0].ClickAsync(new());

        // qty reads the first row's quantity input, and buttons gives that row's decrease button
        // at [0] and increase button at [1].
        var qty = () => cut.Find(".product-select-item .order-qty input").GetAttribute("value");
        var buttons = () => cut.Find(".product-select-item .order-qty").QuerySelectorAll("button");
        // The quantity starts at 1, so decreasing fires one Swal.fire alert and leaves it at 1.
        // bUnit's VerifyInvoke checks the exact call count.
        await buttons()[0].ClickAsync(new());
        JSInterop.VerifyInvoke("Swal.fire", 1);
        Assert.Equal("1", qty());
        // Two increases take the quantity from 1 to 3. A third increase fires the second alert and
        // the quantity stays at 3, so the cap for this variant is 3.
        await buttons()[1].ClickAsync(new());
        await buttons()[1].ClickAsync(new());
        Settle(cut, () => Assert.Equal("3", qty()));
        await buttons()[1].ClickAsync(new());
        JSInterop.VerifyInvoke("Swal.fire", 2);
        Assert.Equal("3", qty());

        // Adding closes the picker. The row shows name, flavour, quantity, unit price and line
        // total, 3 × 50,000 = 150,000. Both amounts are formatted with N0 in the current culture,
        // so the expected text matches whatever culture the test runs in.
        await cut.Find(".product-select-item .add-btn").ClickAsync(new());
        Assert.Empty(cut.FindAll(".product-select-box"));
        Assert.Equal(new[] { "Khô gà lá chanh", "Cay", "3", 50000f.ToString("N0") + " VND", 150000f.ToString("N0") + " VND" },
            cut.Find(".mon-da-chon tbody tr").Children.Select(c => c.TextContent));
        // With only one line in the order, the total equals that line's 150,000.
        Assert.Contains(150000f.ToString("N0"), cut.Find(".tong-tien").TextContent);
    }
}
