using Newtonsoft.Json;
using System.Collections.Generic;

namespace KREG.Models
{
    /// <summary>
    /// Motsvarar tabellen ADW_ALDERSSTRUKTUR i kregs databas
    /// </summary>
    public class AdwAldersstruktur
    {
        public int AldersstrukturId { get; set; }
        public int AldersstrukturKod { get; set; }
        public string AldersstrukturNamn { get; set; }
        public string AldersstrukturInfo { get; set; }
        public int AldersstrukturSortering { get; set; }

        //Navigation properties
        /// <summary>
        /// Back-references are left out of JSON, so serialising a row does not pull in every row
        /// that refers to it.
        /// </summary>
        [JsonIgnore]
        public virtual ICollection<AdwAldersstrukturKombination> AdwAldersstrukturKombinationer { get; set; }

        [JsonIgnore]
        public virtual ICollection<KregIndividProv> KregIndividProver { get; set; }

        /// <summary>
        /// Collections start empty so rows can be added without a null check.
        /// </summary>
        public AdwAldersstruktur()
        {
            AdwAldersstrukturKombinationer = new List<AdwAldersstrukturKombination>();
            KregIndividProver = new List<KregIndividProv>();
        }
    }
}
