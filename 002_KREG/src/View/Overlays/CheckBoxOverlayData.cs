/*
 * Holds one selectable row for CheckBoxOverlay: a display name, an arbitrary payload object handed
 * back to the caller, and a selected flag. Each setter raises PropertyChanged only when the value
 * actually changes.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace KREG.View.Overlays
{
    public class CheckBoxOverlayData:INotifyPropertyChanged
    {
        private string _name;
        private object _dataObject;
        private bool _isSelected;

        public event PropertyChangedEventHandler PropertyChanged;

        public string Name
        {
            get => _name;
            set
            {
                // The comparison is ordinal, so names that differ only by case count as a change.
                // Name is also the key that CheckBoxOverlay compares with a check box's content in
                // one-choice mode.
                if (string.Equals(_name, value, StringComparison.Ordinal))
                    return;
                _name = value;
                OnPropertyChanged();
            }
        }

        public object DataObject
        {
            get => _dataObject;
            set
            {
                if (Equals(_dataObject, value))
                    return;
                _dataObject = value;
                OnPropertyChanged();
            }
        }

        public bool IsSelected
        {
            get => _isSelected;
            set
            {
                // Skipping equal values avoids a notification when the overlay clears an item that
                // is already unselected.
                if (_isSelected == value)
                    return;
                _isSelected = value;
                OnPropertyChanged();
            }
        }

        public CheckBoxOverlayData()
        {
        }

        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
