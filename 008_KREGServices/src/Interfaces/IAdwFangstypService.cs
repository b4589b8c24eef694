/*
 * Lookup contract for AdwFangstyp: a fetch by id, the full list, lists filtered by FangsttypGrupp
 * or FangsttypTyper sequences, and the planned entries for a KregFiske.
 */
using KREG.Common.Enums;
using KREG.Models;
using System.Collections.Generic;

namespace KREG.Services.Interfaces
{
    public interface IAdwFangstypService
    {
        AdwFangstyp Get(int Id);
        IEnumerable<AdwFangstyp> GetAll();
        /// <summary>
        /// Takes both filter sequences at once, while the two methods below each take one.
        /// </summary>
        IEnumerable<AdwFangstyp> GetAllByTypesAndGroups(IEnumerable<FangsttypGrupp> groups, IEnumerable<FangsttypTyper> types);
        IEnumerable<AdwFangstyp> GetAllByGroups(IEnumerable<FangsttypGrupp> groups);
        IEnumerable<AdwFangstyp> GetAllByTypes(IEnumerable<FangsttypTyper> types);
        IEnumerable<AdwFangstyp> GetPlaneradeSkadetyper(KregFiske fiske);
    }
}
