/*
 * Declares creation, deletion and queries for KregIndividProv. Queries cover the planned arts,
 * metodiker and individprov of a fiske, every individprov of a fiske, and DTO-driven lookups by
 * provtyp or undersokning. It also returns the related individprov from sammansatta undersokningar
 * and the individer for an individprov.
 */
using System.Collections.Generic;
using KREG.Common.Enums;
using KREG.Models;
using KREG.Models.DTO;

namespace KREG.Services.Interfaces
{
    public interface IKregIndividProvService
    {
        KregIndividProv Get(int individprovId);
        KregIndividProv CreateIndividProv(KregFiske fiske, AdwArtbestamning art, AdwMetodind metodik,
            AdwAldersstruktur aldersstruktur, AdwGonadstatusTyp gonadstatustyp, AdwFangstyp fangstyp);
        IEnumerable<AdwArtbestamning> GetAllPlannedArtsForFiske(int fiskeId);

        /// <summary>
        ///     Get all valda metodiker for a specifick fiske and art
        /// </summary>
        /// <param name="fiskeId"></param>
        /// <param name="artId"></param>
        /// <returns></returns>
        IEnumerable<Metodiker> GetPlannedMetodikerForArt(int fiskeId, int artId);

        IEnumerable<KregIndividProv> GetAllPlannedIndividprovForFiske(int fiskeId);

        void DeleteIndividProv(KregIndividProv individProv);
        IEnumerable<KregIndividProv> GetAllIndividProverForFiske(int fiskeId);
        void RemoveAllFromFiske(int fiskeId);

        /// <summary>
        /// The additiva flag selects which set of individprov from sammansatta undersokningar is
        /// returned for the given individprov.
        /// </summary>
        IEnumerable<KregIndividProv> GetSammansattaUndersokningarsIndividProvForIndividProv(
            KregIndividProv kregIndividProv, bool additiva);

        IEnumerable<KregIndividProv> GetAllIndividProvForProvtyp(DtoProvtypForIndividProver dtoProvtypForIndividProver);
        IEnumerable<KregIndividProv> GetAllIndividProvForUndersokning(DtoIndividProv dtoIndividProv);
        /// <summary>
        /// Returns a nullable int, so a caller must handle the case where no sub type id is given.
        /// </summary>
        int? GetParameterSubTypId(AdwIndProvtyp adwIndProvtyp, KregIndividProv kregIndividProv);
        IEnumerable<KregIndivid> GetAllIndivderForUndersokningAndIndividProv(KregIndividProv kregIndividprov, bool isMetodikKonsfordelad);
    }
}
