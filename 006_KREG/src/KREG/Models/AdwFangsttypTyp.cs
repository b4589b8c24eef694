/*
 * Supplies only property-change notification, with no properties of its own; the protected helper
 * raises PropertyChanged for a given name and does nothing when no handler is attached.
 */
using System;
using System.ComponentModel;

namespace KREG.Models
{
    public class AdwFangsttypTyp : INotifyPropertyChanged
    {
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        public AdwFangsttypTyp()
        {
        }

        protected void NotifyPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
