using Newtonsoft.Json;
using System.Collections.Generic;
using KREG.Common.Enums;

namespace KREG.Models
{
    /// <summary>
    /// Motsvarar tabellen ADW_OMGIVNINGSDATATYP i kregs databas
    /// </summary>
    public class AdwOmgivningsdatatyp
    {
        public int OmgdtypId { get; set; }
        public string OmgdtypNamn { get; set; }
        public string OmgdtypInfo { get; set; }
        public string OmgdtypEnhet { get; set; }
        public decimal? MinVarde { get; set; }
        public decimal? MaxVarde { get; set; }
        public int? Sortering { get; set; }
        public EnvironmentalCategory OmgKategori { get; set; }

        //Navigation properties
        /// <summary>
        /// Back-references are left out of JSON, so serialising a row does not pull in every row
        /// that refers to it.
        /// </summary>
        [JsonIgnore]
        public virtual ICollection<KregOmgivningsDataParameter> KregOmgivningsDataParameters { get; set; }

        [JsonIgnore]
        public virtual ICollection<KregOmgivningsLista> KregOmgivningslista { get; set; }

        [JsonIgnore]
        public virtual ICollection<KregOmgivningsSubstrat> KregOmgivningsSubstrat { get; set; }

        /// <summary>
        /// Collections start empty so rows can be added without a null check.
        /// </summary>
        public AdwOmgivningsdatatyp()
        {
            KregOmgivningsDataParameters = new List<KregOmgivningsDataParameter>();
            KregOmgivningslista = new List<KregOmgivningsLista>();
            KregOmgivningsSubstrat = new List<KregOmgivningsSubstrat>();
        }
    }
}
