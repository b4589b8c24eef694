/*
 * Contract that returns all AdwVegetationslistaOmrade records.
 */
using KREG.Models;
using System.Collections.Generic;

namespace KREG.Services.Interfaces
{
    public interface IAdwVegetationArtlistaOmradeService
    {
        IEnumerable<AdwVegetationslistaOmrade> GetAll();
    }
}
