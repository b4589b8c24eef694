/*
 * Holds an AdwArea record made of an integer id, a name, a code and four collections of related
 * objects, and reports changes to listeners through INotifyPropertyChanged. Every setter compares
 * the new value with the stored one and returns early on a match, so PropertyChanged fires only
 * when a value really changes.
 */
namespace KREG.Models
{
    using global::System;
    using global::System.Collections.Generic;
    using global::System.ComponentModel;
    using global::System.ComponentModel.DataAnnotations.Schema;
    using global::System.Runtime.CompilerServices;
    using Newtonsoft.Json;

    public class AdwArea : INotifyPropertyChanged
    {
        private int areaId;
        private string areaNamn;
        private string areaKod;
        private ICollection<AdwFangstomrade> adwFangstomraden;
        private ICollection<AdwFiske> adwFisken;
        private ICollection<KregFiske> kregFisken;
        private ICollection<AdwFiskeMall> adwFiskeMallar;

        /// <summary>
        /// The attribute targets the event's backing delegate, so serializers that honor
        /// NonSerialized leave subscribed handlers out of the serialized state.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        public int AreaId
        {
            get => areaId;
            set
            {
                if (areaId == value) return;

                areaId = value;
                OnPropertyChanged();
            }
        }

        public string AreaNamn
        {
            get => areaNamn;
            set
            {
                // Ordinal comparison is case-sensitive and treats two nulls as equal, so "Nord" to
                // "nord" raises the event but null to null does not.
                if (string.Equals(areaNamn, value, StringComparison.Ordinal)) return;

                areaNamn = value;
                OnPropertyChanged();
            }
        }

        public string AreaKod
        {
            get => areaKod;
            set
            {
                if (string.Equals(areaKod, value, StringComparison.Ordinal)) return;

                areaKod = value;
                OnPropertyChanged();
            }
        }

        public virtual ICollection<AdwFangstomrade> AdwFangstomraden
        {
            get => adwFangstomraden;
            set
            {
                // With the List instances the constructor creates, this is a reference check, so
                // adding or removing items in the current list raises nothing; only assigning
                // another collection object raises the event.
                if (Equals(adwFangstomraden, value)) return;

                adwFangstomraden = value;
                OnPropertyChanged();
            }
        }


        public virtual ICollection<AdwFiske> AdwFisken
        {
            get => adwFisken;
            set
            {
                if (Equals(adwFisken, value)) return;

                adwFisken = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Newtonsoft.Json skips this collection and AdwFiskeMallar, while AdwFangstomraden and
        /// AdwFisken are still serialized.
        /// </summary>
        [JsonIgnore]
        public virtual ICollection<KregFiske> KregFisken
        {
            get => kregFisken;
            set
            {
                if (Equals(kregFisken, value)) return;

                kregFisken = value;
                OnPropertyChanged();
            }
        }

        [JsonIgnore]
        public virtual ICollection<AdwFiskeMall> AdwFiskeMallar
        {
            get => adwFiskeMallar;
            set
            {
                if (Equals(adwFiskeMallar, value)) return;

                adwFiskeMallar = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// The setters run here, but no handler can be subscribed yet, so no events fire, and all
        /// four collections start empty rather than null.
        /// </summary>
        public AdwArea()
        {

            AdwFangstomraden = new List<AdwFangstomrade>();
            AdwFisken = new List<AdwFiske>();
            KregFisken = new List<KregFiske>();
            AdwFiskeMallar = new List<AdwFiskeMall>();
        }

        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
