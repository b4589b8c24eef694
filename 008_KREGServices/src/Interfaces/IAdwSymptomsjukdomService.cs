/*
 * Lookup contract for AdwSymptomsjukdom: a fetch by id and the full list.
 */
using KREG.Models;
using System.Collections.Generic;

namespace KREG.Services.Interfaces
{
    public interface IAdwSymptomsjukdomService
    {
        AdwSymptomsjukdom Get(int id);
        IEnumerable<AdwSymptomsjukdom> GetAll();
    }

}
