/*
 * Finds a role by exact RollNamn through an injected repository; SingleOrDefault gives null when
 * none match and throws when more than one does.
 */
using System.Linq;
using KREG.Models;
using KREG.Repository.Interfaces;
using KREG.Services.Interfaces;

namespace KREG.Services
{
    public class AdwRollService : IAdwRollService
    {
        private readonly IRepository<AdwRoll> repo;

        public AdwRollService(IRepository<AdwRoll> adwRollRepo) => repo = adwRollRepo;

        public AdwRoll GetRollByRoleName(string name) => repo.GetAll().SingleOrDefault(r => r.RollNamn == name);
    }
}
