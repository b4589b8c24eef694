/*
 * Lookup contract for AdwAldersstruktur: a sorted list, a fetch by id, and a default
 * AldersstrukturKombination, whose nullable return type means it may be null.
 */
using KREG.Common.Enums;
using KREG.Models;
using System.Collections.Generic;

namespace KREG.Services.Interfaces
{
    public interface IAdwAldersstrukturService
    {
        IEnumerable<AdwAldersstruktur> GetAllAldersstrukturerOrderBySortering();
        AdwAldersstruktur Get(int id);
        AldersstrukturKombination? GetDefaultAldersstrukturkombination(int adwAldersstrukturId);
    }
}
