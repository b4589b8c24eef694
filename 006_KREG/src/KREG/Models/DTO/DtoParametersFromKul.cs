/*
 * Holds two version strings, KregAppVersion and KregDbVersion, as plain text.
 */
namespace KREG.Models.DTO
{
    public class DtoParametersFromKul
    {
        public string KregAppVersion { get; set; }

        public string KregDbVersion { get; set; }
    }
}
