/*
 * Lookup contract for AdwFangstomrade: the entries for one area id, or a single entry by id.
 */
using KREG.Common.Enums;
using KREG.Models;
using System.Collections.Generic;

namespace KREG.Services.Interfaces
{
    public interface IAdwFangstomradeService
    {
        IEnumerable<AdwFangstomrade> GetAllFromArea(int areaId);
        AdwFangstomrade Get(int id);
    }
}
