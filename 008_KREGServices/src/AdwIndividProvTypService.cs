using KREG.Common.Enums;
using KREG.Models;
using KREG.Models.DTO;
using KREG.Repository.Interfaces;
using KREG.Services.Interfaces;
using System.Collections.Generic;
using System.Linq;

namespace KREG.Services
{
    /// <summary>
    /// Looks up sample types for a method, or for an individ together with its additive individer.
    /// </summary>
    public class AdwIndividProvTypService : IAdwIndividProvTypService
    {
        private readonly IRepository<AdwIndProvtyp> repo;
        private readonly IAdwMetodProvtypSorteringService AdwMetodProvtypSorteringService;

        public AdwIndividProvTypService(IRepository<AdwIndProvtyp> adwIndividProvTypRepo, IAdwMetodProvtypSorteringService adwMetodProvtypSorteringService)
        {
            repo = adwIndividProvTypRepo;
            this.AdwMetodProvtypSorteringService = adwMetodProvtypSorteringService;
        }

        /// <summary>
        /// Gets all individ provtyper for metodik in sorted order.
        /// </summary>
        /// <param name="metodik">The metodik.</param>
        /// <returns></returns>
        public IEnumerable<AdwIndProvtyp> GetAllIndividProvtyperForMetodikInSortedOrder(Metodiker metodik)
        {
            // The order comes from the sorting service for that method, not from this repository.
            return AdwMetodProvtypSorteringService.GetProvtypSortOrderForMetodik(metodik).Select(provtyp => provtyp.AdwIndProvtyp).ToList();
        }

        /// <summary>
        /// Gets all individ provtyper for the individ and its additiva individer.
        /// </summary>
        /// <param name="dtoIndivid">The dto individ.</param>
        /// <returns></returns>
        public IEnumerable<AdwIndProvtyp> GetAllIndvidProvtyperForIndivid(DtoIndivid dtoIndivid)
        {
            var provTyper = new List<AdwIndProvtyp>();

            // The individ's own method is added first, then the method of each additive individ. A
            // type shared by several methods appears once for each method.
            provTyper.AddRange(dtoIndivid.Individ.KregIndividProv.AdwMetodind.AdwIndProvtyper);
            foreach (var provTyp in dtoIndivid.AdditivaIndivier.Select(s => s.KregIndividProv))
            {
                provTyper.AddRange(provTyp.AdwMetodind.AdwIndProvtyper);
            }

            return provTyper;
        }

        /// <summary>
        /// Gets the specified id.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <returns></returns>
        public AdwIndProvtyp Get(int id)
        {
            return repo.Get(id);
        }
    }
}
