/*
 * Lookup contract for AdwKonserveringsmetod: a fetch by id and the full list.
 */
using KREG.Models;
using System.Collections.Generic;

namespace KREG.Services.Interfaces
{
    public interface IAdwKonserveringsmetodService
    {
        AdwKonserveringsmetod Get(int id);
        IEnumerable<AdwKonserveringsmetod> GetAll();       
    }
}
