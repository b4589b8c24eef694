using Newtonsoft.Json;
using System.Collections.Generic;

namespace KREG.Models
{
    /// <summary>
    /// Motsvarar tabellen ADW_REDSKAPTYP i kregs databas
    /// </summary>
    public class AdwRedskaptyp
    {
        public int RedtypId { get; set; }
        public string RedtypNamn { get; set; }
        public string RedtypInfo { get; set; }
        public int? RedgrtypId { get; set; }

        //Navigation properties
        [JsonIgnore]
        public virtual AdwRedskapsgrundtyp AdwRedskapsgrundtyp { get; set; }

        /// <summary>
        /// Back-references are left out of JSON, so serialising a row does not pull in every row
        /// that refers to it.
        /// </summary>
        [JsonIgnore]
        public virtual ICollection<AdwRedskap> AdwRedskap { get; set; }

        /// <summary>
        /// Collections start empty so rows can be added without a null check.
        /// </summary>
        public AdwRedskaptyp()
        {
            AdwRedskap = new List<AdwRedskap>();
        }
    }
}
