using KREG.Common.Enums;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace KREG.Models
{
    /// <summary>
    /// Motsvarar tabellen ADW_LANGDSTANDARD i kregs databas
    /// </summary>
    public class AdwLangdstandard
    {
        public int LgrstdId { get; set; }
        public string LgrstdNamn { get; set; }
        public string LgrstdEnhet { get; set; }
        public decimal? LgrstdIntervall { get; set; }
        public bool LgrstAktuell { get; set; }

        /// <summary>
        /// Millimetre standards (mm, FL mm) store length classes in mm, while targets and species
        /// limits are in cm. Read-only, so neither the database nor JSON holds it.
        /// </summary>
        [JsonIgnore]
        public bool MmStandard => LgrstdId == (int)LangdstandardUnit.Mm || LgrstdId == (int)AdwLangdstandards.Fl_Mm;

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
        public AdwLangdstandard()
        {
            KregFisken = new List<KregFiske>();
        }
    }
}
