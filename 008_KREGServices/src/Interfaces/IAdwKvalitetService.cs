/*
 * Lookup contract for AdwKvalitetsFragor: a fetch by id and an ordered full list.
 */
using KREG.Models;
using System.Collections.Generic;

namespace KREG.Services.Interfaces
{
    public interface IAdwKvalitetService
    {
        AdwKvalitetsFragor Get(int id);
        IEnumerable<AdwKvalitetsFragor> GetAllKvalitetItemsOrdered();
    }
}
