/*
 * One row of the ADW_ALDERSSTRUKTUR_KOMBINATION table, tied to its parent AdwAldersstruktur
 * through AldersstrukturId.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace KREG.Models
{
    /// <summary>
    /// Motsvarar tabellen ADW_ALDERSSTRUKTUR_KOMBINATION i kregs databas
    /// </summary>
    public class AdwAldersstrukturKombination
    {
        public int AldersstrukturKombinationId { get; set; }
        /// <summary>
        /// Holds the parent's AldersstrukturId; the parent is ignored in JSON, so a serialised
        /// combination carries only this id.
        /// </summary>
        public int AldersstrukturId { get; set; }
        public string AldersstrukturKombination { get; set; }
        public string AldersstrukturKombinationInfo { get; set; }
        public bool DefaultValue { get; set; }

        //Navigation properties
        [JsonIgnore]
        public virtual AdwAldersstruktur AdwAldersstruktur { get; set; }
    }
}
