/*
 * Lookup row pairing a Guid Id with the display name Ten.
 */
namespace API.Models
{
    public class KichCo
    {
        public Guid Id { get; set; }
        public string Ten { get; set; } = "";
    }
}
