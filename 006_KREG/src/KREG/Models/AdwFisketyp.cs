using Newtonsoft.Json;
using System.Collections.Generic;

namespace KREG.Models
{
    /// <summary>
    /// Motsvarar tabellen ADW_FISKETYP i kregs databas
    /// </summary>
    public class AdwFisketyp
    {
        public int FisketypId { get; set; }
        public string FisketypNamn { get; set; }
        public string FisketypInfo { get; set; }
        public int? FisketypSortering { get; set; }

        //Navigation properties
        /// <summary>
        /// Back-references are left out of JSON, so serialising a row does not pull in every row
        /// that refers to it.
        /// </summary>
        [JsonIgnore]
        public virtual ICollection<KregFiske> KregFisken { get; set; }

        /// <summary>
        /// Collections start empty so rows can be added without a null check.
        /// </summary>
        public AdwFisketyp()
        {
            KregFisken = new List<KregFiske>();
        }
    }
}
