/*
 * One row of ADW_ARTLISTA, placing one AdwArtbestamning in one AdwArtlistaOmrade.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace KREG.Models
{
    /// <summary>
    /// Motsvarar tabellen ADW_ARTLISTA i kregs databas
    /// </summary>
    public class AdwArtlista
    {
        public int ArtlistaId { get; set; }
        public int AdwArtlistaOmradeId { get; set; }
        /// <summary>
        /// The species' position within its list area; the class itself sorts nothing by it.
        /// </summary>
        public int ArtlistaSortering { get; set; }
        public int ArtbestId { get; set; }

        //Navigation properties
        [JsonIgnore]
        public virtual AdwArtbestamning AdwArtbestamning { get; set; }
        /// <summary>
        /// Both navigations are ignored in JSON, so a serialised row holds only its ids and sort
        /// value.
        /// </summary>
        [JsonIgnore]
        public virtual AdwArtlistaOmrade AdwArtlistaOmrade { get; set; }
    }
}
