/*
 * Lookup contract for AdwLangdstandard: the aktuella entries and a fetch by id.
 */
using KREG.Models;
using System.Collections.Generic;

namespace KREG.Services.Interfaces
{
    public interface IAdwLangdStandardService
    {
        IEnumerable<AdwLangdstandard> GetAllAktuella();
        AdwLangdstandard Get(int id);
    }
}
