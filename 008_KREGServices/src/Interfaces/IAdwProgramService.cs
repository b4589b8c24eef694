/*
 * Lookup contract for AdwProgram: the full list and a fetch by id.
 */
using KREG.Models;
using System.Collections.Generic;

namespace KREG.Services.Interfaces
{
    public interface IAdwProgramService
    {
        IEnumerable<AdwProgram> GetAll();
        AdwProgram Get(int id);
    }
}
