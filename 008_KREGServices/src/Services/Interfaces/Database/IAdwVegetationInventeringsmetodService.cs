/*
 * Declares lookup of AdwVegetationInventeringsmetod records by a single id or as a full list.
 */
using KREG.Models;
using System.Collections.Generic;

namespace KREG.Services.Services.Interfaces.Database
{
    public interface IAdwVegetationInventeringsmetodService
    {
        AdwVegetationInventeringsmetod Get(int Id);

        IEnumerable<AdwVegetationInventeringsmetod> GetAll();
    }
}
