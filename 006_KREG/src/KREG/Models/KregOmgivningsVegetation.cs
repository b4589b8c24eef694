/*
 * Holds one vegetation entry of an environment record, tying OmgDataId, ArtId and VegTackningTypId
 * to a Tackningsgrad value, with setters that raise property-change notifications.
 */
using Newtonsoft.Json;
using PropertyChanged;

namespace KREG.Models
{
    [AddINotifyPropertyChangedInterface]
    public class KregOmgivningsVegetation
    {

        public KregOmgivningsVegetation()
        {
        }

        public int Id { get; set; }
        public int OmgDataId { get; set; }
        public int ArtId { get; set; }
        public int VegTackningTypId { get; set; }
        public int Tackningsgrad { get; set; }

        /// <summary>
        /// All three references are left out of JSON, so a serialized entry holds only its keys and
        /// Tackningsgrad.
        /// </summary>
        [JsonIgnore]
        public virtual KregOmgivningsData KregOmgivningsData { get; set; }

        [JsonIgnore]
        public virtual AdwVegetationArt AdwVegetationArt { get; set; }

        [JsonIgnore]
        public virtual AdwVegetationTackningTyp AdwVegetationTackningTyp { get; set; }
    }
}
