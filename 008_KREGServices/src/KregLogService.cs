/*
 * Builds and stores log entries recording a person acting in a role on a KregFiske, with a check
 * that the same event is logged at most once per calendar day. Create fills an entry,
 * SameLogExistsToday compares it with stored entries, and Add saves it.
 */
using KREG.Common.Extensions;
using KREG.Models;
using KREG.Repository.Interfaces;
using KREG.Services.Interfaces;
using System;
using System.Linq;

namespace KREG.Services
{
    public class KregLogService : IKregLogService
    {
        private IRepository<KregLog> Repo;

        public KregLogService(IRepository<KregLog> repo)
        {
            Repo = repo;
        }

        public KregLog Create(KregFiske fiske, AdwPerson person, string roll, Common.Enums.LogEvent LogEvent)
        {
            // Reads fiske.Id and person.PersId, so neither argument may be null; the timestamp is
            // local time and LogEvent is stored as its display name.
            return new KregLog
            {
                AdwPerson = person,
                PersonId = person.PersId,
                Roll = roll,
                LogEvent = LogEvent.GetDisplayName(),
                DateTime = DateTime.Now,
                Fiske = fiske,
                FiskeId = fiske.Id
            };
        }

        public void Add(KregLog log)
        {
            Repo.Add(log);
        }

        /// <summary>
        /// Matches entries from the same calendar day, not a rolling 24 hours. An entry made at 23:50 yesterday does not count at 00:10 today.
        /// </summary>
        public bool SameLogExistsToday(KregLog newLog)
        {
            // Reads newLog.Fiske and newLog.AdwPerson, so the entry needs both objects set, not
            // only FiskeId and PersonId.
            return Repo.GetAll().Any(l => l.Fiske.Id == newLog.Fiske.Id
                                          && l.PersonId == newLog.AdwPerson.PersId
                                          && l.Roll == newLog.Roll
                                          && l.LogEvent == newLog.LogEvent
                                          && DateTime.Compare(l.DateTime.Date, DateTime.Now.Date) == 0);
        }
    }
}
