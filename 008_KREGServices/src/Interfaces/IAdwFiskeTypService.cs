/*
 * Lookup contract for AdwFisketyp: the full list and a fetch by id.
 */
using KREG.Models;
using System.Collections.Generic;

namespace KREG.Services.Interfaces
{
    public interface IAdwFiskeTypService
    {
        IEnumerable<AdwFisketyp> GetAll();
        AdwFisketyp Get(int id);         
    }
}
