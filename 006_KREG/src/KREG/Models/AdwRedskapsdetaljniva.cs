using Newtonsoft.Json;
using System.Collections.Generic;

namespace KREG.Models
{
    /// <summary>
    /// Motsvarar tabellen ADW_REDSKAPSDETALJNIVA i kregs databas
    /// </summary>
    public class AdwRedskapsdetaljniva
    {
        public int ReddetnivaId { get; set; }
        public string ReddetnivaNamn { get; set; }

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
        public AdwRedskapsdetaljniva()
        {
            KregFisken = new List<KregFiske>();
        }
    }
}
