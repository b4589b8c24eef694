/*
 * Serves AdwVegetationArt records from the repository, either as stored or reshaped for lists. One
 * method sorts by Namn and drops the Id -1 record; another returns every species twice, once as
 * stored and once with Namn and NamnLatin swapped, so a list can be searched by either name.
 */
using KREG.Models;
using KREG.Repository.Interfaces;
using KREG.Services.Interfaces;
using System.Collections.Generic;
using System.Linq;

namespace KREG.Services
{
    public class AdwVegetationArtService : IAdwVegetationArtService
    {
        private readonly IRepository<AdwVegetationArt> repo;

        public AdwVegetationArtService(IRepository<AdwVegetationArt> adwVegetationArtRepo)
        {
            repo = adwVegetationArtRepo;
        }
        public AdwVegetationArt Get(int Id)
        {
            return repo.Get(Id);
        }

        public IEnumerable<AdwVegetationArt> GetAllVegArterOrderByName()
        {
            // The result is sorted by Namn with the Id -1 record left out; the query is deferred,
            // so it runs again each time the result is enumerated.
            return repo.GetAll().OrderBy(a => a.Namn).Where(a => a.Id != -1);
        }

        public IEnumerable<AdwVegetationArt> GetAll()
        {
            return repo.GetAll();
        }

        public IEnumerable<AdwVegetationArt> GetAllForVegataionLista()
        {
            var vegArts = repo.GetAll().ToList();

            var vegArtsAndSwappedVernaculars = new List<AdwVegetationArt>();
            foreach (var vegArt in vegArts)
            {
                // A record whose Namn is "-" gets no swapped copy, though it still appears once
                // among the originals.
                if (vegArt.Namn != "-")
                {
                    var vernacularName = vegArt.Namn;
                    var LatinName = vegArt.NamnLatin;
                    // The copy is a new, unsaved object carrying only Id, Namn and NamnLatin; for
                    // example Namn X, NamnLatin Y, Id 5 becomes Namn Y, NamnLatin X, Id 5, so Ids
                    // repeat in the result.
                    vegArtsAndSwappedVernaculars.Add(new AdwVegetationArt() { Namn = LatinName, NamnLatin = vernacularName, Id = vegArt.Id });
                }
            }

            var vegArtsAndSwappedVernaculars2 = new List<AdwVegetationArt>();
            // Originals come first, followed by all swapped copies.
            vegArtsAndSwappedVernaculars2.AddRange(vegArts);
            vegArtsAndSwappedVernaculars2.AddRange(vegArtsAndSwappedVernaculars);
            return vegArtsAndSwappedVernaculars2;
        }
    }
}
