using Newtonsoft.Json;

namespace KREG.Models
{
    /// <summary> Ett symptom eller en sjukdom som noterats på en individ. </summary>
    public class KregIndividSjuk
    {
        public int Id { get; set; }
        public int IndividId { get; set; }
        /// <summary> FK till AdwSymptomsjukdom. </summary>
        public int SjukId { get; set; }

        [JsonIgnore]
        public virtual AdwSymptomsjukdom AdwSymptomsjukdom { get; set; }

        [JsonIgnore]
        public virtual KregIndivid KregIndivid { get; set; }
    }
}
