using Newtonsoft.Json;
using System.Collections.Generic;

namespace KREG.Models
{
    /// <summary>
    /// Motsvarar tabellen ADW_ROLL i kregs databas
    /// </summary>
    public class AdwRoll
    {
        public int RollId { get; set; }
        public string RollNamn { get; set; }
        public string RollInfo { get; set; }

        //Navigation properties
        /// <summary>
        /// Back-references are left out of JSON, so serialising a row does not pull in every row
        /// that refers to it.
        /// </summary>
        [JsonIgnore]
        public virtual ICollection<AdwPerson> AdwPersoner { get; set; }

        /// <summary>
        /// Collections start empty so rows can be added without a null check.
        /// </summary>
        public AdwRoll()
        {
            AdwPersoner = new List<AdwPerson>();
        }
    }
}
