/*
 * Returns the AdwGonadstatus entries that belong to one integer type id.
 */
using KREG.Models;
using System.Collections.Generic;

namespace KREG.Services.Interfaces
{
    public interface IAdwGonadStatusService
    {
        IEnumerable<AdwGonadstatus> GetAllGonadstatusForTyp(int gondadStatusId);
    }
}
