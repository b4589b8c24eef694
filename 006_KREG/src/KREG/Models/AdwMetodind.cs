using Newtonsoft.Json;
using System.Collections.Generic;

namespace KREG.Models
{
    /// <summary>
    /// Motsvarar tabellen ADW_METODIND i kregs databas
    /// </summary>
    public class AdwMetodind
    {
        public int Id { get; set; }
        public string MetodNamn { get; set; }
        public string MetodInfo { get; set; }
        public bool Aktuell { get; set; }
        public bool Konsfordelad { get; set; }
        public bool Kreg { get; set; }

        //Navigation properties
        /// <summary>
        /// Sample types and target profiles of the method, linked many-to-many through
        /// ADW_METOD_INDPROVTYP and ADW_METOD_MALBILD.
        /// </summary>
        public virtual ICollection<AdwIndProvtyp> AdwIndProvtyper { get; set; }
        public virtual ICollection<AdwIndProvMalbild> AdwIndProvMalbilder { get; set; }

        [JsonIgnore]
        public virtual ICollection<AdwMetodProvtypSortering> AdwMetodProvtypSorteringar { get; set; }

        [JsonIgnore]
        public virtual ICollection<KregIndividProv> KregIndividProv { get; set; }

        /// <summary>
        /// Collections start empty so rows can be added without a null check.
        /// </summary>
        public AdwMetodind()
        {
            AdwIndProvtyper = new List<AdwIndProvtyp>();
            AdwIndProvMalbilder = new List<AdwIndProvMalbild>();
            AdwMetodProvtypSorteringar = new List<AdwMetodProvtypSortering>();
            KregIndividProv = new List<KregIndividProv>();
        }
    }
}
