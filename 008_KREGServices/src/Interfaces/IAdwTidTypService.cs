/*
 * Lookup contract for AdwTidtyp: the full list and a fetch by id.
 */
using KREG.Models;
using System.Collections.Generic;

namespace KREG.Services.Interfaces
{
    public interface IAdwTidTypService
    {
        IEnumerable<AdwTidtyp> GetAll();
        AdwTidtyp Get(int id);
    }
}
