/*
 * Contract that returns all AdwVegetationTackningTyp records.
 */
using KREG.Models;
using System.Collections.Generic;

namespace KREG.Services.Interfaces
{
    public interface IAdwVegetationTackningTypService
    {
        IEnumerable<AdwVegetationTackningTyp> GetAll();
    }
}
