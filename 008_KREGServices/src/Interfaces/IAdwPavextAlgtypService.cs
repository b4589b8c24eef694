/*
 * Lookup contract for AdwPavextAlgtyp: a fetch by id and the full list.
 */
using KREG.Models;
using System.Collections.Generic;

namespace KREG.Services.Interfaces
{
    public interface IAdwPavextAlgtypService
    {
        AdwPavextAlgtyp Get(int Id);
        IEnumerable<AdwPavextAlgtyp> GetAll();
    }
}
