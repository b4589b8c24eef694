/*
 * Looks up AdwStation records through an injected repository, either one by id or the current
 * stations belonging to one AdwFangstomrade.
 */
using System.Collections.Generic;
using System.Linq;
using KREG.Models;
using KREG.Repository.Interfaces;
using KREG.Services.Interfaces;

namespace KREG.Services
{
    public class AdwStationService : IAdwStationService
    {
        private const string ValidStation = "J";
        private readonly IRepository<AdwStation> repo;

        public AdwStationService(IRepository<AdwStation> adwStationRepo) => repo = adwStationRepo;

        public AdwStation Get(int stationId) => repo.Get(stationId);

        /// <summary>
        /// A station qualifies only with StnAktuell equal to "J", a linked AdwFangstomrade whose
        /// FangomrId matches, and a non-null StnNr.
        /// </summary>
        public IEnumerable<AdwStation> GetAllFromFangstomrade(int fångstområdeId)
            => repo.GetAll().Where(s => s.StnAktuell == ValidStation && s.AdwFangstomrade.FangomrId == fångstområdeId
                                         && s.StnNr != null);
    }
}
