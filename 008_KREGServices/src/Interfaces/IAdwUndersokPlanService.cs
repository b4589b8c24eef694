/*
 * Lookup contract for AdwUndersokplan: the full list and a fetch by id.
 */
using KREG.Models;
using System.Collections.Generic;

namespace KREG.Services.Interfaces
{
    public interface IAdwUndersokPlanService
    {
        IEnumerable<AdwUndersokplan> GetAll();
        AdwUndersokplan Get(int id);
    }
}
