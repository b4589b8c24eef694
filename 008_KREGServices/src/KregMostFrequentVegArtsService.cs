/*
 * Keeps a usage count per vegetation species and returns the most used ones. AddVegArt raises the
 * count of an existing record or adds a record with count 1, GetMostFrequentVegArts resolves the
 * top records to AdwVegetationArt through IAdwVegetationArtService, and RemoveAllVegArts deletes
 * every record.
 */
using KREG.Models;
using KREG.Repository.Interfaces;
using KREG.Services.Interfaces;
using System.Collections.Generic;
using System.Linq;

namespace KREG.Services
{
    public class KregMostFrequentVegArtsService : IKregMostFrequentVegArtsService
    {
        private readonly IRepository<KregMostFrequentVegArts> repo;
        private readonly IAdwVegetationArtService AdwVegetationArtService;

        public KregMostFrequentVegArtsService(IRepository<KregMostFrequentVegArts> mostSelectedVegArtsRepo, IAdwVegetationArtService adwVegArtService)
        {
            repo = mostSelectedVegArtsRepo;
            AdwVegetationArtService = adwVegArtService;
        }

        public IEnumerable<AdwVegetationArt> GetMostFrequentVegArts(int quantity)
        {
            // Records with zero or negative counts are skipped, the rest sorted by count
            // descending and the first quantity taken; for example counts 4, 0 and 9 with quantity
            // 1 give only the species counted 9, fetched by VegId.
            return repo.GetAll().Where(w => w.Quantity > 0)
                .OrderByDescending(o => o.Quantity).Take(quantity)
                .Select(art => AdwVegetationArtService.Get(art.VegId)).ToList();
        }

        public void AddVegArt(AdwVegetationArt art)
        {
            // The lookup uses the species Id, compared against each record's VegId.
            KregMostFrequentVegArts existingVegArt = GetExistingArtById(art.Id);

            if (existingVegArt != null)
            {
                // Only the loaded record's Quantity changes here; no repository call follows.
                existingVegArt.Quantity++;
                return;
            }

            KregMostFrequentVegArts newArt = new KregMostFrequentVegArts
            {
                AdwVegetationArt = art,
                Quantity = 1
            };
            repo.Add(newArt);
        }

        public void RemoveAllVegArts()
        {
            // Loads the full set and passes it to RemoveRange, so every count starts again from
            // nothing.
            repo.RemoveRange(repo.GetAll());
        }

        private KregMostFrequentVegArts GetExistingArtById(int id)
        {
            return repo.GetAll().FirstOrDefault(w => w.VegId == id);
        }
    }
}
