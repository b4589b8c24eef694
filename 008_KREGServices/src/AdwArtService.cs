/*
 * Reads species (AdwArtbestamning) from one repository and splits them into ordinary species and
 * bycatch, where bycatch means an origin name equal to the display name of ArtUrsprungsNamn.Fisk
 * or Fisk2. The default list is built on the non-bycatch list, and the plan-based bycatch list
 * picks origins from a fishery's catch types. The length helpers turn stored sentinel values into
 * null or fallback numbers.
 */
using KREG.Common.Enums;
using KREG.Common.Extensions;
using KREG.Models;
using KREG.Repository.Interfaces;
using KREG.Services.Interfaces;
using System.Collections.Generic;
using System.Linq;

namespace KREG.Services
{
    public class AdwArtService : IAdwArtService
    {
        private readonly IRepository<AdwArtbestamning> repo;

        public AdwArtService(IRepository<AdwArtbestamning> adwArtRepo)
        {
            repo = adwArtRepo;
        }

        public IEnumerable<AdwArtbestamning> GetAllArterExceptBifangstOrderByName()
        {
            // Drops the row with id -1 and every bycatch row; Except also removes duplicates, so
            // each species appears once.
            return repo.GetAll().OrderBy(a => a.ArtbestNamn).Where(a => a.ArtbestId != -1).Except(GetAllBifångst());
        }

        public IEnumerable<AdwArtbestamning> GetDefaultArter()
        {
            // Only species with a positive ArtDefaultOrder are defaults; order 0 or none is left
            // out, and the result is sorted by that order rather than by name.
            return GetAllArterExceptBifangstOrderByName().Where(a => a.ArtDefaultOrder.HasValue && a.ArtDefaultOrder.Value > 0).OrderBy(o => o.ArtDefaultOrder);
        }

        public IEnumerable<AdwArtbestamning> GetAllBifångst()
        {
            return repo.GetAll().Where(a => a.ArtbestUrsprNamn == ArtUrsprungsNamn.Fisk.GetDisplayName() || a.ArtbestUrsprNamn == ArtUrsprungsNamn.Fisk2.GetDisplayName());
        }

        public IEnumerable<AdwArtbestamning> GetAllBifångstFromPlan(KregFiske fiske)
        {
            var ret = new List<AdwArtbestamning>();
            var bTyper = new List<string>();
            // Type 2 with group 3 adds the Fisk2 origin, and type 2 with group 2 adds Fisk; a
            // missing number counts as 0 and matches neither.
            if (fiske.AdwFangsttyper.Any(f => f.FangsttypTypNr.GetValueOrDefault() == 2 && f.FangsttypGruppNr.GetValueOrDefault() == 3))
            {
                bTyper.Add(ArtUrsprungsNamn.Fisk2.GetDisplayName());
            }
            if (fiske.AdwFangsttyper.Any(f => f.FangsttypTypNr.GetValueOrDefault() == 2 && f.FangsttypGruppNr.GetValueOrDefault() == 2))
            {
                bTyper.Add(ArtUrsprungsNamn.Fisk.GetDisplayName());
            }
            foreach (var bTYp in bTyper)
            {
                ret.AddRange(repo.GetAll().Where(a => a.ArtbestUrsprNamn == bTYp));
            }
            return ret;
        }

        public IEnumerable<AdwArtbestamning> GetArtsOfUrsprung(ArtUrsprungsNamn artUrsprungs)
        {
            return repo.GetAll().Where(a => a.ArtbestUrsprNamn == artUrsprungs.GetDisplayName());
        }

        public int? GetMinLength(AdwArtbestamning art)
        {
            // A stored minimum of 999 comes back as null, meaning no minimum.
            return art.ArtbestMinlangd == 999 ? null : (int?)art.ArtbestMinlangd;
        }

        public int? GetMaxLength(AdwArtbestamning art)
        {
            // A stored maximum of 0 comes back as null.
            return art.ArtbestMaxlangd == 0 ? null : (int?)art.ArtbestMaxlangd;
        }

        public AdwArtbestamning Get(int id)
        {
            return repo.Get(id);
        }

        public int GetStartLength(AdwArtbestamning art, AdwLangdstandard lgstrd)
        {
            // For the Mm standard the millimetre minimum is used, or 20 when unset; otherwise a
            // start length of 999 or null falls back to 1, while 45 stays 45.
            if (lgstrd.LgrstdId == (int)LangdstandardUnit.Mm)
            {
                return art.ArtbestMinlangdMm ?? 20;
            }

            if(art.ArtbestStartlangd == 999 || art.ArtbestStartlangd == null)
            {
                return 1;
            }
            return (int)art.ArtbestStartlangd;
        }
    }
}
