/*
 * Entity for a sex category: an optional numeric code, a name, an optional sort position, and its
 * target images, which are included in JSON output.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace KREG.Models
{
    /// <summary>
    /// Motsvarar tabellen ADW_KON i kregs databas
    /// </summary>
    public class AdwKon
    {
        public int Id { get; set; }
        public int? Konkod { get; set; }
        public string KonNamn { get; set; }
        public int? Sortering { get; set; }

        //Navigation properties
        public virtual ICollection<AdwIndProvMalbild> AdwIndProvMalbilder { get; set; }

        public AdwKon()
        {
            // The list starts empty so that images can be added to a new instance directly.
            AdwIndProvMalbilder = new List<AdwIndProvMalbild>();
        }

    }
}
