/*
 * Supplier record made up of a Guid id and a name.
 */
namespace API.Models
{
    public class NhaCungCap
    {
        public Guid Id { get; set; }
        public string Ten { get; set; } = "";
    }
}
