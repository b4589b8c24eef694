using KREG.Common.Enums;
using Newtonsoft.Json;

namespace KREG.Models
{
    /// <summary> Svaret på en kvalitetsfråga i en kvalitetsblankett för ett fiske eller en sammansatt undersökning. </summary>
    public class KregKvalitetItem
    {
        /// <summary> The key is KavalitetItemId rather than Id. </summary>
        public int KavalitetItemId { get; set; }
        /// <summary> FK till AdwKvalitetsFragor. </summary>
        public int AdwKvalitetId { get; set; }
        public KvalitetKonfirmerad KvalitetKonfirmerad { get; set; }
        public int? KregKvalitetsBlankettId { get; set; }
        public int? KregKvalitetsBlankettSammansattUndersokningId { get; set; }

        [JsonIgnore]
        public virtual AdwKvalitetsFragor AdwKavlitet { get; set; }

        [JsonIgnore]
        public virtual KregKvalitetsblankettFiske KregKvalitetsblankett { get; set; }

        [JsonIgnore]
        public virtual KregKvalitetsblankettSammansattUndersokning KregKvalitetsblankettSammansattUndersokning { get; set; }
    }
}
