using System.Collections.Generic;
using Newtonsoft.Json;

namespace KREG.Models
{
    /// <summary> Kvalitetsblankett för en sammansatt undersökning; delar nyckel med undersökningen. </summary>
    public class KregKvalitetsblankettSammansattUndersokning
    {
        public KregKvalitetsblankettSammansattUndersokning()
        {
            KregKommentarer = new List<KregKommentar>();
            KregKvalitetItems = new List<KregKvalitetItem>();
        }

        /// <summary> Både nyckel och FK till KregSammansattUndersokning. </summary>
        public int SammansattUndersokningId { get; set; }
        /// <summary> FK till AdwPerson, den som fyllde i blanketten. </summary>
        public int AdwPersonUtforarePersId { get; set; }

        [JsonIgnore]
        public virtual KregSammansattUndersokning KregSammansattUndersokning { get; set; }

        [JsonIgnore]
        public virtual AdwPerson AdwPersonUtforare { get; set; }

        public virtual ICollection<KregKommentar> KregKommentarer { get; set; }
        public virtual ICollection<KregKvalitetItem> KregKvalitetItems { get; set; }
    }
}
