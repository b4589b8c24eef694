using Newtonsoft.Json;
using System.Collections.Generic;

namespace KREG.Models
{
    /// <summary>
    /// Motsvarar tabellen ADW_PAVEXTALGTYP i kregs databas
    /// </summary>
    public class AdwPavextAlgtyp
    {
        public int Id { get; set; }
        public string Namn { get; set; }
        public string Info { get; set; }
        public int? Kod { get; set; }

        //Navigation properties
        /// <summary>
        /// Back-references are left out of JSON, so serialising a row does not pull in every row
        /// that refers to it.
        /// </summary>
        [JsonIgnore]
        public virtual ICollection<KregOmgivningsData> KregOmgivningsData { get; set; }

        /// <summary>
        /// Collections start empty so rows can be added without a null check.
        /// </summary>
        public AdwPavextAlgtyp()
        {
            KregOmgivningsData = new List<KregOmgivningsData>();
        }
    }
}
