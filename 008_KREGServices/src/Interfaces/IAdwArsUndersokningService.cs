/*
 * Lookup contract for AdwArsUndersokning: the full list and a fetch by id.
 */
using KREG.Models;
using System.Collections.Generic;

namespace KREG.Services.Interfaces
{
    public interface IAdwArsUndersokningService
    {
        IEnumerable<AdwArsUndersokning> GetAll();
        AdwArsUndersokning Get(int id);
    }
}
