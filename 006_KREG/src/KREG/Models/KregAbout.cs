/*
 * Entity pairing an integer Id with a block of about text.
 */
namespace KREG.Models
{
    public class KregAbout
    {
        public int Id { get; set; }
        public string AboutText { get; set; }
    }
}
