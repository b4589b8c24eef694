/*
 * Finds the AdwArtvikt record that belongs to a given AdwArtbestamning by scanning the
 * repository's full set and returning the first match, or null when none matches; the two lookups
 * differ in how they match.
 */
using KREG.Models;
using KREG.Repository.Interfaces;
using KREG.Services.Interfaces;
using System.Linq;

namespace KREG.Services
{
    public class AdwArtviktService : IAdwArtviktService
    {
        private readonly IRepository<AdwArtvikt> repo;

        public AdwArtviktService(IRepository<AdwArtvikt> adwArtviktRepo)
        {
            repo = adwArtviktRepo;
        }

        public AdwArtvikt Get(AdwArtbestamning adwArtbestamning)
        {
            // Matches on the numeric key: the record's ArtId against the argument's ArtbestId.
            return repo.GetAll().FirstOrDefault(a => a.ArtId == adwArtbestamning.ArtbestId);
        }

        public AdwArtvikt GetKorrektionForArt(AdwArtbestamning adwArt)
        {
            // Matches the navigation object with ==, which means the same instance unless
            // AdwArtbestamning overloads the operator.
            return repo.GetAll().FirstOrDefault(g => g.AdwArtbestamning == adwArt);
        }
    }
}
