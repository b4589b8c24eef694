/*
 * Keeps a usage count per species and returns the most used ones. AddArt raises the count of an
 * existing record or adds a record with count 1, GetMostFrequentArts resolves the top records to
 * AdwArtbestamning through IAdwArtService, and RemoveAllArts deletes every record.
 */
using KREG.Models;
using KREG.Repository.Interfaces;
using KREG.Services.Interfaces;
using System.Collections.Generic;
using System.Linq;

namespace KREG.Services
{
    public class KregMostFrequentArtsService : IKregMostFrequentArtsService
    {
        private readonly IRepository<KregMostFrequentArts> repo;
        private readonly IAdwArtService AdwArtService;

        public KregMostFrequentArtsService(IRepository<KregMostFrequentArts> mostSelectedArtsRepo, IAdwArtService adwArtService)
        {
            repo = mostSelectedArtsRepo;
            AdwArtService = adwArtService;
        }

        public IEnumerable<AdwArtbestamning> GetMostFrequentArts(int quantity)
        {
            // Records with zero or negative counts are skipped, the rest sorted by count
            // descending and the first quantity taken; for example counts 5, 0 and 3 with quantity
            // 2 give the species counted 5 and 3, each fetched with its own AdwArtService.Get
            // call.
            return repo.GetAll().Where(w => w.Quantity > 0)
                .OrderByDescending(o => o.Quantity).Take(quantity)
                .Select(art => AdwArtService.Get(art.ArtId)).ToList();
        }

        public void AddArt(AdwArtbestamning art)
        {
            KregMostFrequentArts existingArt = GetExistingArtById(art.ArtbestId);

            if (existingArt != null)
            {
                // Only the loaded record's Quantity changes here; no repository call follows.
                existingArt.Quantity++;
                return;
            }

            KregMostFrequentArts newArt = new KregMostFrequentArts
            {
                AdwArtbestamning = art,
                Quantity = 1
            };
            repo.Add(newArt);
        }

        public void RemoveAllArts()
        {
            repo.RemoveRange(repo.GetAll());
        }

        /// <summary>
        /// Matches on ArtId and returns null when the species has no record yet.
        /// </summary>
        private KregMostFrequentArts GetExistingArtById(int id)
        {
            return repo.GetAll().FirstOrDefault(w => w.ArtId == id);
        }
    }
}
