/*
 * Reads AdwOmgivningsdatatyp records through an injected repository: one record by id, the full
 * set, the records of one EnvironmentalCategory, or an id-ordered list without the record whose id
 * is -1.
 */
using System.Collections.Generic;
using System.Linq;
using KREG.Common.Enums;
using KREG.Models;
using KREG.Repository.Interfaces;
using KREG.Services.Interfaces;

namespace KREG.Services
{
    public class AdwOmgivningsDefaultDataService : IAdwOmgivningsDefaultDataService
    {
        private readonly IRepository<AdwOmgivningsdatatyp> repo;

        public AdwOmgivningsDefaultDataService(IRepository<AdwOmgivningsdatatyp> adwOmgDataRepo) => repo = adwOmgDataRepo;

        /// <summary>
        /// Leaves out OmgdtypId -1 and sorts ascending by id, while GetAll returns every record
        /// including -1.
        /// </summary>
        public IEnumerable<AdwOmgivningsdatatyp> GetAllOmgivningsDataOrderById() 
            => repo.GetAll().Where(o => o.OmgdtypId != -1).OrderBy(o => o.OmgdtypId);

        public AdwOmgivningsdatatyp Get(int id) => repo.Get(id);

        public IEnumerable<AdwOmgivningsdatatyp> GetAll() => repo.GetAll();

        public IEnumerable<AdwOmgivningsdatatyp> GetAllByCategory(EnvironmentalCategory omgKategori) 
            => repo.GetAll().Where(omgTyp => omgTyp.OmgKategori == omgKategori).ToList();
    }
}
