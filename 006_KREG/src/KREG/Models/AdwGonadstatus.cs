/*
 * Entity for a gonad status: a name, optional decimal codes, separate female and male
 * explanations, an optional type, and the individuals that carry the status.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace KREG.Models
{
    /// <summary>
    /// Motsvarar tabellen ADW_GONADSTATUS i kregs databas
    /// </summary>
    public class AdwGonadstatus
    {
        public int Id { get; set; }
        public int? AdwGonadstatusTypId { get; set; }
        public string GonstNamn { get; set; }
        public decimal? GonstKod { get; set; }
        public string GonstForklHona { get; set; }
        public string GonstForklHane { get; set; }
        public decimal? GonstJmfKod { get; set; }

        //Navigation properties
        public virtual AdwGonadstatusTyp AdwGonadstatusTyp { get; set; }

        /// <summary>
        /// Individuals are left out of JSON output, while the AdwGonadstatusTyp navigation above is
        /// still serialized with the status.
        /// </summary>
        [JsonIgnore]
        public virtual ICollection<KregIndivid> KregIndivider { get; set; }

        public AdwGonadstatus()
        {
            KregIndivider = new List<KregIndivid>();
        }

    }
}
