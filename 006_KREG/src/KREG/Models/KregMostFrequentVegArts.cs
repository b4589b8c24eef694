using Newtonsoft.Json;

namespace KREG.Models
{
    /// <summary> Hur ofta en vegetationsart valts, för att visa de vanligaste först. </summary>
    public class KregMostFrequentVegArts
    {
        public int Id { get; set; }
        public int Quantity { get; set; }
        /// <summary> FK till AdwVegetationArt. </summary>
        public int VegId { get; set; }

        [JsonIgnore]
        public virtual AdwVegetationArt AdwVegetationArt { get; set; }
    }
}
