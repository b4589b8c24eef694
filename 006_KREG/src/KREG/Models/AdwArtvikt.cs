/*
 * One row of ADW_ARTVIKT, pairing a species (ArtId) with a sample type (AdwIndProvtypId) and a
 * Korrektionsfaktor.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace KREG.Models
{
    /// <summary>
    /// Motsvarar tabellen ADW_ARTVIKT i kregs databas
    /// </summary>
    public class AdwArtvikt
    {
        public int ArtviktId { get; set; }
        public int ArtId { get; set; }
        public int AdwIndProvtypId { get; set; }
        public decimal Korrektionsfaktor { get; set; }
        public string Info { get; set; }

        //Navigation properties
        [JsonIgnore]
        public virtual AdwIndProvtyp AdwIndProvtyp { get; set; }
        /// <summary>
        /// Both navigations are ignored in JSON, so a serialised row holds only its own columns.
        /// </summary>
        [JsonIgnore]
        public virtual AdwArtbestamning AdwArtbestamning { get; set; }
    }
}
