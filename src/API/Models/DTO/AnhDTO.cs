/*
 * Image payload carrying a path and its owning dish-detail id.
 */
namespace API.Models.DTO
{
    public class AnhDTO
    {
        public string DuongDan { get; set; } = "";
        public string ChiTietMonAnId { get; set; } = "";
    }
}
