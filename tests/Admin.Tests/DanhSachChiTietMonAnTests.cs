/*
 * Exercises the dish-detail page for one MonAnId. It covers editing and cancelling the dish's name
 * and brand, adding a variant with a photo, folding an added variant into an existing one with the
 * same flavour, packaging, supplier and size, editing a variant and removing its photo, and
 * flipping a variant's status after a confirm prompt. Each result is checked both on the rendered
 * cards and in the stored lists under Data. The failure tests send the page's HTTP client through
 * Answer, which refuses or rewrites one method and path, so that the page's error message or alert
 * can be checked.
 */
using Admin.Components.Pages.QuanLySanPham;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.Extensions.DependencyInjection;

namespace Admin.Tests;

public class DanhSachChiTietMonAnTests : SiteTest
{
    /// <summary>
    /// MA001 is opened expecting 2 named cards and MA004 expecting 1.
    /// </summary>
    private IRenderedComponent<DanhSachChiTietMonAn> Open(string monAnId, int cards)
    {
        var cut = Render<DanhSachChiTietMonAn>(p => p.Add(x => x.MonAnId, monAnId));
        // the cards show names once the dropdown lists are loaded
        Settle(cut, () => Assert.Equal(cards, cut.FindAll(".detail-card").Count(c => !c.TextContent.Contains("N/A"))));
        return cut;
    }

    [Fact]
    public async Task Edit_and_save_the_dish()
    {
        var cut = Open("MA001", 2);
        // The edit button switches the header into edit mode, where the title becomes an input and
        // the brand a select.
        await cut.Find(".edit-actions .btn-edit").ClickAsync(new());
        await cut.Find(".product-title-input").ChangeAsync("Khô gà cay");
        await cut.Find("#thuonghieu").ChangeAsync("00000000-0000-0000-0000-000000000602");
        await cut.Find(".edit-actions .btn-save").ClickAsync(new());
        // Data.MonAns[0] is MA001, the dish on this page; both the new name and the new brand id
        // must be stored.
        Settle(cut, () => Assert.Equal("Khô gà cay", Data.MonAns[0].Ten));
        Assert.Equal(Guid.Parse("00000000-0000-0000-0000-000000000602"), Data.MonAns[0].ThuongHieuId);
        // After the save, the actions read "Chỉnh sửa" again, so edit mode has been left.
        Assert.Contains("Chỉnh sửa", cut.Find(".edit-actions").TextContent);
        await Task.Delay(500);
        Assert.Contains("Cập nhật món ăn thành công!", cut.Find(".message-overlay").TextContent);
    }

    [Fact]
    public async Task Cancel_restores_the_dish()
    {
        var cut = Open("MA001", 2);
        await cut.Find(".edit-actions .btn-edit").ClickAsync(new());
        await cut.Find(".product-title-input").ChangeAsync("Tên khác");
        await cut.Find("#thuonghieu").ChangeAsync("00000000-0000-0000-0000-000000000602");
        // Cancel puts back the shown title, and nothing was sent to the store.
        await cut.Find(".btn-cancel").ClickAsync(new());
        Assert.Equal("Khô gà lá chanh", cut.Find(".product-title").TextContent);
        Assert.Equal("Khô gà lá chanh", Data.MonAns[0].Ten);

        // a later save keeps the brand that was cancelled
        await cut.Find(".edit-actions .btn-edit").ClickAsync(new());
        // Saving with no edits after the cancel must send the brand that was loaded, 601, and not
        // the 602 picked before the cancel.
        await cut.Find(".edit-actions .btn-save").ClickAsync(new());
        Settle(cut, () => Assert.Contains("Cập nhật món ăn thành công!", cut.Find(".message-overlay").TextContent));
        Assert.Equal(Guid.Parse("00000000-0000-0000-0000-000000000601"), Data.MonAns[0].ThuongHieuId);
    }

    // "Thêm chi tiết": the form filled with one photo, then submitted
    private async Task AddVariant(IRenderedComponent<DanhSachChiTietMonAn> cut, string kichCo, string soluong)
    {
        // This button opens the empty add form in the modal.
        await cut.Find(".details-header button").ClickAsync(new());
        // The packaging select must hold its 3 options before values are chosen, or the
        // ChangeAsync calls below could find no matching option.
        Settle(cut, () => Assert.Equal(3, cut.FindAll("#donggoi option").Count));
        await cut.Find("#loaivi").ChangeAsync("00000000-0000-0000-0000-000000000101");
        await cut.Find("#kichco").ChangeAsync(kichCo);
        await cut.Find("#nhacungcap").ChangeAsync("00000000-0000-0000-0000-000000000301");
        await cut.Find("#donggoi").ChangeAsync("00000000-0000-0000-0000-000000000401");
        await cut.Find("#soluong").ChangeAsync(soluong);
        await cut.Find("#gia").ChangeAsync("65000");
        // A 3-byte file named anh.png is uploaded, and its preview image must appear before the
        // form is submitted.
        cut.FindComponent<InputFile>().UploadFiles(InputFileContent.CreateFromBinary(new byte[] { 1, 2, 3 }, "anh.png"));
        Settle(cut, () => Assert.Single(cut.FindAll(".modal-body img")));
        await cut.Find(".modal-body form").SubmitAsync(new());
    }

    [Fact]
    public async Task Add_a_variant_with_a_photo()
    {
        var cut = Open("MA004", 1);
        await AddVariant(cut, "00000000-0000-0000-0000-000000000202", "7");

        // MA004 goes from 1 card to 2.
        Settle(cut, () => Assert.Equal(2, cut.FindAll(".detail-card").Count));
        // The merge test shows five stored variants, and new variant ids come from the list count,
        // so 5 + 1 gives CT006.
        var added = Data.ChiTietMonAns.Single(c => c.Id == "CT006");
        Assert.Equal(("MA004", 7, 65000f), (added.MonAnId, added.Soluong, added.Gia));
        // The photo's ChiTietMonAnId is CT006, an id that exists only once the variant has been
        // created, so the photo is stored after the variant.
        var anh = Assert.Single(Data.Anhs);
        Assert.Equal("CT006", anh.ChiTietMonAnId);
        Assert.StartsWith("/uploads/", anh.DuongDan);
        // The new card shows the stored photo path, and clicking it opens the lightbox through JS
        // interop.
        Settle(cut, () => Assert.Equal(anh.DuongDan, cut.Find(".detail-card:last-child img").GetAttribute("src")));
        await cut.Find(".detail-card:last-child img").ClickAsync(new());
        JSInterop.VerifyInvoke("imageGallery.showLightbox");
    }

    [Fact]
    public async Task Same_flavour_packaging_supplier_and_size_updates_the_variant()
    {
        var cut = Open("MA001", 2);
        // Size 201 with the same flavour, supplier and packaging matches the existing CT001, so
        // the add form updates CT001.
        await AddVariant(cut, "00000000-0000-0000-0000-000000000201", "12");

        // CT001 ends with quantity 12 and the count stays at 5, so no variant is created; the
        // uploaded photo is linked to CT001.
        Settle(cut, () => Assert.Equal(12, Data.ChiTietMonAns[0].Soluong));
        Assert.Equal(5, Data.ChiTietMonAns.Count);
        Assert.Equal("CT001", Assert.Single(Data.Anhs).ChiTietMonAnId);
    }

    [Fact]
    public async Task Edit_a_variant_and_remove_a_photo()
    {
        // A photo is linked to CT002 before rendering, so the edit form has one image to remove.
        Data.Anhs.Add(new API.Models.Anh { DuongDan = "/uploads/cu.png", ChiTietMonAnId = "CT002" });
        var cut = Open("MA001", 2);
        // The second card is CT002, the variant holding the photo, and its form starts at quantity
        // 10.
        await cut.FindAll(".detail-card .btn-edit")[1].ClickAsync(new());
        Settle(cut, () => Assert.Equal(3, cut.FindAll("#donggoi option").Count));
        Assert.Equal("10", cut.Find("#soluong").GetAttribute("value"));
        await cut.Find("#soluong").ChangeAsync("4");
        await cut.Find(".modal-body .remove-image").ClickAsync(new());
        // Removing the image clears it from the form at once; the stored photo is deleted only
        // when the form is submitted.
        Assert.Empty(cut.FindAll(".modal-body img"));
        await cut.Find(".modal-body form").SubmitAsync(new());

        Settle(cut, () => Assert.Equal(4, Data.ChiTietMonAns[1].Soluong));
        // Submitting saves the new quantity of 4 and deletes the stored photo.
        Assert.Empty(Data.Anhs);
        // The PUT replaces the stored record with what is sent, so the form must carry MonAnId
        // along.
        Assert.Equal("MA001", Data.ChiTietMonAns[1].MonAnId);
    }

    [Fact]
    public async Task A_refused_photo_is_reported_as_an_error()
    {
        // The client must be registered before Open renders, because bUnit's service provider
        // takes no new registrations once it is in use. Here POST /Anh is refused.
        Services.AddSingleton(Api.CreateDefaultClient(new Answer(HttpMethod.Post, "/Anh")));
        var cut = Open("MA001", 2);
        await cut.FindAll(".detail-card .btn-edit")[1].ClickAsync(new());
        Settle(cut, () => Assert.Equal(3, cut.FindAll("#donggoi option").Count));
        cut.FindComponent<InputFile>().UploadFiles(InputFileContent.CreateFromBinary(new byte[] { 1, 2, 3 }, "anh.png"));
        Settle(cut, () => Assert.Single(cut.FindAll(".modal-body img")));
        await cut.Find(".modal-body form").SubmitAsync(new());
        // Editing CT002 with a new photo reports the update error, because its photo POST is
        // refused.
        Settle(cut, () => Assert.Contains("Lỗi khi cập nhật chi tiết!", cut.Find(".message-overlay").TextContent));

        // the same through "Thêm chi tiết" onto an existing variant
        await AddVariant(cut, "00000000-0000-0000-0000-000000000201", "12");
        // The quantity still reaches 12: a refused photo does not undo the variant update, the
        // error is still shown and no photo is stored.
        Settle(cut, () => Assert.Equal(12, Data.ChiTietMonAns[0].Soluong));
        Assert.Contains("Lỗi khi cập nhật chi tiết!", cut.Find(".message-overlay").TextContent);
        Assert.Empty(Data.Anhs);
    }

    [Fact]
    public async Task A_new_variant_the_api_does_not_return_is_reported()
    {
        // POST /ChiTietMonAn is answered with status 200 and the JSON body "null", so the created
        // variant reads back as null.
        Services.AddSingleton(Api.CreateDefaultClient(new Answer(HttpMethod.Post, "/ChiTietMonAn", "null")));
        var cut = Open("MA004", 1);
        await AddVariant(cut, "00000000-0000-0000-0000-000000000202", "7");
        // The page reports "Lỗi khi thêm chi tiết!" and stores no photo, since there is no variant
        // id to link it to.
        Settle(cut, () => Assert.Contains("Lỗi khi thêm chi tiết!", cut.Find(".message-overlay").TextContent));
        Assert.Empty(Data.Anhs);
    }

    [Fact]
    public async Task A_photo_that_is_not_removed_is_reported()
    {
        // DELETE /Anh is refused, so removing CT002's photo fails.
        Services.AddSingleton(Api.CreateDefaultClient(new Answer(HttpMethod.Delete, "/Anh")));
        Data.Anhs.Add(new API.Models.Anh { DuongDan = "/uploads/cu.png", ChiTietMonAnId = "CT002" });
        var cut = Open("MA001", 2);
        await cut.FindAll(".detail-card .btn-edit")[1].ClickAsync(new());
        Settle(cut, () => Assert.Equal(3, cut.FindAll("#donggoi option").Count));
        await cut.Find(".modal-body .remove-image").ClickAsync(new());
        await cut.Find(".modal-body form").SubmitAsync(new());
        // The failure is shown through the JS alert call, and the photo stays stored.
        Settle(cut, () => JSInterop.VerifyInvoke("alert"));
        Assert.Single(Data.Anhs);
    }

    // Answers one kind of request itself: with the body given, or else refused; the rest reach the stand-in
    private class Answer(HttpMethod method, string path, string? body = null) : DelegatingHandler
    {
        /// <summary>
        /// Matches on method and exact path only. A null body gives status 500, and any other body
        /// gives status 200 carrying that text as JSON. Requests that do not match pass to the
        /// inner handler unchanged.
        /// </summary>
        protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken) =>
            request.Method == method && request.RequestUri!.AbsolutePath == path
                ? Task.FromResult(body == null
                    ? new HttpResponseMessage(System.Net.HttpStatusCode.InternalServerError)
                    : new HttpResponseMessage { Content = new StringContent(body, System.Text.Encoding.UTF8, "application/json") })
                : base.SendAsync(request, cancellationToken);
    }

    [Fact]
    public async Task Cancel_leaves_the_variant_unchanged()
    {
        var cut = Open("MA001", 2);
        await cut.FindAll(".detail-card .btn-edit")[1].ClickAsync(new());
        Settle(cut, () => Assert.Equal(3, cut.FindAll("#donggoi option").Count));
        Assert.Equal("10", cut.Find("#soluong").GetAttribute("value"));
        await cut.Find("#soluong").ChangeAsync("4");
        // Cancelling closes the modal, and the card still shows the stored quantity of 10, not the
        // edited 4.
        await cut.Find(".modal-body .btn-cancel").ClickAsync(new());
        Assert.Empty(cut.FindAll(".modal-body"));
        Assert.Equal("10", cut.FindAll(".detail-card .quantity")[3].TextContent);
    }

    [Fact]
    public async Task Status_flips_only_after_confirm()
    {
        // The matcher accepts any arguments, and the result is set to false, so the first confirm
        // is declined.
        var confirm = JSInterop.Setup<bool>("confirm", _ => true);
        confirm.SetResult(false);
        var cut = Open("MA001", 2);
        // .btn-delete does not remove the variant; once confirmed, it flips TrangThai. Declined
        // here, the variant stays true.
        await cut.FindAll(".detail-card .btn-delete")[0].ClickAsync(new());
        Assert.True(Data.ChiTietMonAns[0].TrangThai);

        // A new setup answers true, and the second click sets CT001 to false, which the card shows
        // as "Tạm dừng".
        JSInterop.Setup<bool>("confirm", _ => true).SetResult(true);
        await cut.FindAll(".detail-card .btn-delete")[0].ClickAsync(new());
        Settle(cut, () => Assert.False(Data.ChiTietMonAns[0].TrangThai));
        Settle(cut, () => Assert.Contains("Tạm dừng", cut.Find(".detail-card").TextContent));
    }

    [Fact]
    public async Task A_refused_status_change_keeps_the_status()
    {
        // PUT /ChiTietMonAn is refused while confirm answers true.
        Services.AddSingleton(Api.CreateDefaultClient(new Answer(HttpMethod.Put, "/ChiTietMonAn")));
        JSInterop.Setup<bool>("confirm", _ => true).SetResult(true);
        var cut = Open("MA001", 2);
        await cut.FindAll(".detail-card .btn-delete")[0].ClickAsync(new());
        Settle(cut, () => Assert.Contains("Lỗi khi đổi trạng thái!", cut.Find(".message-overlay").TextContent));
        // After the refused PUT, the card still shows "Hoạt động", the label for TrangThai true.
        Assert.Contains("Hoạt động", cut.Find(".detail-card").TextContent);
    }
}
