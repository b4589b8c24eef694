/*
 * Reads the KregDbinfo table and treats the row with the highest Id as the current database
 * information.
 */
using KREG.Models;
using KREG.Repository.Interfaces;
using KREG.Services.Interfaces;
using System.Linq;

namespace KREG.Services
{
    public class KregDbInfoService : IKregDbInfoService
    {
        private readonly IRepository<KregDbinfo> repo;

        public KregDbInfoService(IRepository<KregDbinfo> kregDbinfoRepo)
        {
            repo = kregDbinfoRepo;
        }

        public string GetDbVersion()
        {
            // Returns null when the table is empty, through FirstOrDefault and the
            // null-conditional access.
            return repo.GetAll().OrderByDescending(d=>d.Id).FirstOrDefault()?.DbVersion;
        }


        public KregDbinfo GetCurrentDbInfo()
        {
            return repo.GetAll().OrderByDescending(d => d.Id).FirstOrDefault();
        }
    }
}
