/*
 * Lookup row whose Id is matched by a dish's TheLoaiId and whose Ten is its name.
 */
namespace API.Models
{
    public class TheLoai
    {
        public Guid Id { get; set; }
        public string Ten { get; set; } = "";
    }
}
