/*
 * Lookup contract for AdwSyfte: the full list and a fetch by id.
 */
using KREG.Models;
using System.Collections.Generic;

namespace KREG.Services.Interfaces
{
    public interface IAdwSyfteService
    {
        IEnumerable<AdwSyfte> GetAll();
        AdwSyfte Get(int id);
    }
}
