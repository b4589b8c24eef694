/*
 * Reads catch-type (AdwFangstyp) records from the injected repository and filters them by group
 * and type enums. The filters each run a Where over repo.GetAll and return it unmaterialized, so
 * the query runs again on every enumeration. A record whose group or type number is null is
 * skipped before its number is cast to an enum. GetPlaneradeSkadetyper reads the given fishing's
 * own collection and does not touch the repository.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using KREG.Common.Enums;
using KREG.Models;
using KREG.Repository.Interfaces;
using KREG.Services.Interfaces;

namespace KREG.Services
{
    public class AdwFangstypService : IAdwFangstypService
    {
        private readonly IRepository<AdwFangstyp> repo;

        public AdwFangstypService(IRepository<AdwFangstyp> adwFangstypRepo)
        {
            repo = adwFangstypRepo;
        }

        public AdwFangstyp Get(int id)
        {
            return repo.Get(id);
        }
        public IEnumerable<AdwFangstyp> GetAll()
        {
            // ToList takes a snapshot here, while the filter methods below return deferred
            // queries.
            return repo.GetAll().ToList();
        }

        public IEnumerable<AdwFangstyp> GetAllByTypesAndGroups(IEnumerable<FangsttypGrupp> groups, IEnumerable<FangsttypTyper> types)
        {
            // A record must match both lists. An empty list for either argument gives no results.
            // The null checks come first because casting a null int? to an enum throws.
            return repo.GetAll().Where(ft => ft.FangsttypGruppNr != null && groups.Contains((FangsttypGrupp)ft.FangsttypGruppNr) &&
                                             ft.FangsttypTypNr != null && types.Contains((FangsttypTyper)ft.FangsttypTypNr));
        }

        public IEnumerable<AdwFangstyp> GetAllByGroups(IEnumerable<FangsttypGrupp> groups)
        {
            return repo.GetAll().Where(ft => ft.FangsttypGruppNr != null && groups.Contains((FangsttypGrupp)ft.FangsttypGruppNr));
        }

        public IEnumerable<AdwFangstyp> GetAllByTypes(IEnumerable<FangsttypTyper> types)
        {
            return repo.GetAll().Where(ft => ft.FangsttypTypNr != null && types.Contains((FangsttypTyper)ft.FangsttypTypNr));
        }

        public IEnumerable<AdwFangstyp> GetPlaneradeSkadetyper(KregFiske fiske)
        {
            // Only Skada types from the fishing's own AdwFangsttyper are returned. fiske must not
            // be null.
            return fiske.AdwFangsttyper.Where(f => f.FangsttypTypNr == (int)FangsttypTyper.Skada);
        }


    }
}
