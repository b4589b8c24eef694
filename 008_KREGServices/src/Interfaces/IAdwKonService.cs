/*
 * Lookup contract for AdwKon: a sorted list and a fetch by integer.
 */
using KREG.Models;
using System.Collections.Generic;

namespace KREG.Services.Interfaces
{
    public interface IAdwKonService
    {
        IEnumerable<AdwKon> GetAllBySortorder();
        AdwKon Get(int kon);
    }
}
