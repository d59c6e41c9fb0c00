/*
 * Lookup row whose Ten is the name shown for a variant's LoaiViId.
 */
namespace API.Models
{
    public class LoaiVi
    {
        public Guid Id { get; set; }
        public string Ten { get; set; } = "";
    }
}
