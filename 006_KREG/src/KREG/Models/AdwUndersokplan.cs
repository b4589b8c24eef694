using Newtonsoft.Json;
using System.Collections.Generic;

namespace KREG.Models
{
    /// <summary>
    /// Motsvarar tabellen ADW_UNDERSOKPLAN i kregs databas
    /// </summary>
    public class AdwUndersokplan
    {
        public int UplanId { get; set; }
        public string UplanNamn { get; set; }
        public string UplanSubnamn { get; set; }
        public string UplanInfo { get; set; }
        public string Projekt { get; set; }
        public int? SyfteId { get; set; }

        //Navigation properties
        [JsonIgnore]
        public virtual AdwSyfte AdwSyfte { get; set; }

        /// <summary>
        /// Back-references are left out of JSON, so serialising a row does not pull in every row
        /// that refers to it.
        /// </summary>
        [JsonIgnore]
        public virtual ICollection<KregFiske> KregFisken { get; set; }

        /// <summary>
        /// Collections start empty so rows can be added without a null check.
        /// </summary>
        public AdwUndersokplan()
        {
            KregFisken = new List<KregFiske>();
        }
    }
}
