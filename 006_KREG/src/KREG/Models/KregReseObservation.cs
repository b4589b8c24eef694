/*
 * Represents one observation made on a trip, linking ResaId and ObservationId with completion and
 * coordinate flags, position data and child collections for environment data, bycatch and
 * biological samples. Parent references are excluded from JSON, while the children are serialized
 * with it.
 */
using System.Collections.Generic;

using Newtonsoft.Json;
using PropertyChanged;

namespace KREG.Models
{
    [AddINotifyPropertyChangedInterface]
    public class KregReseObservation
    {

        /// <summary>
        /// All three child collections start empty so new observations can take children without
        /// null checks.
        /// </summary>
        public KregReseObservation()
        {
            this.KregOmgivningsData = new List<KregOmgivningsData>();
            KregBifangster = new List<KregBifangst>();
            KregBiologiskaProver = new List<KregBiologisktProv>();
        }

        public int Id { get; set; }
        public int ResaId { get; set; }
        public int ObservationId { get; set; }
        public bool Avslutad { get; set; }
        public bool OmdefinieradKoordinat { get; set; }
        
        /// <summary>
        /// Position is held both as text and as nullable decimal degrees; this class does not
        /// convert between them, so each pair is set independently.
        /// </summary>
        public string LongitudGradMinut { get; set; }
        public string LatitudGradMinut { get; set; }

        public decimal? LatitudDecimalGrader { get; set; }

        public decimal? LongitudDecimalGrader { get; set; }

        [JsonIgnore]
        public virtual KregObservation KregObservation { get; set; }

        /// <summary>
        /// Ignored in JSON so that serializing a KregResa, which includes its observations, does
        /// not loop back to the trip.
        /// </summary>
        [JsonIgnore]
        public virtual KregResa KregResa { get; set; }

        public virtual ICollection<KregOmgivningsData> KregOmgivningsData { get; set; }
        public virtual ICollection<KregBifangst> KregBifangster { get; set; }
        public virtual ICollection<KregBiologisktProv> KregBiologiskaProver { get; set; }
    }
}
