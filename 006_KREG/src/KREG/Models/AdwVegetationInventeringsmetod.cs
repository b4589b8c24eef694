/*
 * Lookup entity with an id, name and info text, whose KregOmgivningsData collection is left out of
 * Newtonsoft.Json serialization.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace KREG.Models
{
    public class AdwVegetationInventeringsmetod
    {
        public int Id { get; set; }
        public string Namn { get; set; }
        public string Info { get; set; }

        // Navigation Property
        [JsonIgnore]
        public virtual ICollection<KregOmgivningsData> KregOmgivningsData { get; set; }
    }
}
