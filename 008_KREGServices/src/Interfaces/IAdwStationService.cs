/*
 * Lookup contract for AdwStation: the stations of one fångstområde id, or a single station by id.
 */
using KREG.Models;
using System.Collections.Generic;

namespace KREG.Services.Interfaces
{
    public interface IAdwStationService
    {
        IEnumerable<AdwStation> GetAllFromFangstomrade(int fångstområdeId);
        AdwStation Get(int stationId);
    }
}
