/*
 * Lookup contract for AdwArea: an ordered list and a fetch by id.
 */
using KREG.Models;
using System.Collections.Generic;

namespace KREG.Services.Interfaces
{
    public interface IAdwAreaService
    {
        IEnumerable<AdwArea> GetAllOrderByName();
        AdwArea Get(int id);
    }
}
