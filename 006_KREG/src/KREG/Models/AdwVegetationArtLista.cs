/*
 * Maps one row that links a vegetation species to a list area; both lookups are left out of JSON,
 * so a serialized row carries only the ids.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace KREG.Models
{
    /// <summary>
    /// Motsvarar tabellen ADW_VEGETATIONARTLISTA i kregs databas
    /// </summary>
    public class AdwVegetationArtLista
    {
        public int Id { get; set; }
        /// <summary>
        /// Both ids are non-nullable, so every row must hold a value for each.
        /// </summary>
        public int VegArtId { get; set; }
        public int VegArtListaOmradeId { get; set; }
        public decimal ListNr { get; set; }

        //Navigation properties
        [JsonIgnore]
        public virtual AdwVegetationArt AdwVegetationArt { get; set; }
        [JsonIgnore]
        public virtual AdwVegetationslistaOmrade AdwVegetationslistaOmrade { get; set; }
    }
}
