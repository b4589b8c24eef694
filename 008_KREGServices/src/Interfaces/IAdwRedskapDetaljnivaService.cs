/*
 * Lookup contract for AdwRedskapsdetaljniva: the full list and a fetch by id.
 */
using KREG.Models;
using System.Collections.Generic;

namespace KREG.Services.Interfaces
{
    public interface IAdwRedskapDetaljnivaService
    {
        IEnumerable<AdwRedskapsdetaljniva> GetAll();
        AdwRedskapsdetaljniva Get(int id);
    }
}
