using Newtonsoft.Json;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;

namespace KREG.Models
{
    /// <summary>
    /// Motsvarar tabellen ADW_SYMPTOMSJUKDOM i kregs databas
    /// </summary>
    public class AdwSymptomsjukdom
    {
        public int SymsjukId { get; set; }
        public string SymsjukNamn { get; set; }
        public string SymsjukInfo { get; set; }
        public string SymsjukKod { get; set; }

        /// <summary>
        /// Kod och namn för visning; lagras inte i databasen.
        /// </summary>
        [NotMapped]
        public string FullstandigtNamn => $"{SymsjukKod} {SymsjukNamn}";

        //Navigation properties
        /// <summary>
        /// Back-references are left out of JSON, so serialising a row does not pull in every row
        /// that refers to it.
        /// </summary>
        [JsonIgnore]
        public virtual ICollection<KregBiologisktSjuk> KregBiologisktSjuka { get; set; }

        [JsonIgnore]
        public virtual ICollection<KregIndividSjuk> KregIndividSjuka { get; set; }

        /// <summary>
        /// Collections start empty so rows can be added without a null check.
        /// </summary>
        public AdwSymptomsjukdom()
        {
            KregBiologisktSjuka = new List<KregBiologisktSjuk>();
            KregIndividSjuka = new List<KregIndividSjuk>();
        }
    }
}
