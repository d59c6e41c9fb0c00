/*
 * Blazor page that loads one MonAnDTO by the route value MonAnId, shows it read-only or in an
 * inline EditForm, and lists its ChiTietMonAnDTO records as cards with add, edit, status-toggle
 * and image actions. OnInitializedAsync calls LoadData, which fetches the dish, keeps a
 * field-by-field snapshot in originalMonAn, then fetches the detail list and six lookup lists
 * through apiService. BuildRenderTree branches on the shared flags monAn, isEditMode,
 * showDetailModal and showMessage, so each handler changes those fields and lets the next render
 * reflect them. The detail modal hosts ThemChiTietMonAn, whose callbacks write through the API and
 * then call LoadData again to refresh everything. ShowMessage shows a status overlay and a
 * background timer hides it about three seconds later.
 */
namespace Admin.Components.Pages.QuanLySanPham
{
    using System.Linq.Expressions;
    using Microsoft.AspNetCore.Components;
    using Microsoft.AspNetCore.Components.Rendering;
    using Microsoft.AspNetCore.Components.Forms;
    using Microsoft.AspNetCore.Components.Web;
    using Microsoft.JSInterop;
    using Admin.Components.Layout;
    using Admin.Service.IService;
    using API.Models;
    using API.Models.DTO;
    using AutoMapper;
    [Layout(typeof(MainLayout))]
    [Route("/mon-an/{MonAnId}")]
    public partial class DanhSachChiTietMonAn : ComponentBase
    {
        /// <summary>
        /// Each sequence number is a fixed constant tied to one position in this method, and the
        /// renderer uses it to match frames between renders, so numbers must stay constant and
        /// unique per position; inside loops the same number repeats on purpose (for example 63 for
        /// every category option), and numbering from a runtime counter would break diffing.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            // The stylesheet link is emitted as raw markup on every render, so it sits inside the
            // component output rather than in the page head.
            __builder.AddMarkupContent(0, "<link href=\"/css/DanhSachChiTietMonAn.css\" rel=\"stylesheet\">\r\n");
            __builder.OpenElement(1, "div");
            __builder.AddAttribute(2, "class", "container");

            // Header
            __builder.OpenElement(3, "div");
            __builder.AddAttribute(4, "class", "header");
            __builder.OpenElement(5, "button");
            __builder.AddAttribute(6, "class", "back-btn");
            // Creating the callback with this as receiver makes the component re-render after the
            // handler finishes; the same pattern is used for every button on the page.
            __builder.AddAttribute(7, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, GoBack));
            __builder.AddMarkupContent(8, "<i class=\"fas fa-arrow-left\"></i> Quay lại\r\n        ");
            __builder.CloseElement();
            __builder.AddMarkupContent(9, "\r\n\r\n        ");
            __builder.AddMarkupContent(10, "<h1><i class=\"fas fa-utensils\"></i> Chi Tiết Món Ăn</h1>\r\n        ");
            __builder.AddMarkupContent(11, "<p>Xem và chỉnh sửa thông tin chi tiết sản phẩm</p>");
            __builder.CloseElement();

            // monAn stays null until LoadData's first GET returns; if that GET returns null or
            // throws, it stays null and only the header and this spinner are ever shown.
            if (monAn == null)
            {
                __builder.AddMarkupContent(12, "<div class=\"loading\"><i class=\"fas fa-spinner fa-spin\"></i> Đang tải...\r\n        </div>");
            }
            else
            {
                __builder.OpenElement(13, "div");
                __builder.AddAttribute(14, "class", "content");

                // Product overview
                __builder.OpenElement(15, "div");
                __builder.AddAttribute(16, "class", "product-overview");
                __builder.OpenElement(17, "div");
                __builder.AddAttribute(18, "class", "product-image-section");
                __builder.OpenElement(19, "div");
                __builder.AddAttribute(20, "class", "product-image-placeholder");
                __builder.OpenElement(21, "div");
                // Both the badge class and the icon class below are chosen from the same TrangThai
                // flag, so active and inactive styling always change together.
                __builder.AddAttribute(22, "class", "product-status " + (monAn.TrangThai ? "status-active" : "status-inactive"));
                __builder.OpenElement(23, "i");
                __builder.AddAttribute(24, "class", "fas " + (monAn.TrangThai ? "fa-check-circle" : "fa-times-circle"));
                __builder.CloseElement();
                __builder.AddMarkupContent(25, "\r\n                            ");
                __builder.AddContent(26, monAn.TrangThai ? "Đang bán" : "Ngừng bán");
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.AddMarkupContent(27, "\r\n                ");

                __builder.OpenElement(28, "div");
                __builder.AddAttribute(29, "class", "product-info-section");
                // Both branches read the same monAn instance, and the edit inputs write straight
                // into it, so typed changes alter the object in place; CancelEdit copies the
                // values back from originalMonAn.
                if (isEditMode)
                {
                    __builder.OpenComponent<EditForm>(30);
                    __builder.AddComponentParameter(31, "Model", monAn);
                    // The Save button in the actions bar does not submit this form; it calls
                    // SaveMonAn through ToggleEditMode, so this OnValidSubmit path and the Save
                    // button are two separate routes to the same method.
                    __builder.AddComponentParameter(32, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, SaveMonAn));
                    // The EditContext argument is not used; formBuilder is the builder for the
                    // form's own child content, and its sequence numbers continue from the outer
                    // ones so they stay unique within this method.
                    __builder.AddAttribute(33, "ChildContent", (RenderFragment<EditContext>)(context => formBuilder =>
                    {
                        // DataAnnotationsValidator checks monAn against its data-annotation
                        // attributes for the EditContext, and ValidationSummary renders whatever
                        // messages that produces.
                        formBuilder.OpenComponent<DataAnnotationsValidator>(34);
                        formBuilder.CloseComponent();
                        formBuilder.AddMarkupContent(35, "\r\n                            ");
                        formBuilder.OpenComponent<ValidationSummary>(36);
                        formBuilder.CloseComponent();
                        formBuilder.AddMarkupContent(37, "\r\n\r\n                            ");

                        // Name
                        formBuilder.OpenElement(38, "div");
                        formBuilder.AddAttribute(39, "class", "form-group");
                        formBuilder.OpenComponent<InputText>(40);
                        formBuilder.AddComponentParameter(41, "class", "form-input product-title-input");
                        formBuilder.AddComponentParameter(42, "placeholder", "Tên món ăn");
                        formBuilder.AddComponentParameter(43, "Value", monAn.Ten);
                        formBuilder.AddComponentParameter(44, "ValueChanged", EventCallback.Factory.Create<string>(this, value => monAn.Ten = value));
                        // The Value, ValueChanged and ValueExpression trio is the long form of a
                        // two-way binding; ValueExpression tells the EditContext which field this
                        // input belongs to, so validation messages and modified-state tracking
                        // attach to monAn.Ten.
                        formBuilder.AddComponentParameter(45, "ValueExpression", (Expression<Func<string>>)(() => monAn.Ten));
                        formBuilder.CloseComponent();
                        formBuilder.CloseElement();
                        formBuilder.AddMarkupContent(46, "\r\n\r\n                            ");

                        // Category
                        formBuilder.OpenElement(47, "div");
                        formBuilder.AddAttribute(48, "class", "form-group");
                        formBuilder.OpenElement(49, "div");
                        formBuilder.AddMarkupContent(50, "<label for=\"theloai\">Thể loại</label>\r\n                                    ");
                        formBuilder.OpenElement(51, "div");
                        formBuilder.AddAttribute(52, "class", "select-with-add row-layout ");
                        // The select is typed Guid? to match the nullable TheLoaiId, so the chosen
                        // option's value string is parsed back into a Guid.
                        formBuilder.OpenComponent<InputSelect<Guid?>>(53);
                        formBuilder.AddComponentParameter(54, "id", "theloai");
                        formBuilder.AddComponentParameter(55, "Value", monAn.TheLoaiId);
                        formBuilder.AddComponentParameter(56, "ValueChanged", EventCallback.Factory.Create<Guid?>(this, value => monAn.TheLoaiId = value));
                        formBuilder.AddComponentParameter(57, "ValueExpression", (Expression<Func<Guid?>>)(() => monAn.TheLoaiId));
                        formBuilder.AddComponentParameter(58, "ChildContent", (RenderFragment)(optionBuilder =>
                        {
                            optionBuilder.OpenElement(59, "option");
                            // The placeholder option carries Guid.Empty rather than no value, so
                            // choosing it stores Guid.Empty into TheLoaiId instead of null.
                            optionBuilder.AddAttribute(60, "selected");
                            optionBuilder.AddAttribute(61, "value", Guid.Empty);
                            optionBuilder.AddMarkupContent(62, "-- Thể Loại --");
                            optionBuilder.CloseElement();
                            // theLoaisList is filled by LoadDropdownData, which LoadData runs
                            // last; until then, or if that fetch fails, only the placeholder
                            // option appears.
                            foreach (var theLoai in theLoaisList)
                            {
                                optionBuilder.OpenElement(63, "option");
                                optionBuilder.AddAttribute(64, "value", theLoai.Id);
                                optionBuilder.AddContent(65, theLoai.Ten);
                                optionBuilder.CloseElement();
                            }
                        }));
                        formBuilder.CloseComponent();
                        formBuilder.CloseElement();
                        formBuilder.CloseElement();
                        formBuilder.CloseElement();
                        formBuilder.AddMarkupContent(66, "\r\n                            ");

                        // Brand
                        formBuilder.OpenElement(67, "div");
                        formBuilder.AddAttribute(68, "class", "form-group");
                        formBuilder.OpenElement(69, "div");
                        formBuilder.AddMarkupContent(70, "<label for=\"thuonghieu\">Thương Hiệu</label>\r\n                                    ");
                        formBuilder.OpenElement(71, "div");
                        formBuilder.AddAttribute(72, "class", "select-with-add row-layout ");
                        formBuilder.OpenComponent<InputSelect<Guid?>>(73);
                        formBuilder.AddComponentParameter(74, "id", "thuonghieu");
                        formBuilder.AddComponentParameter(75, "Value", monAn.ThuongHieuId);
                        formBuilder.AddComponentParameter(76, "ValueChanged", EventCallback.Factory.Create<Guid?>(this, value => monAn.ThuongHieuId = value));
                        formBuilder.AddComponentParameter(77, "ValueExpression", (Expression<Func<Guid?>>)(() => monAn.ThuongHieuId));
                        // Same pattern as the category select: the placeholder stores Guid.Empty
                        // into ThuongHieuId, and the real options come from thuongHieusList.
                        formBuilder.AddComponentParameter(78, "ChildContent", (RenderFragment)(optionBuilder =>
                        {
                            optionBuilder.OpenElement(79, "option");
                            optionBuilder.AddAttribute(80, "selected");
                            optionBuilder.AddAttribute(81, "value", Guid.Empty);
                            optionBuilder.AddMarkupContent(82, "-- Thương Hiệu --");
                            optionBuilder.CloseElement();
                            foreach (var thuongHieu in thuongHieusList)
                            {
                                optionBuilder.OpenElement(83, "option");
                                optionBuilder.AddAttribute(84, "value", thuongHieu.Id);
                                optionBuilder.AddContent(85, thuongHieu.Ten);
                                optionBuilder.CloseElement();
                            }
                        }));
                        formBuilder.CloseComponent();
                        formBuilder.CloseElement();
                        formBuilder.CloseElement();
                        formBuilder.CloseElement();
                        formBuilder.AddMarkupContent(86, "\r\n                            ");

                        formBuilder.OpenElement(87, "div");
                        formBuilder.AddAttribute(88, "class", "product-id");
                        formBuilder.AddContent(89, "ID: ");
                        formBuilder.OpenElement(90, "span");
                        // The Id is printed, not bound to an input, so it cannot change while
                        // editing; SaveMonAn sends monAn as a whole and relies on this Id being
                        // intact.
                        formBuilder.AddContent(91, monAn.Id);
                        formBuilder.CloseElement();
                        formBuilder.CloseElement();
                        formBuilder.AddMarkupContent(92, "\r\n\r\n                            ");

                        // Description
                        formBuilder.OpenElement(93, "div");
                        formBuilder.AddAttribute(94, "class", "form-group");
                        formBuilder.OpenComponent<InputTextArea>(95);
                        formBuilder.AddComponentParameter(96, "class", "form-textarea");
                        formBuilder.AddComponentParameter(97, "placeholder", "Mô tả món ăn");
                        formBuilder.AddComponentParameter(98, "Value", monAn.Mota);
                        formBuilder.AddComponentParameter(99, "ValueChanged", EventCallback.Factory.Create<string>(this, value => monAn.Mota = value));
                        formBuilder.AddComponentParameter(100, "ValueExpression", (Expression<Func<string>>)(() => monAn.Mota));
                        formBuilder.CloseComponent();
                        formBuilder.CloseElement();
                        formBuilder.AddMarkupContent(101, "\r\n\r\n                            ");

                        // Status
                        formBuilder.OpenElement(102, "div");
                        formBuilder.AddAttribute(103, "class", "product-meta");
                        formBuilder.OpenElement(104, "div");
                        formBuilder.AddAttribute(105, "class", "meta-item");
                        formBuilder.AddMarkupContent(106, "<i class=\"fas fa-toggle-on\"></i>\r\n                                    ");
                        formBuilder.OpenElement(107, "span");
                        formBuilder.AddMarkupContent(108, "Trạng thái: ");
                        // The checkbox writes TrangThai straight into monAn, so the status badge
                        // at the top of the card switches as soon as the box is ticked, before any
                        // save.
                        formBuilder.OpenComponent<InputCheckbox>(109);
                        formBuilder.AddComponentParameter(110, "Value", monAn.TrangThai);
                        formBuilder.AddComponentParameter(111, "ValueChanged", EventCallback.Factory.Create<bool>(this, value => monAn.TrangThai = value));
                        formBuilder.AddComponentParameter(112, "ValueExpression", (Expression<Func<bool>>)(() => monAn.TrangThai));
                        formBuilder.CloseComponent();
                        formBuilder.AddMarkupContent(113, " Đang bán");
                        formBuilder.CloseElement();
                        formBuilder.CloseElement();
                        formBuilder.CloseElement();
                    }));
                    __builder.CloseComponent();
                }
                else
                {
                    // Read-only view of the same monAn fields; this branch has no inputs, so
                    // nothing on the object changes until edit mode is turned on.
                    __builder.OpenElement(114, "div");
                    __builder.AddAttribute(115, "class", "product-title");
                    __builder.AddContent(116, monAn.Ten);
                    __builder.CloseElement();
                    __builder.AddMarkupContent(117, "\r\n                        ");
                    __builder.OpenElement(118, "div");
                    __builder.AddAttribute(119, "class", "product-id");
                    __builder.AddContent(120, "ID: ");
                    __builder.OpenElement(121, "span");
                    __builder.AddContent(122, monAn.Id);
                    __builder.CloseElement();
                    __builder.CloseElement();
                    __builder.AddMarkupContent(123, "\r\n                        ");
                    __builder.OpenElement(124, "div");
                    __builder.AddAttribute(125, "class", "product-title");
                    // These two rows show the TheLoai and ThuongHieu values carried on monAn
                    // itself, not names looked up from theLoaisList or thuongHieusList by id.
                    __builder.AddContent(126, monAn.TheLoai);
                    __builder.CloseElement();
                    __builder.AddMarkupContent(127, "\r\n                        ");
                    __builder.OpenElement(128, "div");
                    __builder.AddAttribute(129, "class", "product-title");
                    __builder.AddContent(130, monAn.ThuongHieu);
                    __builder.CloseElement();
                    __builder.AddMarkupContent(131, "\r\n                        ");
                    __builder.OpenElement(132, "div");
                    __builder.AddAttribute(133, "class", "product-description");
                    __builder.AddContent(134, monAn.Mota);
                    __builder.CloseElement();
                    __builder.OpenElement(135, "div");
                    __builder.AddAttribute(136, "class", "product-meta");
                    __builder.OpenElement(137, "div");
                    __builder.AddAttribute(138, "class", "meta-item");
                    __builder.AddMarkupContent(139, "<i class=\"fas fa-toggle-on\"></i>\r\n                                ");
                    __builder.OpenElement(140, "span");
                    __builder.AddMarkupContent(141, "Trạng thái: ");
                    __builder.OpenElement(142, "span");
                    __builder.AddAttribute(143, "class", monAn.TrangThai ? "text-success" : "text-danger");
                    __builder.AddContent(144, monAn.TrangThai ? "Đang bán" : "Ngừng bán");
                    __builder.CloseElement();
                    __builder.CloseElement();
                    __builder.CloseElement();
                    __builder.CloseElement();
                }

                // Edit actions
                __builder.OpenElement(145, "div");
                __builder.AddAttribute(146, "class", "edit-actions");
                __builder.OpenElement(147, "button");
                // One button serves both actions: with isEditMode false it enters edit mode, with
                // it true it saves; its class, icon and label are all chosen from the same flag.
                __builder.AddAttribute(148, "class", "action-btn " + (isEditMode ? "btn-save" : "btn-edit"));
                __builder.AddAttribute(149, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ToggleEditMode));
                __builder.OpenElement(150, "i");
                __builder.AddAttribute(151, "class", "fas " + (isEditMode ? "fa-save" : "fa-edit"));
                __builder.CloseElement();
                __builder.AddMarkupContent(152, "\r\n                            ");
                __builder.AddContent(153, isEditMode ? "Lưu" : "Chỉnh sửa");
                __builder.CloseElement();
                // The cancel button exists only in edit mode, because CancelEdit is meaningful
                // only when there are unsaved edits to roll back.
                if (isEditMode)
                {
                    __builder.OpenElement(154, "button");
                    __builder.AddAttribute(155, "class", "action-btn btn-cancel");
                    __builder.AddAttribute(156, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, CancelEdit));
                    __builder.AddMarkupContent(157, "<i class=\"fas fa-times\"></i>\r\n                                Hủy\r\n                            ");
                    __builder.CloseElement();
                }
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.AddMarkupContent(158, "\r\n            ");

                // Detail list
                __builder.OpenElement(159, "div");
                __builder.AddAttribute(160, "class", "product-details");
                __builder.OpenElement(161, "div");
                __builder.AddAttribute(162, "class", "details-header");
                __builder.AddMarkupContent(163, "<h2><i class=\"fas fa-list\"></i> Chi Tiết Món Ăn</h2>\r\n                    ");
                __builder.OpenElement(164, "button");
                __builder.AddAttribute(165, "class", "btn btn-primary");
                // Opening the modal this way clears editingChiTiet, which the child component
                // receives as ChiTietMonAnSua and uses to know it is adding rather than editing.
                __builder.AddAttribute(166, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ShowAddDetailModal));
                __builder.AddMarkupContent(167, "<i class=\"fas fa-plus\"></i> Thêm chi tiết\r\n                    ");
                __builder.CloseElement();
                __builder.CloseElement();
                if (danhSachChiTiet == null)
                {
                    __builder.AddMarkupContent(168, "<div class=\"loading\"><i class=\"fas fa-spinner fa-spin\"></i> Đang tải chi tiết...\r\n                    </div>");
                }
                else
                {
                    // With an empty danhSachChiTiet the grid element is still rendered, just with
                    // no cards inside it.
                    __builder.OpenElement(169, "div");
                    __builder.AddAttribute(170, "class", "details-grid");
                    // Each loop iteration gets its own chiTiet variable, so the edit and status
                    // lambdas below capture the card they were rendered with and not the last item
                    // in the list.
                    foreach (var chiTiet in danhSachChiTiet)
                    {
                        __builder.OpenElement(171, "div");
                        __builder.AddAttribute(172, "class", "detail-card");
                        __builder.OpenElement(173, "div");
                        __builder.AddAttribute(174, "class", "detail-header");
                        __builder.OpenElement(175, "div");
                        __builder.AddAttribute(176, "class", "detail-status " + (chiTiet.TrangThai ? "status-active" : "status-inactive"));
                        __builder.OpenElement(177, "i");
                        __builder.AddAttribute(178, "class", "fas " + (chiTiet.TrangThai ? "fa-check-circle" : "fa-times-circle"));
                        __builder.CloseElement();
                        __builder.AddMarkupContent(179, "\r\n                                        ");
                        __builder.AddContent(180, chiTiet.TrangThai ? "Hoạt động" : "Tạm dừng");
                        __builder.CloseElement();
                        __builder.AddMarkupContent(181, "\r\n                                    ");
                        __builder.OpenElement(182, "div");
                        __builder.AddAttribute(183, "class", "detail-actions");
                        __builder.OpenElement(184, "button");
                        __builder.AddAttribute(185, "class", "action-btn btn-edit");
                        // Passes the card's own DTO instance to EditChiTiet, which hands it to the
                        // modal as the record to edit.
                        __builder.AddAttribute(186, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => EditChiTiet(chiTiet)));
                        __builder.AddMarkupContent(187, "<i class=\"fas fa-edit\">Sửa</i>");
                        __builder.CloseElement();
                        __builder.AddMarkupContent(188, "\r\n                                        ");
                        __builder.OpenElement(189, "button");
                        __builder.AddAttribute(190, "class", "action-btn btn-delete");
                        // Despite the trash icon, this button does not delete anything;
                        // DoiTrangThai only flips TrangThai after a browser confirm.
                        __builder.AddAttribute(191, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => DoiTrangThai(chiTiet)));
                        __builder.AddMarkupContent(192, "<i class=\"fas fa-trash\">Đổi trạng thái</i>");
                        __builder.CloseElement();
                        __builder.CloseElement();
                        __builder.CloseElement();
                        __builder.AddMarkupContent(193, "\r\n\r\n                                ");

                        __builder.OpenElement(194, "div");
                        __builder.AddAttribute(195, "class", "detail-content");
                        __builder.OpenElement(196, "div");
                        __builder.AddAttribute(197, "class", "detail-info");

                        __builder.OpenElement(198, "div");
                        __builder.AddAttribute(199, "class", "info-item");
                        __builder.AddMarkupContent(200, "<strong>Loại Vị:</strong>\r\n                                            ");
                        __builder.OpenElement(201, "span");
                        // Each label is found by a linear FirstOrDefault over the lookup list;
                        // when the id has no match, or the lists are still empty, the
                        // null-conditional chain falls back to "N/A".
                        __builder.AddContent(202, loaiViList.FirstOrDefault(x => x.Id == chiTiet.LoaiViId)?.Ten ?? "N/A");
                        __builder.CloseElement();
                        __builder.CloseElement();
                        __builder.AddMarkupContent(203, "\r\n                                        ");

                        __builder.OpenElement(204, "div");
                        __builder.AddAttribute(205, "class", "info-item");
                        __builder.AddMarkupContent(206, "<strong>Kích Cỡ:</strong>\r\n                                            ");
                        __builder.OpenElement(207, "span");
                        // Same lookup against kichCoList by KichCoId; a detail whose size id is
                        // not in the list shows "N/A".
                        __builder.AddContent(208, kichCoList.FirstOrDefault(x => x.Id == chiTiet.KichCoId)?.Ten ?? "N/A");
                        __builder.CloseElement();
                        __builder.CloseElement();
                        __builder.AddMarkupContent(209, "\r\n                                        ");

                        __builder.OpenElement(210, "div");
                        __builder.AddAttribute(211, "class", "info-item");
                        __builder.AddMarkupContent(212, "<strong>Nhà cung cấp:</strong>\r\n                                            ");
                        __builder.OpenElement(213, "span");
                        // Same lookup against nhaCungCapList by NhaCungCapId.
                        __builder.AddContent(214, nhaCungCapList.FirstOrDefault(x => x.Id == chiTiet.NhaCungCapId)?.Ten ?? "N/A");
                        __builder.CloseElement();
                        __builder.CloseElement();
                        __builder.AddMarkupContent(215, "\r\n                                        ");

                        __builder.OpenElement(216, "div");
                        __builder.AddAttribute(217, "class", "info-item");
                        __builder.AddMarkupContent(218, "<strong>Đóng gói:</strong>\r\n                                            ");
                        __builder.OpenElement(219, "span");
                        // dongGoiList holds NguyenLieu items fetched from the DongGoi endpoint, so
                        // the packaging label is matched on the detail's NguyenLieuId.
                        __builder.AddContent(220, dongGoiList.FirstOrDefault(x => x.Id == chiTiet.NguyenLieuId)?.Ten ?? "N/A");
                        __builder.CloseElement();
                        __builder.CloseElement();
                        __builder.AddMarkupContent(221, "\r\n                                        ");

                        __builder.OpenElement(222, "div");
                        __builder.AddAttribute(223, "class", "info-item");
                        __builder.AddMarkupContent(224, "<strong>Số lượng:</strong>\r\n                                            ");
                        __builder.OpenElement(225, "span");
                        __builder.AddAttribute(226, "class", "quantity");
                        __builder.AddContent(227, chiTiet.Soluong);
                        __builder.CloseElement();
                        __builder.CloseElement();
                        __builder.AddMarkupContent(228, "\r\n                                        ");

                        __builder.OpenElement(229, "div");
                        __builder.AddAttribute(230, "class", "info-item");
                        __builder.AddMarkupContent(231, "<strong>Giá:</strong>\r\n                                            ");
                        __builder.OpenElement(232, "span");
                        __builder.AddAttribute(233, "class", "quantity");
                        __builder.AddContent(234, chiTiet.Gia);
                        __builder.CloseElement();
                        __builder.CloseElement();
                        __builder.AddMarkupContent(235, "\r\n                                        ");

                        __builder.OpenElement(236, "div");
                        __builder.AddAttribute(237, "class", "info-item");
                        __builder.AddMarkupContent(238, "<strong>Số ngày sử dụng:</strong>\r\n                                            ");
                        __builder.OpenElement(239, "span");
                        __builder.AddAttribute(240, "class", "quantity");
                        __builder.AddContent(241, chiTiet.SoNgayHSD);
                        __builder.AddMarkupContent(242, " ngày");
                        __builder.CloseElement();
                        __builder.CloseElement();

                        // The description row is left out entirely when Mota is null or empty,
                        // rather than showing a blank value.
                        if (!string.IsNullOrEmpty(chiTiet.Mota))
                        {
                            __builder.OpenElement(243, "div");
                            __builder.AddAttribute(244, "class", "info-item");
                            __builder.AddMarkupContent(245, "<strong>Mô tả:</strong>\r\n                                                ");
                            __builder.OpenElement(246, "span");
                            __builder.AddContent(247, chiTiet.Mota);
                            __builder.CloseElement();
                            __builder.CloseElement();
                        }
                        __builder.CloseElement();

                        // The image block is rendered only when DanhSachAnh is non-null and has at
                        // least one item, so a card with no images shows no gallery box.
                        if (chiTiet.DanhSachAnh != null && chiTiet.DanhSachAnh.Any())
                        {
                            __builder.OpenElement(248, "div");
                            __builder.AddAttribute(249, "class", "detail-images");
                            __builder.OpenElement(250, "div");
                            __builder.AddAttribute(251, "class", "image-gallery");
                            // At most three thumbnails are shown; with five images, three appear
                            // and the overflow tile below reads +2 (5 − 3).
                            foreach (var anh in chiTiet.DanhSachAnh.Take(3))
                            {
                                __builder.OpenElement(252, "img");
                                __builder.AddAttribute(253, "src", anh.DuongDan);
                                __builder.AddAttribute(254, "style", "width:50px");
                                // Each thumbnail's lambda captures its own anh, so clicking opens
                                // that image's path in the JavaScript lightbox.
                                __builder.AddAttribute(255, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ShowImageLightbox(anh.DuongDan)));
                                __builder.CloseElement();
                            }
                            // The overflow tile appears only when there are more than three
                            // images; with exactly three, none of them are hidden and no tile is
                            // shown.
                            if (chiTiet.DanhSachAnh.Count > 3)
                            {
                                __builder.OpenElement(256, "div");
                                __builder.AddAttribute(257, "class", "more-images");
                                __builder.AddMarkupContent(258, "\r\n                                                        +");
                                __builder.AddContent(259, chiTiet.DanhSachAnh.Count - 3);
                                __builder.CloseElement();
                            }
                            __builder.CloseElement();
                            __builder.CloseElement();
                        }
                        __builder.CloseElement();
                        __builder.CloseElement();
                    }
                    __builder.CloseElement();
                }
                __builder.CloseElement();
                __builder.CloseElement();
            }
            __builder.CloseElement();

            // Detail modal
            if (showDetailModal)
            {
                // Clicking the dimmed overlay closes the modal through CloseDetailModal, the same
                // handler the close button and the child's cancel callback use.
                __builder.OpenElement(260, "div");
                __builder.AddAttribute(261, "class", "modal-overlay");
                __builder.AddAttribute(262, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, CloseDetailModal));
                __builder.OpenElement(263, "div");
                __builder.AddAttribute(264, "class", "modal-content");
                // Stopping propagation on the inner box keeps clicks inside the modal from
                // bubbling to the overlay's onclick and closing it.
                __builder.AddEventStopPropagationAttribute(265, "onclick", true);
                __builder.OpenElement(266, "div");
                __builder.AddAttribute(267, "class", "modal-header");
                __builder.OpenElement(268, "h3");
                // The heading prefix is chosen from isEditingDetail, which EditChiTiet sets to
                // true and ShowAddDetailModal sets to false.
                __builder.AddContent(269, isEditingDetail ? "Chỉnh sửa" : "Thêm");
                __builder.AddMarkupContent(270, " Chi Tiết Món Ăn");
                __builder.CloseElement();
                __builder.AddMarkupContent(271, "\r\n                ");
                __builder.OpenElement(272, "button");
                __builder.AddAttribute(273, "class", "btn-close");
                __builder.AddAttribute(274, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, CloseDetailModal));
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.AddMarkupContent(275, "\r\n            ");
                __builder.OpenElement(276, "div");
                __builder.AddAttribute(277, "class", "modal-body");
                // ChiTietMonAnSua is null in add mode and the selected card's DTO in edit mode;
                // MonAnId is the raw route string passed down unchanged.
                __builder.OpenComponent<ThemChiTietMonAn>(278);
                __builder.AddComponentParameter(279, "ChiTietMonAnSua", editingChiTiet);
                __builder.AddComponentParameter(280, "MonAnId", MonAnId);
                __builder.AddComponentParameter(281, "ButtonText", isEditingDetail ? "Cập nhật" : "Thêm");
                __builder.AddComponentParameter(282, "ShowFileUpload", true);
                __builder.AddComponentParameter(283, "ShowDescription", true);
                __builder.AddComponentParameter(284, "ShowStatus", true);
                __builder.AddComponentParameter(285, "ShowCancelButton", true);
                __builder.AddComponentParameter(286, "AllowEditInTable", false);
                // The child reports its results through these callbacks: OnThemChiTiet goes to
                // OnChiTietAdded, OnSuaChiTiet goes to OnChiTietEdited, and OnXoaChiTiet goes to a
                // handler that does nothing.
                __builder.AddComponentParameter(287, "OnThemChiTiet", EventCallback.Factory.Create<ChiTietMonAnDTO>(this, OnChiTietAdded));
                __builder.AddComponentParameter(288, "OnXoaChiTiet", EventCallback.Factory.Create<ChiTietMonAnDTO>(this, OnChiTietRemoved));
                __builder.AddComponentParameter(289, "OnSuaChiTiet", EventCallback.Factory.Create<ChiTietMonAnDTO>(this, OnChiTietEdited));
                // OnHuyChiTiet is a plain EventCallback with no payload, so the non-generic
                // factory overload wraps CloseDetailModal directly.
                __builder.AddComponentParameter(290, "OnHuyChiTiet", EventCallback.Factory.Create(this, CloseDetailModal));
                // The child passes the images it has marked for removal, and AnhXoa deletes each
                // one through the API.
                __builder.AddComponentParameter(291, "AnhXoa", EventCallback.Factory.Create<List<AnhDTO>>(this, AnhXoa));
                __builder.CloseComponent();
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.CloseElement();
            }

            // Message
            if (showMessage)
            {
                // The overlay is visible only while showMessage is true; ShowMessage sets it and
                // its background timer clears it.
                __builder.OpenElement(292, "div");
                __builder.AddAttribute(293, "class", "message-overlay");
                __builder.OpenElement(294, "div");
                __builder.AddAttribute(295, "class", "message-box " + (isSuccess ? "success" : "error"));
                __builder.OpenElement(296, "i");
                __builder.AddAttribute(297, "class", "fas " + (isSuccess ? "fa-check-circle" : "fa-exclamation-circle"));
                __builder.CloseElement();
                __builder.AddMarkupContent(298, "\r\n            ");
                __builder.OpenElement(299, "span");
                __builder.AddContent(300, messageContent);
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.CloseElement();
            }
        }
       
    /// <summary>
    /// Services supplied by dependency injection; apiService does the generic GET, PUT, POST and
    /// DELETE calls, while ChiTietMonAnService is used only to fetch the detail list.
    /// </summary>
    [Inject] private IChiTietMonAnService ChiTietMonAnService { get; set; }
    [Inject] private IMonAnService monAnService { get; set; }
    [Inject] private IApiService apiService { get; set; }
    [Inject] private NavigationManager Navigation { get; set; }
    [Inject] private IJSRuntime JSRuntime { get; set; }

    /// <summary>
    /// The route segment arrives as a string and is inserted into the MonAn/{id} URL, passed to
    /// GetChiTiet, and handed to the child component unchanged.
    /// </summary>
    [Parameter] public string MonAnId { get; set; } = "";

    /// <summary>
    /// Null until LoadData's first GET succeeds; every render branch and SaveMonAn check it before
    /// use.
    /// </summary>
    private MonAnDTO monAn;
    /// <summary>
    /// Separate object holding Id, Ten, Mota, TrangThai, TheLoaiId and ThuongHieuId as last loaded
    /// or saved; being a distinct instance, it keeps the old values while the form edits monAn, and
    /// CancelEdit restores from it.
    /// </summary>
    private MonAnDTO originalMonAn;

    /// <summary>
    /// Starts as an empty list and LoadData replaces it with a new list each time, falling back to
    /// an empty list when the service returns null.
    /// </summary>
    private List<ChiTietMonAnDTO> danhSachChiTiet = new();
    /// <summary>
    /// Reset to an empty list when the modal opens in add mode or closes, and set to a one-item
    /// list holding the chosen detail in edit mode.
    /// </summary>
    private List<ChiTietMonAnDTO> tempChiTietList = new();
    /// <summary>
    /// Set to the selected DTO only by EditChiTiet; ShowAddDetailModal and CloseDetailModal set it
    /// to null, so OnChiTietEdited reading its Id depends on edit mode having been entered first.
    /// </summary>
    private ChiTietMonAnDTO editingChiTiet = new();

    // Dropdown data
    private List<LoaiVi> loaiViList = new();
    /// <summary>
    /// Each lookup list is replaced as a whole by LoadDropdownData, with a null response becoming
    /// an empty list, so the card lookups never run against null.
    /// </summary>
    private List<KichCo> kichCoList = new();
    private List<NhaCungCap> nhaCungCapList = new();
    private List<NguyenLieu> dongGoiList = new();

    // UI state
    private bool isEditMode;
    /// <summary>
    /// showDetailModal and isEditingDetail are always changed together by ShowAddDetailModal,
    /// EditChiTiet and CloseDetailModal, so the modal title and button text follow the mode that
    /// opened it.
    /// </summary>
    private bool showDetailModal;
    private bool isEditingDetail;
    /// <summary>
    /// These three fields are written only by ShowMessage and its hide timer; isSuccess chooses the
    /// success or error styling and icon.
    /// </summary>
    private bool showMessage;
    private bool isSuccess;
    private string messageContent = "";
    /// <summary>
    /// These two lists feed only the edit-form selects; the read-only view does not use them.
    /// </summary>
    private List<TheLoai> theLoaisList = new List<TheLoai>();
    private List<ThuongHieu> thuongHieusList = new List<ThuongHieu>();

    /// <summary>
    /// AutoMapper converts the page's DTOs into the API model types (ChiTietMonAn, Anh) just before
    /// each PUT, POST or DELETE.
    /// </summary>
    [Inject] private IMapper Mapper { get; set; }


    /// <summary>
    /// Runs once per component instance, so a change to MonAnId alone, with the same instance
    /// reused, does not trigger a fresh load.
    /// </summary>
    protected override async Task OnInitializedAsync()
    {

        await LoadData();
    }


    /// <summary>
    /// All loads share one try block and run in order (dish, details, lookups), so an exception at
    /// any step skips the later ones and the cards then show "N/A" for names whose lists never
    /// loaded.
    /// </summary>
    private async Task LoadData()
    {
        try
        {
            // Load món ăn
            monAn = await apiService.GetAsync<MonAnDTO>($"MonAn/{MonAnId}");
            // The snapshot is built from a fresh object rather than by assigning the reference, so
            // later form edits to monAn leave originalMonAn untouched.
            if(monAn != null)
            {
                originalMonAn = new MonAnDTO
                {
                    Id = monAn.Id,
                    Ten = monAn.Ten,
                    Mota = monAn.Mota,
                    TrangThai = monAn.TrangThai,
                    TheLoaiId = monAn.TheLoaiId,
                    ThuongHieuId = monAn.ThuongHieuId
                };
            }
            // Load chi tiết

            danhSachChiTiet = (await ChiTietMonAnService.GetChiTiet(MonAnId))?.ToList() ?? new List<ChiTietMonAnDTO>();
       


            // The lookup lists load after the details, so on first render the cards can appear
            // briefly with "N/A" labels before the names arrive.
            await LoadDropdownData();

        }
        catch (Exception ex)
        {
            // A failure in any load step ends here; monAn stays null if the first GET was the one
            // that failed, so the page keeps its loading spinner.
            ShowMessage($"Lỗi khi tải dữ liệu: {ex.Message}", false);
        }
    }
    /// <summary>
    /// Six GETs run one after another, each awaited before the next; there is no try here, so an
    /// exception leaves the remaining lists at their old values and propagates to the caller.
    /// </summary>
    private async Task LoadDropdownData()
    {
        var loaiViData = await apiService.GetAsync<List<LoaiVi>>("LoaiVi");
        loaiViList = loaiViData ?? new List<LoaiVi>();

        var kichCoData = await apiService.GetAsync<List<KichCo>>("KichCo");
        kichCoList = kichCoData ?? new List<KichCo>();


        var nhaCungCapData = await apiService.GetAsync<List<NhaCungCap>>("NhaCungCap");
        nhaCungCapList = nhaCungCapData ?? new List<NhaCungCap>();

        // The DongGoi endpoint is read as a list of NguyenLieu, which is why the cards match
        // packaging names on NguyenLieuId.
        var dongGoiData = await apiService.GetAsync<List<NguyenLieu>>("DongGoi");
        dongGoiList = dongGoiData ?? new List<NguyenLieu>();
        var theLoaiData = await apiService.GetAsync<List<TheLoai>>("TheLoai");
        theLoaisList = theLoaiData ?? new List<TheLoai>();
        var thuongHieuData = await apiService.GetAsync<List<ThuongHieu>>("ThuongHieu");
        thuongHieusList = thuongHieuData ?? new List<ThuongHieu>();
    }

    // Edit mode functions
    private async Task ToggleEditMode()
    {
       // In edit mode this saves instead of toggling; SaveMonAn clears isEditMode only on success,
       // so after a failed save the form stays open with the user's edits still in place.
       if (isEditMode)
        {
            await SaveMonAn();
        }
        else
        {
            isEditMode = true;
        }
    }

    private void GoBack()
    {
        // Navigates client-side to the product list route; unsaved edits in monAn are simply
        // dropped with the component.
        Navigation.NavigateTo("/quanlysanpham");
    }

    /// <summary>
    /// Sends the whole monAn object with PUT to MonAn, and the returned bool decides the outcome;
    /// on success it leaves edit mode and rebuilds the snapshot so a later cancel reverts to the
    /// saved values rather than the first-loaded ones.
    /// </summary>
    private async Task SaveMonAn()
    {
        try
        {
            // With monAn null nothing is sent and no message is shown, so the button appears to do
            // nothing.
            if (monAn != null)
            {
                var result = await apiService.PutAsync<MonAnDTO>("MonAn", monAn);
                if (result)
                {
                    isEditMode = false;
                    originalMonAn = new MonAnDTO
                    {
                        Id = monAn.Id,
                        Ten = monAn.Ten,
                        Mota = monAn.Mota,
                        TrangThai = monAn.TrangThai,
                        TheLoaiId = monAn.TheLoaiId,
                        ThuongHieuId = monAn.ThuongHieuId
                    };
                    ShowMessage("Cập nhật món ăn thành công!", true);
                }
                else
                {
                    ShowMessage("Lỗi khi cập nhật món ăn!", false);
                }
            }
        }
        catch (Exception ex)
        {
            ShowMessage($"Lỗi: {ex.Message}", false);
        }
    }

    /// <summary>
    /// Copies the five editable fields back from the snapshot; Id is skipped because the form never
    /// lets it change. Without a snapshot it only leaves edit mode and keeps whatever is currently
    /// in monAn.
    /// </summary>
    private void CancelEdit()
    {
        if (originalMonAn != null && monAn != null)
        {
            monAn.Ten = originalMonAn.Ten;
            monAn.Mota = originalMonAn.Mota;
            monAn.TrangThai = originalMonAn.TrangThai;
            monAn.TheLoaiId = originalMonAn.TheLoaiId;
            monAn.ThuongHieuId = originalMonAn.ThuongHieuId;

        }
        isEditMode = false;
    }

    // Modal functions
    private void ShowAddDetailModal()
    {
        // A null editingChiTiet tells the child, through ChiTietMonAnSua, that this is a new
        // record rather than an edit.
        isEditingDetail = false;
        editingChiTiet = null;
        tempChiTietList = new List<ChiTietMonAnDTO>();
        showDetailModal = true;
    }

    /// <summary>
    /// The card's own instance is stored and passed to the modal, not a copy; OnChiTietEdited later
    /// reads its Id.
    /// </summary>
    private void EditChiTiet(ChiTietMonAnDTO chiTiet)
    {
        isEditingDetail = true;
        editingChiTiet = chiTiet;
        tempChiTietList = new List<ChiTietMonAnDTO> { chiTiet };
        showDetailModal = true;
    }
    /// <summary>
    /// Resets every piece of modal state together, so the next opening starts clean whether the
    /// previous one was an add or an edit.
    /// </summary>
    private void CloseDetailModal()
    {
        showDetailModal = false;
        isEditingDetail = false;
        editingChiTiet = null;
        tempChiTietList = new List<ChiTietMonAnDTO>();
    }
    /// <summary>
    /// The browser confirm returns false on cancel, which skips everything. TrangThai is flipped
    /// before mapping so the PUT carries the new value, and flipped back on a false result or an
    /// exception; for example true becomes false, and if the PUT returns false it is set back to
    /// true so the card still matches the server.
    /// </summary>
    private async Task DoiTrangThai(ChiTietMonAnDTO chiTiet)
    {
        var confirm = await JSRuntime.InvokeAsync<bool>("confirm", "Bạn có chắc muốn đổi trạng thái không?");
        if (confirm)
        {
            try
            {
                chiTiet.TrangThai = !chiTiet.TrangThai;
                var result = await apiService.PutAsync<ChiTietMonAn>("ChiTietMonAn", Mapper.Map<ChiTietMonAn>(chiTiet));
                if (result)
                {
                    // On success the whole page is reloaded, replacing every card's DTO with fresh
                    // data from the server.
                    await LoadData();
                    ShowMessage("Đổi trạng thái thành công!", true);
                }
                else
                {
                    chiTiet.TrangThai = !chiTiet.TrangThai;
                    ShowMessage("Lỗi khi đổi trạng thái!", false);
                }
            }
            catch (Exception ex)
            {
                chiTiet.TrangThai = !chiTiet.TrangThai;
                ShowMessage($"Lỗi: {ex.Message}", false);
            }
        }
    }

    // Event handlers from ThemChiTietMonAn component
    private async Task OnChiTietAdded(ChiTietMonAnDTO chiTiet)
    {
        // Flow: look for an existing detail with the same four ids; if one is found, update it and
        // attach the images, otherwise create it and attach the images to the new id; then reload
        // and close.
        try
        {
            // Check if this is an update to existing item (same LoaiViId + NguyenLieuId + NhaCungCapId + KichCoId)
            var existingChiTiet = danhSachChiTiet.Find(x =>
                x.LoaiViId == chiTiet.LoaiViId &&
                x.NguyenLieuId == chiTiet.NguyenLieuId &&
                x.NhaCungCapId == chiTiet.NhaCungCapId &&
                x.KichCoId == chiTiet.KichCoId);

            // A match turns the add into an update of that row: the incoming DTO takes the
            // existing Id. Find returns the first match, so if several details share the same four
            // ids, only the first is updated.
            if (existingChiTiet != null)
            {
                // Update existing item
                chiTiet.Id = existingChiTiet.Id;
                // The PUT's bool seeds result; every image is then posted with ChiTietMonAnId set
                // to the detail's Id, and an exception on any image sets result to false while the
                // loop goes on with the rest.
                var result = await apiService.PutAsync<ChiTietMonAn>("ChiTietMonAn", Mapper.Map<ChiTietMonAn>(chiTiet));
                if(chiTiet.DanhSachAnh != null)
                {
                    foreach(var item in chiTiet.DanhSachAnh)
                    {
                        try
                        {
                            item.ChiTietMonAnId = chiTiet.Id;
                            await apiService.PostAsync<Anh, Anh>("Anh", Mapper.Map<Anh>(item));
                        }
                        catch (Exception)
                        {
                            result = false;
                        }
                    }
                }
                // Reloads before showing the message, and the modal closes right after whatever
                // the outcome, so a failed update still closes the modal.
                await LoadData();

                ShowMessage(result ? "Cập nhật chi tiết thành công!" : "Lỗi khi cập nhật chi tiết!", result);


                CloseDetailModal();
            }
            else
            {

                // Add new item
                var result = await apiService.PostAsync<ChiTietMonAn, ChiTietMonAn>("ChiTietMonAn", Mapper.Map<ChiTietMonAn>(chiTiet));
                // The POST returns the created entity, whose server-assigned Id is needed to link
                // the images; when it returns null no images are posted.
                if (result != null && chiTiet.DanhSachAnh != null)
                {
                    foreach (var item in chiTiet.DanhSachAnh )
                    {
                        try
                        {
                            item.ChiTietMonAnId = result.Id;
                            var anh = await apiService.PostAsync<Anh, Anh>("Anh", Mapper.Map<Anh>(item));
                            // A null image response shows the error message, but the loop still
                            // goes on to post the next image.
                            if(anh == null)
                            {
                                ShowMessage("Lỗi khi thêm chi tiết!", false);
                            }    
                        }
                        catch(Exception)
                        {
                            // Rethrowing stops posting the remaining images and jumps to the outer
                            // catch, which shows the exception text and leaves the modal open.
                            throw;
                        }

                    }
                }

                // On success the modal closes and the page reloads so the new card appears; on a
                // null result the modal stays open with an error shown.
                if (result != null)
                {
                    LoadDropdownData();
                    ShowMessage("Thêm chi tiết thành công!", true);

                    CloseDetailModal();
                    await LoadData();
                }
                else
                {
                    ShowMessage("Lỗi khi thêm chi tiết!", false);
                }
            }
        }
        catch (Exception ex)
        {
            // Any exception from the lookup, the PUT or POST, or the rethrown image error ends
            // here; the modal stays open unless it was already closed.
            ShowMessage($"Lỗi: {ex.Message}", false);
        }
    }

    /// <summary>
    /// Removals inside the child have no effect on this page; the handler completes at once.
    /// </summary>
    private async Task OnChiTietRemoved(ChiTietMonAnDTO chiTiet)
    {
        // Xử lý việc item được remove trong component con
        await Task.CompletedTask;
    }

    /// <summary>
    /// Takes the Id from editingChiTiet, so this must run while the modal is in edit mode; with
    /// editingChiTiet null the property access throws, and no catch here handles it.
    /// </summary>
    private async Task OnChiTietEdited(ChiTietMonAnDTO chiTiet)
    {
        chiTiet.Id = editingChiTiet.Id;
        // The PUT's bool seeds result; each image post that throws sets it to false, while the
        // loop carries on with the remaining images.
        var result = await apiService.PutAsync<ChiTietMonAn>("ChiTietMonAn", Mapper.Map<ChiTietMonAn>(chiTiet));
        if (chiTiet.DanhSachAnh != null)
        {
            foreach (var item in chiTiet.DanhSachAnh)
            {
                try
                {
                    await apiService.PostAsync<Anh, Anh>("Anh", Mapper.Map<Anh>(item));
                }
                catch (Exception)
                {
                    result = false;
                }
            }
        }
        // Reloads before showing the outcome and then closes the modal, whether or not the update
        // succeeded.
        await LoadData();

        ShowMessage(result ? "Cập nhật chi tiết thành công!" : "Lỗi khi cập nhật chi tiết!", result);


        CloseDetailModal();
    }
    /// <summary>
    /// Each image is deleted independently: a false result or an exception raises a browser alert
    /// for that image and the loop moves on. An empty list does nothing, and nothing here refreshes
    /// the page afterwards.
    /// </summary>
    public async Task AnhXoa(List<AnhDTO> anh)
    {
        foreach (var item in anh)
        {
            try
            {
                if (!await apiService.DeleteAsync<Anh>("Anh", Mapper.Map<Anh>(item)))
                {
                    await JSRuntime.InvokeVoidAsync("alert", "Lỗi khi xóa ảnh!");
                }
            }
            catch (Exception)
            {
                await JSRuntime.InvokeVoidAsync("alert", "Lỗi khi xóa ảnh!");
            }
        }

    }
    /// <summary>
    /// Calls a global JavaScript function by name, so a script defining imageGallery.showLightbox
    /// must be loaded on the page, or the call fails with a JS interop exception.
    /// </summary>
    private async Task ShowImageLightbox(string imageSrc)
    {
        await JSRuntime.InvokeVoidAsync("imageGallery.showLightbox", imageSrc);
    }

    /// <summary>
    /// Each call overwrites the text and style and starts its own hide timer. Timers are not
    /// cancelled, so if a second message appears two seconds after the first, the first timer hides
    /// it about one second later.
    /// </summary>
    private void ShowMessage(string message, bool success)
    {
        messageContent = message;
        isSuccess = success;
        showMessage = true;

        // Trigger UI update first to show the message
        StateHasChanged();

        // Auto hide after 3 seconds (sau khi StateHasChanged đã được gọi)
        _ = Task.Run(async () =>
        {
            // The delay is in milliseconds: 3000 gives roughly three seconds on screen.
            await Task.Delay(3000);
            // Cần InvokeAsync để đổi cờ và gọi StateHasChanged từ background thread
            await InvokeAsync(() =>
            {
                // The timer runs on a thread-pool thread, and InvokeAsync moves the flag change
                // and StateHasChanged onto the renderer's dispatcher, where StateHasChanged is
                // required to run.
                showMessage = false;
                StateHasChanged();
            });
        });
    }
    }
}
