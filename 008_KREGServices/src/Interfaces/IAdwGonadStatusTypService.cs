/*
 * Lookup contract for AdwGonadstatusTyp: the full list and a fetch by id.
 */
using KREG.Models;
using System.Collections.Generic;

namespace KREG.Services.Interfaces
{
    public interface IAdwGonadStatusTypService
    {
        IEnumerable<AdwGonadstatusTyp> GetAll();
        AdwGonadstatusTyp Get(int id);
    }
}
