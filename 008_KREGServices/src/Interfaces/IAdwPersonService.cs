/*
 * Contract for AdwPerson lookups by role name, by id, named or as a default, plus an integer from
 * GetNextId and a bool check of a person against a SessionRole.
 */
using KREG.Common.Enums;
using KREG.Models;
using System.Collections.Generic;

namespace KREG.Services.Interfaces
{
    public interface IAdwPersonService
    {
        IEnumerable<AdwPerson> GetAllUsersByRole(string roleName);
        IEnumerable<AdwPerson> GetMostFrequentUsersByRole(string roleName);
        int GetNextId();
        IEnumerable<AdwPerson> GetAllWithName();
        AdwPerson Get(int id);
        AdwPerson GetDefaultUser();
        bool HasUserRoll(SessionRole roleToSearchFor, AdwPerson userToCheck);
    }
}
