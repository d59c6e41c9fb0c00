// Stands in for the shop's back-end API: the data it keeps in memory, seeded from seed.json.
using System.Text.Json;
using API.Models;
using API.Models.DTO;

namespace ApiServer
{
    public record TaiKhoan(string Id, string UserName, string MatKhau, string Quyen);

    public class Store
    {
        public List<TaiKhoan> TaiKhoans { get; set; } = new();
        public List<KhachHangDTO> KhachHangs { get; set; } = new();
        public List<MonAnDTO> MonAns { get; set; } = new();
        public List<ChiTietMonAnDTO> ChiTietMonAns { get; set; } = new();
        public List<Anh> Anhs { get; set; } = new();
        public List<LoaiVi> LoaiVis { get; set; } = new();
        public List<KichCo> KichCos { get; set; } = new();
        public List<NhaCungCap> NhaCungCaps { get; set; } = new();
        public List<NguyenLieu> DongGois { get; set; } = new();
        public List<TheLoai> TheLoais { get; set; } = new();
        public List<ThuongHieu> ThuongHieus { get; set; } = new();
        public List<HoaDon> HoaDons { get; set; } = new();
        public List<HoaDonChiTiet> HoaDonChiTiets { get; set; } = new();

        public static Store Load(string path) => JsonSerializer.Deserialize<Store>(File.ReadAllText(path),
            new JsonSerializerOptions(JsonSerializerDefaults.Web) { ReadCommentHandling = JsonCommentHandling.Skip })!;

        // Ghép tên thể loại và thương hiệu vào món ăn
        public MonAnDTO Join(MonAnDTO m)
        {
            m.TheLoai = TheLoais.Find(t => t.Id == m.TheLoaiId)?.Ten;
            m.ThuongHieu = ThuongHieus.Find(t => t.Id == m.ThuongHieuId)?.Ten;
            return m;
        }

        // Ghép tên món ăn, loại vị, đóng gói và ảnh vào chi tiết món ăn
        public ChiTietMonAnDTO Join(ChiTietMonAnDTO c)
        {
            c.Ten = MonAns.Find(m => m.Id == c.MonAnId)?.Ten ?? "";
            c.LoaiVi = LoaiVis.Find(l => l.Id == c.LoaiViId)?.Ten ?? "";
            c.NguyenLieu = DongGois.Find(d => d.Id == c.NguyenLieuId)?.Ten ?? "";
            c.DanhSachAnh = Anhs.Where(a => a.ChiTietMonAnId == c.Id)
                .Select(a => new AnhDTO { DuongDan = a.DuongDan, ChiTietMonAnId = a.ChiTietMonAnId }).ToList();
            return c;
        }

        public static IResult Replace<T>(List<T> list, Predicate<T> match, T item)
        {
            var i = list.FindIndex(match);
            if (i < 0)
            {
                return Results.NotFound();
            }
            list[i] = item;
            return Results.Ok();
        }
    }
}
