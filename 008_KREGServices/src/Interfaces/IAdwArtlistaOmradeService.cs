/*
 * Contract that returns all AdwArtlistaOmrade records.
 */
using KREG.Models;
using System.Collections.Generic;

namespace KREG.Services.Interfaces
{
    public interface IAdwArtlistaOmradeService
    {
        IEnumerable<AdwArtlistaOmrade> GetAll();
    }
}
