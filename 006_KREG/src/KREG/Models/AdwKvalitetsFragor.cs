/*
 * Entity for one quality question: its text, info and an integer sort order, with the quality
 * items linked to it kept out of JSON.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace KREG.Models
{
    /// <summary>
    /// Motsvarar tabellen ADW_KVALITETSFRAGOR i kregs databas
    /// </summary>
    public class AdwKvalitetsFragor
    {
        public int AdwKvalitetId { get; set; }
        public string KvalitetsText { get; set; }
        public string Info { get; set; }
        public int SortOrder { get; set; }

        [JsonIgnore]
        public virtual ICollection<KregKvalitetItem> KregKvalitetItems { get; set; }


        public AdwKvalitetsFragor()
        {
        }

    }
}
