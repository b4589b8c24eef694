/*
 * Entity for a gonad status category with a name, info text and an optional sort position; its
 * statuses and sample records are left out of JSON, so serialized output holds only the scalar
 * fields.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace KREG.Models
{
    /// <summary>
    /// Motsvarar tabellen ADW_GONADSTATUSTYP i kregs databas
    /// </summary>
    public class AdwGonadstatusTyp
    {
        public int Id { get; set; }
        public string GonsTypNamn { get; set; }
        public string GonsTypInfo { get; set; }
        public int? GonsTypSortering { get; set; }

        [JsonIgnore]
        public virtual ICollection<AdwGonadstatus> AdwGonadstatus { get; set; }

        [JsonIgnore]
        public virtual ICollection<KregIndividProv> KregIndividProver { get; set; }

        public AdwGonadstatusTyp()
        {
            // The property shares its name with its element type, and this. makes it plain that
            // the property is being assigned.
            this.AdwGonadstatus = new List<AdwGonadstatus>();
            KregIndividProver = new List<KregIndividProv>();
        }

    }
}
