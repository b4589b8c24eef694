/*
 * Entity for a preservation method with name and info text, plus the batches that use it, which
 * are kept out of JSON.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics.CodeAnalysis;

namespace KREG.Models
{
    /// <summary>
    /// Motsvarar tabellen ADW_KONSERVERINGSMETOD i kregs databas
    /// </summary>
    public class AdwKonserveringsmetod
    {
        /// <summary>
        /// The key is named KonsmetId rather than Id, unlike the other entities here.
        /// </summary>
        public int KonsmetId { get; set; }
        public string KonsmetNamn { get; set; }
        public string KonsmetInfo { get; set; }

        [JsonIgnore]
        public virtual ICollection<KregBatch> KregBatches { get; set; }

        public AdwKonserveringsmetod()
        {
            KregBatches = new List<KregBatch>();
        }

    }
}
