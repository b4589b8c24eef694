/*
 * Entity for one analysis batch that links an AdwPerson, an optional AdwKonserveringsmetod and a
 * set of KregIndivid rows, each reference held as a foreign-key id next to a navigation property.
 */
namespace KREG.Models
{
    using Newtonsoft.Json;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations.Schema;

    using KREG.Common;

    public class KregBatch
    {
        public KregBatch()
        {
            // Starts with an empty list, so individuals can be added to a new batch without a null
            // check.
            this.KregIndivider = new List<KregIndivid>();
        }

        public int Id { get; set; }
        public System.DateTime AnalysDatum { get; set; }
        public int IndividprovId { get; set; }
        public Nullable<int> KonserveringsmetodId { get; set; }
        public int PersId { get; set; }
        public bool Avslutad { get; set; }
        public Nullable<decimal> YrkesfiskadTotalvikt { get; set; }
        public Nullable<decimal> YrkesfiskadStickprovsvikt { get; set; }
        public int ReseObservationId { get; set; }

        public virtual AdwKonserveringsmetod AdwKonserveringsmetod { get; set; }
        public virtual AdwPerson AdwPerson { get; set; }
        /// <summary>
        /// Left out of JSON output, so serializing a batch does not also serialize all of its
        /// individuals.
        /// </summary>
        [JsonIgnore]
        public virtual ICollection<KregIndivid> KregIndivider { get; set; }

        /// <summary>
        /// Computed on read and not stored as a column; it formats AnalysDatum with the current
        /// culture's short date pattern and drops the time part.
        /// </summary>
        [NotMapped]
        public string DateNoTimeAnalys
        {
            get { return this.AnalysDatum.ToShortDateString(); }
        }
    }
}
