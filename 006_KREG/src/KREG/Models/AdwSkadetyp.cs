using Newtonsoft.Json;
using System.Collections.Generic;

namespace KREG.Models
{
    /// <summary>
    /// Motsvarar tabellen ADW_SKADETYP i kregs databas
    /// </summary>
    public class AdwSkadetyp
    {
        public int SktypId { get; set; }
        public string SktypNamn { get; set; }
        public string SktypInfo { get; set; }

        //Navigation properties
        /// <summary>
        /// Back-references are left out of JSON, so serialising a row does not pull in every row
        /// that refers to it.
        /// </summary>
        [JsonIgnore]
        public virtual ICollection<KregOmgivningsRedskapSkada> KregOmgivningsRedskapSkador { get; set; }

        /// <summary>
        /// Collections start empty so rows can be added without a null check.
        /// </summary>
        public AdwSkadetyp()
        {
            KregOmgivningsRedskapSkador = new List<KregOmgivningsRedskapSkada>();
        }
    }
}
