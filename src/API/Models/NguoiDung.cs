/*
 * User record that models only the display name Ten.
 */
namespace API.Models
{
    public class NguoiDung
    {
        public string Ten { get; set; } = "";
    }
}
