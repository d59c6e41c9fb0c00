// Stands in for the shop's back-end API: the routes the admin site calls, over the in-memory Store.
using ApiServer;
using API.Models;
using API.Models.DTO;
using API.Models.ViewModels;
using Microsoft.AspNetCore.Mvc;

var builder = WebApplication.CreateBuilder(args);
builder.Services.AddSingleton(_ => Store.Load(Path.Combine(AppContext.BaseDirectory, "seed.json")));
var app = builder.Build();

// One request at a time: the lists are shared
var gate = new SemaphoreSlim(1);
app.Use(async (context, next) =>
{
    await gate.WaitAsync();
    try { await next(); } finally { gate.Release(); }
});

app.MapPost("TaiKhoan/Login", (Store s, LoginViewModel login) =>
    s.TaiKhoans.Find(t => t.UserName == login.TaiKhoan && t.MatKhau == login.MatKhau) is { } t
        ? Results.Ok(new TaiKhoanDTO { Id = t.Id, UserName = t.UserName, Quyen = t.Quyen })
        : Results.Unauthorized());

app.MapGet("KhachHang", (Store s) => s.KhachHangs);

app.MapGet("MonAn", (Store s) => s.MonAns.Select(s.Join));
app.MapGet("MonAn/{id}", (Store s, string id) =>
    s.MonAns.Find(m => m.Id == id) is { } m ? Results.Ok(s.Join(m)) : Results.NotFound());
app.MapPost("MonAn", (Store s, MonAnDTO m) =>
{
    m.Id = "MA" + (s.MonAns.Count + 1).ToString("D3");
    s.MonAns.Add(m);
    return s.Join(m);
});
app.MapPut("MonAn", (Store s, MonAnDTO m) => Store.Replace(s.MonAns, x => x.Id == m.Id, m));

// The site posts and puts ChiTietMonAn; it has the same fields as the DTO that GET returns
app.MapGet("ChiTietMonAn", (Store s) => s.ChiTietMonAns.Select(s.Join));
app.MapPost("ChiTietMonAn", (Store s, ChiTietMonAnDTO c) =>
{
    c.Id = "CT" + (s.ChiTietMonAns.Count + 1).ToString("D3");
    s.ChiTietMonAns.Add(c);
    return s.Join(c);
});
app.MapPut("ChiTietMonAn", (Store s, ChiTietMonAnDTO c) => Store.Replace(s.ChiTietMonAns, x => x.Id == c.Id, c));

app.MapPost("Anh", (Store s, Anh a) =>
{
    a.Id = Guid.NewGuid();
    s.Anhs.Add(a);
    return a;
});
app.MapDelete("Anh", (Store s, [FromBody] Anh a) =>
    s.Anhs.RemoveAll(x => x.DuongDan == a.DuongDan) > 0 ? Results.Ok() : Results.NotFound());

app.MapGet("LoaiVi", (Store s) => s.LoaiVis);
app.MapGet("KichCo", (Store s) => s.KichCos);
app.MapGet("NhaCungCap", (Store s) => s.NhaCungCaps);
app.MapGet("DongGoi", (Store s) => s.DongGois);
app.MapGet("TheLoai", (Store s) => s.TheLoais);
app.MapGet("ThuongHieu", (Store s) => s.ThuongHieus);

app.MapGet("HoaDon", (Store s) => s.HoaDons);
app.MapGet("HoaDon/{id}", (Store s, string id) =>
    s.HoaDons.Find(h => h.Id == id) is { } h ? Results.Ok(h) : Results.NotFound());
app.MapPut("HoaDon", (Store s, HoaDon h) => Store.Replace(s.HoaDons, x => x.Id == h.Id, h));
app.MapGet("HoaDonChiTiet", (Store s) => s.HoaDonChiTiets);

app.Run();
