/*
 * Lookup contract for AdwStorningstyp: the full list and a fetch by id.
 */
using KREG.Models;
using System.Collections.Generic;

namespace KREG.Services.Interfaces
{
    public interface IAdwStorningstypService
    {
        IEnumerable<AdwStorningstyp> GetAll();
        AdwStorningstyp Get(int id);
    }
}
