/*
 * Drives the add-dish page against the in-process API: a filled form is saved and navigates to the
 * new dish, and an empty name is refused with nothing stored.
 */
using System.Net.Http.Json;
using Admin.Components.Pages.QuanLySanPham;
using API.Models.DTO;

namespace Admin.Tests;

public class ThemMonAnTests : SiteTest
{
    [Fact]
    public async Task Saves_the_dish_and_opens_its_page()
    {
        var cut = Render<ThemMonAn>();
        // Three brand options mean the selects have loaded from the API, so the ids chosen below
        // exist.
        Settle(cut, () => Assert.Equal(3, cut.FindAll("#thuonghieu option").Count));
        await cut.Find(".product-title-input").ChangeAsync("Chả cá Lã Vọng");
        await cut.Find("#theloai").ChangeAsync("00000000-0000-0000-0000-000000000502");
        await cut.Find("#thuonghieu").ChangeAsync("00000000-0000-0000-0000-000000000601");
        await cut.Find("textarea").ChangeAsync("Chả cá Hà Nội");
        await cut.Find("form").SubmitAsync(new());

        // Seven dishes are seeded, so the new one is expected to get id MA008.
        Assert.EndsWith("/mon-an/MA008", Url);
        var monAns = await Api.CreateClient().GetFromJsonAsync<List<MonAnDTO>>("MonAn");
        var added = monAns!.Single(m => m.Id == "MA008");
        // TrangThai is expected to be true although the form never sets it.
        Assert.Equal(("Chả cá Lã Vọng", "Ăn vặt", "Bếp Nhà", "Chả cá Hà Nội", true),
            (added.Ten, added.TheLoai, added.ThuongHieu, added.Mota, added.TrangThai));
    }

    [Fact]
    public async Task Empty_name_is_refused_and_nothing_is_posted()
    {
        var cut = Render<ThemMonAn>();
        await cut.Find("form").SubmitAsync(new());
        Assert.Contains("Vui lòng nhập tên món ăn", cut.Find(".validation-errors").TextContent);
        Assert.Equal(7, Data.MonAns.Count);
        Assert.EndsWith("/", Url);
    }
}
