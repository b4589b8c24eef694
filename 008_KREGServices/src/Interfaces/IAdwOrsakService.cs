/*
 * Lookup contract for AdwOrsak: the full list and a fetch by id.
 */
using KREG.Models;
using System.Collections.Generic;

namespace KREG.Services.Interfaces
{
    public interface IAdwOrsakService
    {
        IEnumerable<AdwOrsak> GetAll();
        AdwOrsak Get(int id);
    }
}
