using KREG.Common.Enums;
using KREG.Models;
using KREG.Repository.Interfaces;
using KREG.Services.Interfaces;
using System.Collections.Generic;
using System.Linq;

namespace KREG.Services
{
    /// <summary>
    /// Age-structure reference list together with its default combination.
    /// </summary>
    public class AdwAldersstrukturService : IAdwAldersstrukturService
    {
        private readonly IRepository<AdwAldersstruktur> repo;

        /// <summary>
        /// Initializes a new instance of the <see cref="AdwAldersstrukturService"/> class.
        /// </summary>
        /// <param name="adwAldersstrukturRepo">The adw aldersstruktur repo.</param>
        public AdwAldersstrukturService(IRepository<AdwAldersstruktur> adwAldersstrukturRepo)
        {
            repo = adwAldersstrukturRepo;
        }

        /// <summary>
        /// Gets the specified id.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <returns></returns>
        public AdwAldersstruktur Get(int id)
        {
            return repo.Get(id);
        }

        /// <summary>
        /// Gets all aldersstrukturer order by sortering.
        /// </summary>
        /// <returns></returns>
        public IEnumerable<AdwAldersstruktur> GetAllAldersstrukturerOrderBySortering()
        {
            return repo.GetAll().OrderBy(a => a.AldersstrukturSortering);
        }

        /// <summary>
        /// Gets the default aldersstrukturkombination for given adw aldersstruktur.
        /// </summary>
        /// <param name="adwAldersstrukturId">The adw aldersstruktur identifier.</param>
        /// <returns></returns>
        public AldersstrukturKombination? GetDefaultAldersstrukturkombination(int adwAldersstrukturId)
        {

            var adwAldersstruktur = repo.Get(adwAldersstrukturId); 
            
            // Null when the id is unknown or the structure has no combinations.
            if ((adwAldersstruktur != null) && (adwAldersstruktur.AdwAldersstrukturKombinationer.Count > 0))
            {
                // If combinations exist but none is a default for this structure, FirstOrDefault
                // yields null and null is returned.
                return (AldersstrukturKombination?)adwAldersstruktur.AdwAldersstrukturKombinationer
                    .FirstOrDefault(w => (w.AldersstrukturId == adwAldersstruktur.AldersstrukturId) && w.DefaultValue)?.AldersstrukturKombinationId;
            }
            return null;
        }
    }
}
