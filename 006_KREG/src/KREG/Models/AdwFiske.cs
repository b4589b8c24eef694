/*
 * Models an AdwFiske record with an id, an optional area id, a name, an integer FiskeAr and a
 * reference to its AdwArea, and each setter raises PropertyChanged only when its value changes.
 * There is no constructor and no JsonIgnore attribute, so the AdwArea reference starts null and is
 * not excluded from JSON serialization.
 */
namespace KREG.Models
{
    using global::System;
    using global::System.Collections.Generic;
    using global::System.ComponentModel;
    using global::System.ComponentModel.DataAnnotations.Schema;
    using global::System.Runtime.CompilerServices;

    public class AdwFiske : INotifyPropertyChanged
    {
        private int fiskeId;
        private int? areaId;
        private string fiskeNamn;
        private int fiskeAr;
        private AdwArea adwArea;

        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        public int FiskeId
        {
            get => fiskeId;
            set
            {
                if (fiskeId == value) return;

                fiskeId = value;
                OnPropertyChanged();
            }
        }

        public int? AreaId
        {
            get => areaId;
            set
            {
                // A change between null and a number raises the event, while null to null or an
                // unchanged number does not.
                if (Nullable.Equals(areaId, value)) return;

                areaId = value;
                OnPropertyChanged();
            }
        }

        public string FiskeNamn
        {
            get => fiskeNamn;
            set
            {
                if (string.Equals(fiskeNamn, value, StringComparison.Ordinal)) return;

                fiskeNamn = value;
                OnPropertyChanged();
            }
        }

        public int FiskeAr
        {
            get => fiskeAr;
            set
            {
                // FiskeAr is a plain int, so it defaults to 0 and cannot hold a missing value,
                // unlike AreaId.
                if (fiskeAr == value) return;

                fiskeAr = value;
                OnPropertyChanged();
            }
        }

        public virtual AdwArea AdwArea
        {
            get => adwArea;
            set
            {
                // This is a reference comparison, since AdwArea does not override Equals, and
                // changing this reference leaves the AreaId field as it was.
                if (Equals(adwArea, value)) return;

                adwArea = value;
                OnPropertyChanged();
            }
        }

        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
