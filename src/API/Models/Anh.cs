/*
 * Image record that ties a stored path to one dish-detail id.
 */
namespace API.Models
{
    public class Anh
    {
        public Guid Id { get; set; }
        public string DuongDan { get; set; } = "";
        public string ChiTietMonAnId { get; set; } = "";
    }
}
