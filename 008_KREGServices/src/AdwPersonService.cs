/*
 * Queries AdwPerson records through an injected repository. It returns available people holding a
 * role, the 12 of those with the highest PersSenastaktiv, and available people with a full name.
 * It also loads a default record stored under id -1, checks a person's roles, and derives the next
 * id from the current highest.
 */
using System.Collections.Generic;
using System.Linq;
using KREG.Common.Enums;
using KREG.Models;
using KREG.Repository.Interfaces;
using KREG.Services.Interfaces;

namespace KREG.Services
{
    public class AdwPersonService : IAdwPersonService 
    {
        private const int DefaultPersonId = -1;
        private readonly IRepository<AdwPerson> repo;
        
        public AdwPersonService(IRepository<AdwPerson> adwPersonRepo) => repo = adwPersonRepo;

        /// <summary>
        /// Keeps people with a role whose RollNamn matches and whose Tillganglig is "J". ToList
        /// runs the filter before the in-memory sort by PersEnamn.
        /// </summary>
        public IEnumerable<AdwPerson> GetAllUsersByRole(string roleName)
            => repo.GetAll().Where(user => user.AdwRolls.Any(roll => roll.RollNamn == roleName)
                                            && user.Tillganglig == "J").ToList().OrderBy(u => u.PersEnamn);
        
        public IEnumerable<AdwPerson> GetMostFrequentUsersByRole(string roleName)
        {
            var users = GetAllUsersByRole(roleName);
            // Reorders the role list by PersSenastaktiv, highest first, and keeps at most 12.
            return users.OrderByDescending(u => u.PersSenastaktiv).Take(12);
        }
        
        public int GetNextId()
        {
            var lastPerson = repo.GetAll().OrderByDescending(u => u.PersId).FirstOrDefault();
            // Returns the highest PersId plus one, or 1 for an empty table; ids 3 and 7 give 8.
            return lastPerson != null ? lastPerson.PersId + 1 : 1;
        }

        public IEnumerable<AdwPerson> GetAllWithName()
            => repo.GetAll().Where(p => p.FullstandigtNamn != null && p.Tillganglig == "J")
                             .OrderBy(p => p.PersEnamn);

        public AdwPerson Get(int id) => repo.Get(id);
        
        public AdwPerson GetDefaultUser() => repo.Get(DefaultPersonId);
        
        /// <summary>
        /// Reloads the person by PersId and compares each RollId with the enum's integer value, so
        /// only the stored roles count, not the passed object's AdwRolls.
        /// </summary>
        public bool HasUserRoll(SessionRole roleToSearchFor, AdwPerson userToCheck)
            => repo.Get(userToCheck.PersId).AdwRolls.Any(u => u.RollId == (int)roleToSearchFor);
    }
}
