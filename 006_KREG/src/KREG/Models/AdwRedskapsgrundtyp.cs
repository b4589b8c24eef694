using Newtonsoft.Json;
using System.Collections.Generic;

namespace KREG.Models
{
    /// <summary>
    /// Motsvarar tabellen ADW_REDSKAPSGRUNDTYP i kregs databas
    /// </summary>
    public class AdwRedskapsgrundtyp
    {
        public int RedgrtypId { get; set; }
        public string RedgrtypNamn { get; set; }
        public string RedgrtypInfo { get; set; }

        //Navigation properties
        /// <summary>
        /// Back-references are left out of JSON, so serialising a row does not pull in every row
        /// that refers to it.
        /// </summary>
        [JsonIgnore]
        public virtual ICollection<AdwRedskap> AdwRedskap { get; set; }

        [JsonIgnore]
        public virtual ICollection<AdwRedskaptyp> AdwRedskaptyper { get; set; }

        [JsonIgnore]
        public virtual ICollection<KregFiske> KregFisken { get; set; }

        /// <summary>
        /// Collections start empty so rows can be added without a null check.
        /// </summary>
        public AdwRedskapsgrundtyp()
        {
            AdwRedskap = new List<AdwRedskap>();
            AdwRedskaptyper = new List<AdwRedskaptyp>();
            KregFisken = new List<KregFiske>();
        }
    }
}
