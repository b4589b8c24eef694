using KREG.Models;
using KREG.Repository.Interfaces;
using KREG.Services.Interfaces;
using System.Collections.Generic;
using System.Linq;

namespace KREG.Services
{
    /// <summary>
    /// Reads and removes disease records linked to a single individ.
    /// </summary>
    public class KregIndividprovSjukService : IKregIndividprovSjukService
    {

        private readonly IRepository<KregIndividSjuk> repo;

        /// <summary>
        /// Initializes a new instance of the <see cref="KregIndividprovSjukService"/> class.
        /// </summary>
        /// <param name="kregIndividprovSjukRepo">The kreg individprov sjuk repo.</param>
        public KregIndividprovSjukService(IRepository<KregIndividSjuk> kregIndividprovSjukRepo)
        {
            repo = kregIndividprovSjukRepo;
        }

        /// <summary>
        /// Removes the specified individ sjuk.
        /// </summary>
        /// <param name="individSjuk">The individ sjuk.</param>
        public void Remove(KregIndividSjuk individSjuk)
        {
            repo.Remove(individSjuk);
        }

        /// <summary>
        /// Gets all sjukdomar for individ.
        /// </summary>
        /// <param name="individId">The individ identifier.</param>
        /// <returns></returns>
        public IEnumerable<KregIndividSjuk> GetAllSjukdomarForIndivid(int individId)
        {
            // The filter is deferred and runs only when the caller enumerates the result. An
            // individ with no diseases gives an empty sequence.
            return repo.GetAll().Where(i => i.IndividId == individId);
        }        
    }
}
