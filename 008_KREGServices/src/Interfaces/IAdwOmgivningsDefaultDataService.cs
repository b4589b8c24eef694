/*
 * Lookup contract for AdwOmgivningsdatatyp: the full list, ordered by id or filtered by an
 * EnvironmentalCategory, or a single entry by id.
 */
using KREG.Common.Enums;
using KREG.Models;
using System.Collections.Generic;

namespace KREG.Services.Interfaces
{
    public interface IAdwOmgivningsDefaultDataService
    {
        IEnumerable<AdwOmgivningsdatatyp> GetAllOmgivningsDataOrderById();
        AdwOmgivningsdatatyp Get(int id);
        IEnumerable<AdwOmgivningsdatatyp> GetAll();
        IEnumerable<AdwOmgivningsdatatyp> GetAllByCategory(EnvironmentalCategory omgKategori);
    }
}
