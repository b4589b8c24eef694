/*
 * Lookup contract for AdwFiskeMall: the full list, a fetch by id, and the entries for a sequence
 * of Undersokningstyp values.
 */
using KREG.Common.Enums;
using KREG.Models;
using System.Collections.Generic;

namespace KREG.Services.Interfaces
{
    public interface IAdwFiskeMallService
    {      
        IEnumerable<AdwFiskeMall> GetAll();
        AdwFiskeMall Get(int id);
        IEnumerable<AdwFiskeMall> GetAllMallarForUndersokningstyper(IEnumerable<Undersokningstyp> undersokningstyper);
    }
}
