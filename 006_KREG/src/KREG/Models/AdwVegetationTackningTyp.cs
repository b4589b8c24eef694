using Newtonsoft.Json;
using System.Collections.Generic;

namespace KREG.Models
{
    /// <summary>
    /// Motsvarar tabellen ADW_VEGETATIONTACKNINGTYP i kregs databas
    /// </summary>
    public class AdwVegetationTackningTyp
    {
        public int Id { get; set; }
        public string Namn { get; set; }

        //Navigation properties
        /// <summary>
        /// Back-references are left out of JSON, so serialising a row does not pull in every row
        /// that refers to it.
        /// </summary>
        [JsonIgnore]
        public virtual ICollection<KregOmgivningsVegetation> KregOmgivningsVegetation { get; set; }

        /// <summary>
        /// Collections start empty so rows can be added without a null check.
        /// </summary>
        public AdwVegetationTackningTyp()
        {
            KregOmgivningsVegetation = new List<KregOmgivningsVegetation>();
        }
    }
}
