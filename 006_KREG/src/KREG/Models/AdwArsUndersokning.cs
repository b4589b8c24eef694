using Newtonsoft.Json;
using System.Collections.Generic;

namespace KREG.Models
{
    /// <summary>
    /// Motsvarar tabellen ADW_ARSUNDERSOKNING i kregs databas
    /// </summary>
    public class AdwArsUndersokning
    {
        public int ArsUndersokningId { get; set; }
        public int? ArsUndersokningAr { get; set; }
        public int? ArsUndersokningAreaId { get; set; }
        public string ArsUndersokningAreaNamn { get; set; }
        public string ArsUndersokningAreaKod { get; set; }
        public int? ArsUndersokningRedskapId { get; set; }
        public string ArsUndersokningRedskapNamn { get; set; }
        public string ArsUndersokningRedskapKod { get; set; }
        public string ArsUndersokningNamn { get; set; }
        public int? ArsUndersokningStatusId { get; set; }
        public string ArsUndersokningStatusNamn { get; set; }

        //Navigation properties
        /// <summary>
        /// Back-references are left out of JSON, so serialising a row does not pull in every row
        /// that refers to it.
        /// </summary>
        [JsonIgnore]
        public virtual ICollection<KregFiske> KregFisken { get; set; }

        /// <summary>
        /// Collections start empty so rows can be added without a null check.
        /// </summary>
        public AdwArsUndersokning()
        {
            KregFisken = new List<KregFiske>();
        }
    }
}
