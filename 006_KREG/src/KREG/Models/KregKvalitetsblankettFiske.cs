using System.Collections.Generic;
using Newtonsoft.Json;

namespace KREG.Models
{
    /// <summary> Kvalitetsblankett för ett fiske; delar nyckel med fisket. </summary>
    public class KregKvalitetsblankettFiske
    {
        public KregKvalitetsblankettFiske()
        {
            KregKommentarer = new List<KregKommentar>();
            KregKvalitetItems = new List<KregKvalitetItem>();
        }

        /// <summary> Både nyckel och FK till KregFiske. </summary>
        public int FiskeId { get; set; }
        /// <summary> FK till AdwPerson, den som fyllde i blanketten. </summary>
        public int AdwPersonUtforarePersId { get; set; }

        [JsonIgnore]
        public virtual KregFiske KregFiske { get; set; }

        [JsonIgnore]
        public virtual AdwPerson AdwPersonUtforare { get; set; }

        public virtual ICollection<KregKommentar> KregKommentarer { get; set; }
        public virtual ICollection<KregKvalitetItem> KregKvalitetItems { get; set; }
    }
}
