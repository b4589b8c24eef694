/*
 * Declares lookup by id, listing of every entry and removal by id for KregOmgivningsVegetation.
 */
using System.Collections.Generic;
using KREG.Models;

namespace KREG.Services.Interfaces
{
    public interface IKregOmgivningsVegetationService
    {
        KregOmgivningsVegetation Get(int Id);
        IEnumerable<KregOmgivningsVegetation> GetAll();
        void Remove(int id);
    }
}
