/*
 * Lookup contract for AdwMetodind: the active entries ordered by name, and a fetch by id.
 */
using KREG.Models;
using System.Collections.Generic;

namespace KREG.Services.Interfaces
{
    public interface IAdwMetodikerService
    {
        IEnumerable<AdwMetodind> GetAllAktivaMetodikerOrderByName();
        AdwMetodind Get(int id);       
    }
}
