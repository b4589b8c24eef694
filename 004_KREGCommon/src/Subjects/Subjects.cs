/*
 * Publishes scale readings to registered observers: assigning ScaleData stores the reading and
 * calls WeightChanged on every observer, even when the same reading is assigned again.
 */
using System.Collections.Generic;
using System.Linq;
using KREG.Common.Settings;
using Scales.Dto;

namespace KREG.Common.Subjects
{
    public class Subjects : ISubjects
    {
        /// <summary>
        /// A HashSet ignores duplicate registrations, so each observer is notified once per change,
        /// in an order that need not follow registration.
        /// </summary>
        private readonly HashSet<IObserver> Observers = new HashSet<IObserver>();

        private ScaleData scaleData = new ScaleData();
        public ScaleData ScaleData
        {
            get { return this.scaleData; }
            set
            {
                this.scaleData = value;
                NotifyNewWeight();
            }
        }

        public void NotifyNewWeight()
        {
            // ToList takes a snapshot, so an observer may Register or Unregister during
            // WeightChanged without breaking the loop.
            Observers.ToList().ForEach(o => o.WeightChanged(ScaleData));
        }

        public void Register(IObserver observer)
        {
            Observers.Add(observer);
        }

        public void Unregister(IObserver observer)
        {
            Observers.Remove(observer);
        }
    }
}
