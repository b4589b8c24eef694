using Newtonsoft.Json;

namespace KREG.Models
{
    /// <summary> Hur ofta en art valts, för att visa de vanligaste arterna först. </summary>
    public class KregMostFrequentArts
    {
        public int Id { get; set; }
        public int Quantity { get; set; }
        /// <summary> FK till AdwArtbestamning. </summary>
        public int ArtId { get; set; }

        [JsonIgnore]
        public virtual AdwArtbestamning AdwArtbestamning { get; set; }
    }
}
