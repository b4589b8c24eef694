/*
 * Lookup contract for AdwSkadetyp: the full list and a fetch by id.
 */
using KREG.Models;
using System.Collections.Generic;

namespace KREG.Services.Interfaces
{
    public interface IAdwSkadetypService
    {
        IEnumerable<AdwSkadetyp> GetAll();
        AdwSkadetyp Get(int id);
    }
}
