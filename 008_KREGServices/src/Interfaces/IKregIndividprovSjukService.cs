/*
 * Declares listing an individ's KregIndividSjuk entries by individ id and removing one entry.
 */
using System.Collections.Generic;
using KREG.Models;

namespace KREG.Services.Interfaces
{
    public interface IKregIndividprovSjukService
    {
        void Remove(KregIndividSjuk individSjuk);
        IEnumerable<KregIndividSjuk> GetAllSjukdomarForIndivid(int individId);
    }
}
