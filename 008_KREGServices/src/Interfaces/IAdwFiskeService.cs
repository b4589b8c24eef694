/*
 * Lookup contract for AdwFiske: a distinct list and a fetch by id.
 */
using KREG.Models;
using System.Collections.Generic;

namespace KREG.Services.Interfaces
{
    public interface IAdwFiskeService
    {
        IEnumerable<AdwFiske> GetAllDistinct();
        AdwFiske Get(int id);       
    }
}
