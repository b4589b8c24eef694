/*
 * Lookup contract for AdwRedskapsgrundtyp: the full list and a fetch by id.
 */
using KREG.Models;
using System.Collections.Generic;

namespace KREG.Services.Interfaces
{
    public interface IAdwRedskapGrundTypService
    {
        IEnumerable<AdwRedskapsgrundtyp> GetAll();
        AdwRedskapsgrundtyp Get(int id);
    }
}
