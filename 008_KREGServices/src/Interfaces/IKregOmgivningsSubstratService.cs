/*
 * Declares lookup by id, listing of every entry and removal by id for KregOmgivningsSubstrat.
 */
using System.Collections.Generic;
using KREG.Models;

namespace KREG.Services.Interfaces
{
    public interface IKregOmgivningsSubstratService
    {
        KregOmgivningsSubstrat Get(int id);
        IEnumerable<KregOmgivningsSubstrat> GetAll();
        void Remove(int id);
    }
}
