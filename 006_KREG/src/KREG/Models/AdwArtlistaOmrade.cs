using Newtonsoft.Json;
using System.Collections.Generic;

namespace KREG.Models
{
    /// <summary>
    /// Motsvarar tabellen ADW_ARTLISTA_OMRADE i kregs databas
    /// </summary>
    public class AdwArtlistaOmrade
    {
        public int ArtListaOmradeId { get; set; }
        public string ArtListaOmradeNamn { get; set; }
        public string ArtListaOmradeInfo { get; set; }

        //Navigation properties
        /// <summary>
        /// Back-references are left out of JSON, so serialising a row does not pull in every row
        /// that refers to it.
        /// </summary>
        [JsonIgnore]
        public virtual ICollection<AdwArtlista> AdwArtLista { get; set; }

        /// <summary>
        /// Collections start empty so rows can be added without a null check.
        /// </summary>
        public AdwArtlistaOmrade()
        {
            AdwArtLista = new List<AdwArtlista>();
        }
    }
}
