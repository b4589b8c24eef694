/*
 * Entity for the environmental data taken at one visit to an observation point, linked to that
 * visit by ReseObservationId and to lookup tables by id fields. Parent and lookup navigations are
 * kept out of JSON, while the six child collections are serialized with it. The PropertyChanged
 * weaver makes its properties raise change notifications.
 */
using System;
using System.Collections.Generic;
using KREG.Common.Enums;
using Newtonsoft.Json;
using PropertyChanged;

namespace KREG.Models
{
    /// <summary> Omgivningsdata registrerade vid ett besök på en observationspunkt. </summary>
    [AddINotifyPropertyChangedInterface]
    public class KregOmgivningsData
    {
        /// <summary>
        /// Child collections start empty so data can be added at once; they are written to JSON
        /// with the record.
        /// </summary>
        public KregOmgivningsData()
        {
            // Assigning List instances here means adding a parameter or comment to a fresh record
            // never hits a null collection, though a setter can still replace any of them later.
            KregKommentarer = new List<KregKommentar>();
            KregOmgivningsDataParametrar = new List<KregOmgivningsDataParameter>();
            KregOmgivningsRedskapSkador = new List<KregOmgivningsRedskapSkada>();
            KregOmgivningsStorningar = new List<KregOmgivningsStorning>();
            KregOmgivningsSubstrat = new List<KregOmgivningsSubstrat>();
            KregOmgivningsVegetation = new List<KregOmgivningsVegetation>();
        }

        public int Id { get; set; }
        public int ReseObservationId { get; set; }
        public CollectionOpportunity InsamlingsTillfalle { get; set; }
        public int? FiskeTid { get; set; }
        public DateTime? FiskeTidKlockslag { get; set; }
        /// <summary> FK till AdwTidtyp. </summary>
        public int AdwTidtyp_Id { get; set; }
        /// <summary>
        /// Unlike AdwTidtyp_Id above, these counts and lookup ids are nullable, so a record can
        /// exist without them.
        /// </summary>
        public int? AntalRedskap { get; set; }
        public int? AdwPavextAlgtypId { get; set; }
        public int? AdwVegetationKarteringsmetodId { get; set; }
        public int? AdwVegetationInventeringsmetodId { get; set; }
        public int? SkattadVegetation { get; set; }
        public int? Tackningsgrad { get; set; }

        #region Navigation properties
        /// <summary>
        /// The parent visit is not serialized, so the JSON for this record does not pull in the
        /// visit.
        /// </summary>
        [JsonIgnore]
        public virtual KregReseObservation KregReseObservation { get; set; }

        [JsonIgnore]
        public virtual AdwTidtyp AdwTidtyp { get; set; }

        [JsonIgnore]
        public virtual AdwVegetationKarteringsmetod AdwVegetationKarteringsmetod { get; set; }

        [JsonIgnore]
        public virtual AdwVegetationInventeringsmetod AdwVegetationInventeringsmetod { get; set; }

        [JsonIgnore]
        public virtual AdwPavextAlgtyp AdwPavextAlgtyp { get; set; }

        /// <summary>
        /// KregKommentar ignores its own KregOmgivningsData collection in JSON, so comments are
        /// serialized only from this side.
        /// </summary>
        public virtual ICollection<KregKommentar> KregKommentarer { get; set; }
        public virtual ICollection<KregOmgivningsDataParameter> KregOmgivningsDataParametrar { get; set; }
        public virtual ICollection<KregOmgivningsRedskapSkada> KregOmgivningsRedskapSkador { get; set; }
        public virtual ICollection<KregOmgivningsStorning> KregOmgivningsStorningar { get; set; }
        public virtual ICollection<KregOmgivningsSubstrat> KregOmgivningsSubstrat { get; set; }
        public virtual ICollection<KregOmgivningsVegetation> KregOmgivningsVegetation { get; set; }
        #endregion Navigation properties
    }
}
