/*
 * Lookup contract for AdwRedskap: the entries for one grundtyp id, a single entry by id, and the
 * full list.
 */
using KREG.Models;
using System.Collections.Generic;

namespace KREG.Services.Interfaces
{
    public interface IAdwRedskapService
    {
        IEnumerable<AdwRedskap> GetRedskapFromGrundtyp(int redskapGrundTypId);
        AdwRedskap Get(int id);

        IEnumerable<AdwRedskap> GetAll();
    }
}
