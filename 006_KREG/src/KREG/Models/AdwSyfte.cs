using Newtonsoft.Json;
using System.Collections.Generic;

namespace KREG.Models
{
    /// <summary>
    /// Motsvarar tabellen ADW_SYFTE i kregs databas
    /// </summary>
    public class AdwSyfte
    {
        public int SyfteId { get; set; }
        public string SyfteNamn { get; set; }
        public string SyfteInfo { get; set; }

        //Navigation properties
        /// <summary>
        /// Back-references are left out of JSON, so serialising a row does not pull in every row
        /// that refers to it.
        /// </summary>
        [JsonIgnore]
        public virtual ICollection<AdwUndersokplan> AdwUndersokplaner { get; set; }

        [JsonIgnore]
        public virtual ICollection<KregFiske> KregFisken { get; set; }

        [JsonIgnore]
        public virtual ICollection<KregSammansattUndersokning> KregSammansattUndersokningar { get; set; }

        /// <summary>
        /// Collections start empty so rows can be added without a null check.
        /// </summary>
        public AdwSyfte()
        {
            AdwUndersokplaner = new List<AdwUndersokplan>();
            KregFisken = new List<KregFiske>();
            KregSammansattUndersokningar = new List<KregSammansattUndersokning>();
        }
    }
}
