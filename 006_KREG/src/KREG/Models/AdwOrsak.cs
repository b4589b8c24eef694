using Newtonsoft.Json;
using System.Collections.Generic;

namespace KREG.Models
{
    /// <summary>
    /// Motsvarar tabellen ADW_ORSAK i kregs databas
    /// </summary>
    public class AdwOrsak
    {
        public int OrsId { get; set; }
        public string OrsNamn { get; set; }
        public string OrsInfo { get; set; }

        //Navigation properties
        /// <summary>
        /// Back-references are left out of JSON, so serialising a row does not pull in every row
        /// that refers to it.
        /// </summary>
        [JsonIgnore]
        public virtual ICollection<KregOmgivningsRedskapSkada> KregOmgivningsRedskapSkadas { get; set; }

        /// <summary>
        /// Collections start empty so rows can be added without a null check.
        /// </summary>
        public AdwOrsak()
        {
            KregOmgivningsRedskapSkadas = new List<KregOmgivningsRedskapSkada>();
        }
    }
}
