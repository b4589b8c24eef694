using KREG.Common.Enums;
using Newtonsoft.Json;

namespace KREG.Models
{
    /// <summary>
    /// En omgivningsdatatyp som planerats för ett fiske, för ett insamlingstillfälle och en typ av
    /// observationspunkt.
    /// </summary>
    public class KregOmgivningsLista
    {
        public int Id { get; set; }
        public CollectionOpportunity CollectionOpportunity { get; set; }
        public ObservationType ObservationType { get; set; }
        /// <summary> FK till AdwOmgivningsdatatyp. </summary>
        public int OmgivningsDataTypId { get; set; }
        public int FiskeId { get; set; }

        [JsonIgnore]
        public virtual KregFiske KregFiske { get; set; }

        [JsonIgnore]
        public virtual AdwOmgivningsdatatyp Omgivningsdatatyp { get; set; }
    }
}
