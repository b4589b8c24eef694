/*
 * Links one KregReseObservation to one AdwArtbestamning with a count, keeping integer id fields
 * alongside the two navigation objects, which JSON serialization skips.
 */
using Newtonsoft.Json;
using PropertyChanged;

namespace KREG.Models
{
    [AddINotifyPropertyChangedInterface]
    public class KregBifangst
    {
        public int Id { get; set; }
        public int KregReseObservationId { get; set; }
        public int Antal { get; set; }
        public int ArtbestId { get; set; }

        [JsonIgnore]
        public virtual AdwArtbestamning AdwArtbestamning { get; set; }
        [JsonIgnore]
        public virtual KregReseObservation KregReseObservation { get; set; }
    }
}
