using Newtonsoft.Json;
using System.Collections.Generic;

namespace KREG.Models
{
    /// <summary>
    /// Motsvarar tabellen ADW_STATION i kregs databas
    /// </summary>
    public class AdwStation
    {
        public int StnId { get; set; }
        public int? FangomrId { get; set; }
        public string StnNamn { get; set; }
        public string StnLongitudGradMin { get; set; }
        public string StnLatitudGradMin { get; set; }
        public decimal? StnLatitudDecimalGrader { get; set; }
        public decimal? StnLongitudDecimalGrader { get; set; }
        public string StnBeraknadPos { get; set; }
        public int? StnNr { get; set; }
        public string Bottensubstrat { get; set; }
        public decimal? DjupM { get; set; }
        public string StnAktuell { get; set; }
        public decimal? StnS99TmN { get; set; }
        public decimal? StnS99TmE { get; set; }
        public decimal? StnRt90X { get; set; }
        public decimal? StnRt90Y { get; set; }

        //Navigation properties
        [JsonIgnore]
        public virtual AdwFangstomrade AdwFangstomrade { get; set; }

        /// <summary>
        /// Back-references are left out of JSON, so serialising a row does not pull in every row
        /// that refers to it.
        /// </summary>
        [JsonIgnore]
        public virtual ICollection<KregObservation> KregObservationer { get; set; }

        /// <summary>
        /// Collections start empty so rows can be added without a null check.
        /// </summary>
        public AdwStation()
        {
            KregObservationer = new List<KregObservation>();
        }
    }
}
