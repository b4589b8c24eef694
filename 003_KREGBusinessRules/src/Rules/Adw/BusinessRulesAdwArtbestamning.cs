using KREG.BusinessRules.Common;
using KREG.Models;

namespace KREG.BusinessRules.Rules.Adw
{
    /// <summary>
    /// Rules for species identification data in the Adw model.
    /// </summary>
    public static class BusinessRulesAdwArtbestamning
    {
        /// <summary>
        /// Hämta antalet tecken som skall visas i gränssnittet.
        /// </summary>
        /// <param name="art">Artbestämning</param>
        /// <returns>maxlängden som skall visas i gränssnittet.</returns>
        [BusinessRules("B032")]
        public static int GetMaxLengthForArt(AdwArtbestamning art)
        {
            // With no stop length, or a stop length of 0, the width falls back to 110 characters.
            // A decimal stop length is cut toward zero, so 45.9 gives 45. A null art throws.
            return art.ArtbestStopplangd == null || art.ArtbestStopplangd == 0 ? 110 : (int)art.ArtbestStopplangd.Value;
        }
    }
}
