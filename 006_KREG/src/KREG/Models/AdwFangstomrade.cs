/*
 * Models an AdwFangstomrade record with an integer id, a name, a nullable AreaId and a reference
 * to its AdwArea, plus three collections of related objects. As in AdwArea, each setter raises
 * PropertyChanged only when the incoming value differs from the stored one.
 */
namespace KREG.Models
{
    using global::System;
    using global::System.Collections.Generic;
    using global::System.ComponentModel;
    using global::System.ComponentModel.DataAnnotations.Schema;
    using global::System.Runtime.CompilerServices;
    using Newtonsoft.Json;

    public class AdwFangstomrade : INotifyPropertyChanged
    {

        private int fangomrId;
        private string fangomrNamn;
        /// <summary>
        /// This is nullable, so a record can exist without an area. The AreaId value and the
        /// AdwArea reference are stored separately, and setting one does not update the other.
        /// </summary>
        private int? areaId;
        private ICollection<AdwStation> adwStations;
        private ICollection<KregObservation> kregObservations;
        private ICollection<KregResa> kregResas;
        private AdwArea adwArea;

        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        public int FangomrId
        {
            get => fangomrId;
            set
            {
                if (fangomrId == value) return;

                fangomrId = value;
                OnPropertyChanged();
            }
        }

        public string FangomrNamn
        {
            get => fangomrNamn;
            set
            {
                if (string.Equals(fangomrNamn, value, StringComparison.Ordinal)) return;

                fangomrNamn = value;
                OnPropertyChanged();
            }
        }

        public int? AreaId
        {
            get => areaId;
            set
            {
                // Nullable.Equals treats two nulls as equal and treats null as unequal to any
                // number, so null to 5 raises the event and 5 to 5 does not.
                if (Nullable.Equals(areaId, value)) return;

                areaId = value;
                OnPropertyChanged();
            }
        }

        public virtual ICollection<AdwStation> AdwStations
        {
            get => adwStations;
            set
            {
                if (Equals(adwStations, value)) return;

                adwStations = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Newtonsoft.Json skips this collection and KregResas, while AdwStations and AdwArea are
        /// still serialized.
        /// </summary>
        [JsonIgnore]
        public virtual ICollection<KregObservation> KregObservations
        {
            get => kregObservations;
            set
            {
                if (Equals(kregObservations, value)) return;

                kregObservations = value;
                OnPropertyChanged();
            }
        }

        [JsonIgnore]
        public virtual ICollection<KregResa> KregResas
        {
            get => kregResas;
            set
            {
                if (Equals(kregResas, value)) return;

                kregResas = value;
                OnPropertyChanged();
            }
        }

        public virtual AdwArea AdwArea
        {
            get => adwArea;
            set
            {
                // AdwArea does not override Equals, so only assigning a different instance raises
                // the event, even when that instance has the same AreaId.
                if (Equals(adwArea, value)) return;

                adwArea = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Only the three collections are created here, so the AdwArea reference stays null until
        /// it is assigned.
        /// </summary>
        public AdwFangstomrade()
        {
            AdwStations = new List<AdwStation>();
            KregObservations = new List<KregObservation>();
            KregResas = new List<KregResa>();
        }

        /// <summary>
        /// CallerMemberName fills in the name of the calling setter, so the FangomrNamn setter
        /// reports "FangomrNamn". When there are no subscribers, the null-conditional call does
        /// nothing.
        /// </summary>
        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
