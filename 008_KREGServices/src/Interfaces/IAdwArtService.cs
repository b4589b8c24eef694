/*
 * Lookup contract for AdwArtbestamning: lists filtered by bifångst, defaults, ursprung or a
 * KregFiske, a fetch by id, and length values.
 */
using KREG.Common.Enums;
using KREG.Models;
using System.Collections.Generic;

namespace KREG.Services.Interfaces
{
    public interface IAdwArtService
    {
        IEnumerable<AdwArtbestamning> GetAllArterExceptBifangstOrderByName();
        IEnumerable<AdwArtbestamning> GetDefaultArter();
        AdwArtbestamning Get(int id);
        IEnumerable<AdwArtbestamning> GetAllBifångst();
        /// <summary>
        /// Min and max return nullable ints, so callers must handle null. GetStartLength always
        /// returns an int and also needs an AdwLangdstandard.
        /// </summary>
        int? GetMinLength(AdwArtbestamning art);
        int? GetMaxLength(AdwArtbestamning art);
        int GetStartLength(AdwArtbestamning art, AdwLangdstandard lgstrd);
        IEnumerable<AdwArtbestamning> GetArtsOfUrsprung(ArtUrsprungsNamn artUrsprungs);
        IEnumerable<AdwArtbestamning> GetAllBifångstFromPlan(KregFiske fiske);
    }
}
