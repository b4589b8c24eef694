/*
 * Lookup contract for AdwVegetationArt: a fetch by id, the full list, and a separate list from
 * GetAllForVegataionLista.
 */
using KREG.Models;
using System.Collections.Generic;

namespace KREG.Services.Interfaces
{
    public interface IAdwVegetationArtService
    {
        AdwVegetationArt Get(int Id);
        IEnumerable<AdwVegetationArt> GetAll();
        IEnumerable<AdwVegetationArt> GetAllForVegataionLista();
    }
}
