/*
 * Lookup contract for AdwRedskapsdetalj: the full list, the entries for one redskap id, and a
 * single entry by id.
 */
using KREG.Models;
using System.Collections.Generic;

namespace KREG.Services.Interfaces
{
    public interface IAdwRedskapDetaljService
    {
        IEnumerable<AdwRedskapsdetalj> GetAll();
        IEnumerable<AdwRedskapsdetalj> GetAllForRedskap(int redskapId);       
        AdwRedskapsdetalj Get(int id);
    }
}
