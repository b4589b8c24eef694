using System.Collections.Generic;
using Newtonsoft.Json;
using PropertyChanged;

namespace KREG.Models
{
    /// <summary> Representerar ett individprov för en art i ett fiske eller en sammansatt undersökning. </summary>
    [AddINotifyPropertyChangedInterface]
    public class KregIndividProv
    {
        /// <summary>
        /// Child collections start empty so individuals, targets and comments can be added at once.
        /// </summary>
        public KregIndividProv()
        {
            KregIndivider = new List<KregIndivid>();
            KregMalbilder = new List<KregMalbild>();
            KregKommentarer = new List<KregKommentar>();
        }

        public int Id { get; set; }
        public int? FiskeId { get; set; }
        /// <summary> FK till AdwMetodind. </summary>
        public int? MetodikId { get; set; }
        public int ArtId { get; set; }
        public int? AdwGonadstatusTypId { get; set; }
        public bool IndividInsamling { get; set; }
        public int? AldersstrukturId { get; set; }
        public int? FangsttypId { get; set; }

        #region Navigation properties
        public virtual ICollection<KregIndivid> KregIndivider { get; set; }
        public virtual ICollection<KregMalbild> KregMalbilder { get; set; }
        public virtual ICollection<KregKommentar> KregKommentarer { get; set; }

        /// <summary>
        /// Lookups and parents are left out of JSON, so a serialized sample holds only their ids.
        /// </summary>
        [JsonIgnore]
        public virtual AdwArtbestamning AdwArtbestamning { get; set; }

        [JsonIgnore]
        public virtual AdwMetodind AdwMetodind { get; set; }

        [JsonIgnore]
        public virtual AdwAldersstruktur AdwAldersstruktur { get; set; }

        [JsonIgnore]
        public virtual AdwGonadstatusTyp AdwGonadstatusTyp { get; set; }

        [JsonIgnore]
        public virtual AdwFangstyp AdwFangstyp { get; set; }

        [JsonIgnore]
        public virtual KregFiske KregFiske { get; set; }

        [JsonIgnore]
        public virtual KregSammansattUndersokning KregSammansattUndersokning { get; set; }
        #endregion Navigation properties
    }
}
