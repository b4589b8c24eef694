/*
 * Declares building a KregLog for a fiske, person, role and event, adding it, and checking for a
 * matching entry today.
 */
using KREG.Common.Enums;
using KREG.Models;

namespace KREG.Services.Interfaces
{
    public interface IKregLogService
    {
        KregLog Create(KregFiske fiske, AdwPerson person, string roll, LogEvent LogEvent);

        void Add(KregLog log);
        bool SameLogExistsToday(KregLog newLog);
    }
}
