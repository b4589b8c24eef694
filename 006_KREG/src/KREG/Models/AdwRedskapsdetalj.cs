using Newtonsoft.Json;
using System.Collections.Generic;

namespace KREG.Models
{
    /// <summary>
    /// Motsvarar tabellen ADW_REDSKAPSDETALJ i kregs databas
    /// </summary>
    public class AdwRedskapsdetalj
    {
        public int RedetId { get; set; }
        public int? RedId { get; set; }
        public string ReddetNamn { get; set; }
        public decimal? ReddetMsakstorlekMm { get; set; }
        public int? RedDetOrdning { get; set; }

        //Navigation properties
        [JsonIgnore]
        public virtual AdwRedskap AdwRedskap { get; set; }

        /// <summary>
        /// Back-references are left out of JSON, so serialising a row does not pull in every row
        /// that refers to it.
        /// </summary>
        [JsonIgnore]
        public virtual ICollection<KregBiologisktProv> KregBiologiskaProver { get; set; }

        [JsonIgnore]
        public virtual ICollection<KregOmgivningsRedskapSkada> KregOmgivningsRedskapSkador { get; set; }

        [JsonIgnore]
        public virtual ICollection<KregOmgivningsStorning> KregOmgivningsStorningar { get; set; }

        /// <summary>
        /// Collections start empty so rows can be added without a null check.
        /// </summary>
        public AdwRedskapsdetalj()
        {
            KregBiologiskaProver = new List<KregBiologisktProv>();
            KregOmgivningsRedskapSkador = new List<KregOmgivningsRedskapSkada>();
            KregOmgivningsStorningar = new List<KregOmgivningsStorning>();
        }
    }
}
