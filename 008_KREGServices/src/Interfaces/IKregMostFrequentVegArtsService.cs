/*
 * The same contract as for arts, applied to AdwVegetationArt: record, read the most frequent up to
 * a quantity, and clear.
 */
using System.Collections.Generic;
using KREG.Models;

namespace KREG.Services.Interfaces
{
    public interface IKregMostFrequentVegArtsService
    {
        IEnumerable<AdwVegetationArt> GetMostFrequentVegArts(int quantity);
        void AddVegArt(AdwVegetationArt art);
        void RemoveAllVegArts();
    }
}
