/*
 * Declares recording arts, reading back the most frequent ones up to a given quantity, and
 * clearing them.
 */
using System.Collections.Generic;
using KREG.Models;

namespace KREG.Services.Interfaces
{
    public interface IKregMostFrequentArtsService
    {
        IEnumerable<AdwArtbestamning> GetMostFrequentArts(int quantity);
        void AddArt(AdwArtbestamning art);
        void RemoveAllArts();
    }
}
