/*
 * Models an AdwFangstyp record with an integer id, a name, three free-text info fields, two
 * optional numbers and four collections of related records, and notifies listeners through
 * INotifyPropertyChanged. Setters store a value and raise PropertyChanged only when it differs
 * from the current one. All four collections are hidden from Newtonsoft.Json, so only the scalar
 * fields are serialized.
 */
namespace KREG.Models
{
    using global::System;
    using global::System.Collections.Generic;
    using global::System.ComponentModel;
    using global::System.ComponentModel.DataAnnotations.Schema;
    using global::System.Runtime.CompilerServices;
    using Newtonsoft.Json;

    public class AdwFangstyp : INotifyPropertyChanged
    {
        /// <summary>
        /// The id starts at 0, so assigning 0 to a new instance returns early and raises no event.
        /// </summary>
        private int fangtypId;
        private string fangtypNamn;
        private string fangtypInfo;
        /// <summary>
        /// Each text field and its matching number are independent fields, and no setter keeps
        /// FangsttypGruppInfo and FangsttypGruppNr consistent with each other.
        /// </summary>
        private string fangsttypGruppInfo;
        private int? fangsttypGruppNr;
        private string fangsttypTypInfo;
        private int? fangsttypTypNr;
        private ICollection<KregIndividProv> kregIndividProv;
        private ICollection<KregBiologiskSkada> kregBiologiskSkadas;
        private ICollection<KregFiske> fisken;
        private ICollection<KregBiologisktProv> kregBiologiskaProv;

        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        public int FangtypId
        {
            get => fangtypId;
            set
            {
                if (fangtypId == value) return;

                fangtypId = value;
                OnPropertyChanged();
            }
        }

        public string FangtypNamn
        {
            get => fangtypNamn;
            set
            {
                // Because the comparison is ordinal, a change in letter case alone, such as "Net"
                // to "net", counts as a change and raises the event.
                if (string.Equals(fangtypNamn, value, StringComparison.Ordinal)) return;

                fangtypNamn = value;
                OnPropertyChanged();
            }
        }

        public string FangtypInfo
        {
            get => fangtypInfo;
            set
            {
                if (string.Equals(fangtypInfo, value, StringComparison.Ordinal)) return;

                fangtypInfo = value;
                OnPropertyChanged();
            }
        }

        public string FangsttypGruppInfo
        {
            get => fangsttypGruppInfo;
            set
            {
                if (string.Equals(fangsttypGruppInfo, value, StringComparison.Ordinal)) return;

                fangsttypGruppInfo = value;
                OnPropertyChanged();
            }
        }

        public int? FangsttypGruppNr
        {
            get => fangsttypGruppNr;
            set
            {
                // Clearing a set number to null raises the event, while assigning null when the
                // value is already null does not.
                if (Nullable.Equals(fangsttypGruppNr, value)) return;

                fangsttypGruppNr = value;
                OnPropertyChanged();
            }
        }

        public string FangsttypTypInfo
        {
            get => fangsttypTypInfo;
            set
            {
                if (string.Equals(fangsttypTypInfo, value, StringComparison.Ordinal)) return;

                fangsttypTypInfo = value;
                OnPropertyChanged();
            }
        }

        public int? FangsttypTypNr
        {
            get => fangsttypTypNr;
            set
            {
                if (Nullable.Equals(fangsttypTypNr, value)) return;

                fangsttypTypNr = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// This collection is excluded from JSON like the other three, but unlike them it is not
        /// created in the constructor, so it reads null on a new instance until it is assigned.
        /// </summary>
        [JsonIgnore]
        public virtual ICollection<KregIndividProv> KregIndividProv
        {
            get => kregIndividProv;
            set
            {
                if (Equals(kregIndividProv, value)) return;

                kregIndividProv = value;
                OnPropertyChanged();
            }
        }

        [JsonIgnore]
        public virtual ICollection<KregBiologiskSkada> KregBiologiskSkadas
        {
            get => kregBiologiskSkadas;
            set
            {
                if (Equals(kregBiologiskSkadas, value)) return;

                kregBiologiskSkadas = value;
                OnPropertyChanged();
            }
        }


        /// <summary>
        /// The event fires only when a different collection object is assigned. Adding items to the
        /// current one raises nothing, because ICollection has no change notification of its own.
        /// </summary>
        [JsonIgnore]
        public virtual ICollection<KregFiske> Fisken
        {
            get => fisken;
            set
            {
                if (Equals(fisken, value)) return;

                fisken = value;
                OnPropertyChanged();
            }
        }

        [JsonIgnore]
        public virtual ICollection<KregBiologisktProv> KregBiologiskaProv
        {
            get => kregBiologiskaProv;
            set
            {
                if (Equals(kregBiologiskaProv, value)) return;

                kregBiologiskaProv = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// The setters run while PropertyChanged is still null, so no events fire. Each new List
        /// replaces a null field, so the equality check never short-circuits here.
        /// </summary>
        public AdwFangstyp()
        {
            KregBiologiskSkadas = new List<KregBiologiskSkada>();
            KregBiologiskaProv = new List<KregBiologisktProv>();
            Fisken = new List<KregFiske>();
        }

        /// <summary>
        /// This method is protected so a derived type can raise notifications, and the
        /// null-conditional call skips invocation when nobody has subscribed.
        /// </summary>
        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
