using Newtonsoft.Json;
using System.Collections.Generic;

namespace KREG.Models
{
    /// <summary>
    /// Motsvarar tabellen ADW_TIDTYP i kregs databas
    /// </summary>
    public class AdwTidtyp
    {
        public int TidtypId { get; set; }
        public string TidtypNamn { get; set; }
        public string TidtypInfo { get; set; }
        public int? TidtypSortering { get; set; }

        //Navigation properties
        /// <summary>
        /// Back-references are left out of JSON, so serialising a row does not pull in every row
        /// that refers to it.
        /// </summary>
        [JsonIgnore]
        public virtual ICollection<KregFiske> KregFisken { get; set; }

        [JsonIgnore]
        public virtual ICollection<KregOmgivningsData> KregOmgivningsData { get; set; }

        /// <summary>
        /// Collections start empty so rows can be added without a null check.
        /// </summary>
        public AdwTidtyp()
        {
            KregFisken = new List<KregFiske>();
            KregOmgivningsData = new List<KregOmgivningsData>();
        }
    }
}
