/*
 * Lookup contract for AdwIndProvtyp: the sorted entries for a Metodiker value, a fetch by id, and
 * the entries for a DtoIndivid.
 */
using KREG.Common.Enums;
using KREG.Models;
using KREG.Models.DTO;
using System.Collections.Generic;

namespace KREG.Services.Interfaces
{
    public interface IAdwIndividProvTypService
    {
        IEnumerable<AdwIndProvtyp> GetAllIndividProvtyperForMetodikInSortedOrder(Metodiker metodik);
        AdwIndProvtyp Get(int id);
        IEnumerable<AdwIndProvtyp> GetAllIndvidProvtyperForIndivid(DtoIndivid dtoIndivid);
    }
}
