/*
 * Checks the dish list page: search by name, id or description, the status counters that also
 * filter, pages of six dishes, and the add and detail buttons. The using alias is needed because
 * the page class shares its name with its namespace.
 */
using PageQuanLySanPham = Admin.Components.Pages.QuanLySanPham.QuanLySanPham;

namespace Admin.Tests;

public class QuanLySanPhamTests : SiteTest
{
    private IRenderedComponent<PageQuanLySanPham> Open()
    {
        var cut = Render<PageQuanLySanPham>();
        // The first page shows six dishes.
        Settle(cut, () => Assert.Equal(6, cut.FindAll(".product-card").Count));
        return cut;
    }

    private static string[] Titles(IRenderedComponent<PageQuanLySanPham> cut) =>
        cut.FindAll(".product-title").Select(t => t.TextContent).ToArray();

    [Fact]
    public void Search_matches_name_id_and_description()
    {
        var cut = Open();
        // "khô" matches two names regardless of case, "ma004" matches the id MA004, and "bình
        // phước" matches a description only.
        cut.Find(".search-box input").Input("khô");
        Assert.Equal(new[] { "Khô gà lá chanh", "Khô bò miếng" }, Titles(cut));
        cut.Find(".search-box input").Input("ma004");
        Assert.Equal(new[] { "Mực rim me" }, Titles(cut));
        cut.Find(".search-box input").Input("bình phước");
        Assert.Equal(new[] { "Hạt điều rang muối" }, Titles(cut));
        cut.Find(".search-box input").Input("không có món này");
        Assert.Contains("Không tìm thấy sản phẩm", cut.Markup);
    }

    [Fact]
    public void Stat_cards_count_and_filter_by_status()
    {
        var cut = Open();
        // The counters read total 7, active 6 and inactive 1, where 7 = 6 + 1.
        Assert.Equal(new[] { "7", "6", "1" }, cut.FindAll(".stat-card h3").Select(h => h.TextContent));
        // Clicking the inactive counter leaves the one stopped dish, labelled "Ngừng bán".
        cut.Find(".stat-card.inactive").Click();
        Assert.Equal(new[] { "Cá cơm cháy tỏi" }, Titles(cut));
        Assert.Contains("Ngừng bán", cut.Find(".product-status").TextContent);
        cut.Find(".stat-card.active").Click();
        Assert.Equal(6, cut.FindAll(".product-card").Count);
        // Six active dishes fit on one page, so no pagination is shown.
        Assert.Empty(cut.FindAll(".pagination"));
    }

    [Fact]
    public void Pages_hold_six_dishes()
    {
        var cut = Open();
        // Seven dishes at six per page leave one dish for page 2.
        cut.FindAll(".pagination button").Single(b => b.TextContent == "2").Click();
        Assert.Equal(new[] { "Cá cơm cháy tỏi" }, Titles(cut));
        cut.FindAll(".pagination button")[0].Click();
        Assert.Equal(6, cut.FindAll(".product-card").Count);
    }

    [Fact]
    public void Buttons_open_the_add_and_detail_pages()
    {
        var cut = Open();
        cut.Find(".add-btn").Click();
        Assert.EndsWith("/them-mon-an", Url);
        // The view button on the first card opens MA001's detail page.
        cut.Find(".btn-view").Click();
        Assert.EndsWith("/mon-an/MA001", Url);
    }
}
