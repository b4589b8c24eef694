using System;
using Newtonsoft.Json;

namespace KREG.Models
{
    /// <summary> En loggrad: vem som gjorde vad i ett fiske, i vilken roll och när. </summary>
    public class KregLog
    {
        public int Id { get; set; }
        public int FiskeId { get; set; }
        /// <summary> FK till AdwPerson. </summary>
        public int PersonId { get; set; }
        public string Roll { get; set; }
        /// <summary> Händelsens visningsnamn. </summary>
        public string LogEvent { get; set; }
        public DateTime DateTime { get; set; }

        [JsonIgnore]
        public virtual KregFiske Fiske { get; set; }

        [JsonIgnore]
        public virtual AdwPerson AdwPerson { get; set; }
    }
}
