/*
 * Lookup contract for AdwVegetationKarteringsmetod: a fetch by id and the full list.
 */
using KREG.Models;
using System.Collections.Generic;

namespace KREG.Services.Interfaces
{
    public interface IAdwVegetationKarteringsmetodService
    {
        AdwVegetationKarteringsmetod Get(int Id);
        IEnumerable<AdwVegetationKarteringsmetod> GetAll();       
    }
}
