/*
 * Reads AdwFiskeMall records through one injected repository: all of them sorted, one by id, or
 * those whose type number matches any of a given set of Undersokningstyp values.
 */
using System.Collections.Generic;
using System.Linq;
using KREG.Common.Enums;
using KREG.Models;
using KREG.Repository.Interfaces;
using KREG.Services.Interfaces;

namespace KREG.Services
{
    public class AdwFiskeMallService : IAdwFiskeMallService
    {
		private readonly IRepository<AdwFiskeMall> repo;

        public AdwFiskeMallService(IRepository<AdwFiskeMall> adwFiskeMallRepo)
        {
			repo = adwFiskeMallRepo;
        }

        public IEnumerable<AdwFiskeMall> GetAll()
        {
            // Sorts by Namn, and records with equal Namn by their area's AreaNamn.
            return repo.GetAll().OrderBy(f => f.Namn).ThenBy(a => a.AdwArea.AreaNamn);
        }

        public AdwFiskeMall Get(int id)
        {
            return repo.Get(id);
        }

        public IEnumerable<AdwFiskeMall> GetAllMallarForUndersokningstyper(IEnumerable<Undersokningstyp> undersokningstyper)
        {
            // MallTypNr is cast to the enum before matching, and an empty set returns nothing.
            return repo.GetAll().Where(w => undersokningstyper.Contains((Undersokningstyp)w.MallTypNr));
        }
    }
}
