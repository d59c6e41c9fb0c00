/*
 * Lookup row whose Ten is the packaging name shown for NguyenLieuId.
 */
namespace API.Models
{
    public class NguyenLieu
    {
        public Guid Id { get; set; }
        public string Ten { get; set; } = "";
    }
}
