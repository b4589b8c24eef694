using Newtonsoft.Json;
using System.Collections.Generic;

namespace KREG.Models
{
    /// <summary>
    /// Motsvarar tabellen ADW_REDSKAP i kregs databas
    /// </summary>
    public class AdwRedskap
    {
        public int RedId { get; set; }
        public int? RedgrtypId { get; set; }
        public string RedInfo { get; set; }
        public string Redskap { get; set; }
        public int? RedtypId { get; set; }
        public string RedKod { get; set; }

        //Navigation properties
        [JsonIgnore]
        public virtual AdwRedskapsgrundtyp AdwRedskapsgrundtyp { get; set; }
        [JsonIgnore]
        public virtual AdwRedskaptyp AdwRedskaptyp { get; set; }

        /// <summary>
        /// Back-references are left out of JSON, so serialising a row does not pull in every row
        /// that refers to it.
        /// </summary>
        [JsonIgnore]
        public virtual ICollection<AdwRedskapsdetalj> AdwRedskapsdetaljs { get; set; }

        [JsonIgnore]
        public virtual ICollection<KregFiske> KregFisken { get; set; }

        [JsonIgnore]
        public virtual ICollection<KregResa> KregResor { get; set; }

        /// <summary>
        /// Collections start empty so rows can be added without a null check.
        /// </summary>
        public AdwRedskap()
        {
            AdwRedskapsdetaljs = new List<AdwRedskapsdetalj>();
            KregFisken = new List<KregFiske>();
            KregResor = new List<KregResa>();
        }
    }
}
