using Newtonsoft.Json;
using System.Collections.Generic;

namespace KREG.Models
{
    /// <summary>
    /// Motsvarar tabellen ADW_STORNINGSTYP i kregs databas
    /// </summary>
    public class AdwStorningstyp
    {
        public int StorntypId { get; set; }
        public string StorntypNamn { get; set; }
        public string StorntypInfo { get; set; }
        public string StorntypReddetniva { get; set; }

        //Navigation properties
        /// <summary>
        /// Back-references are left out of JSON, so serialising a row does not pull in every row
        /// that refers to it.
        /// </summary>
        [JsonIgnore]
        public virtual ICollection<KregOmgivningsStorning> KregOmgivningsStorningar { get; set; }

        /// <summary>
        /// Collections start empty so rows can be added without a null check.
        /// </summary>
        public AdwStorningstyp()
        {
            KregOmgivningsStorningar = new List<KregOmgivningsStorning>();
        }
    }
}
