using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using KREG.Common.Enums;
using Newtonsoft.Json;
using PropertyChanged;

namespace KREG.Models
{
    /// <summary> Representerar en individ i ett individprov, tillhörande en batch. </summary>
    [AddINotifyPropertyChangedInterface]
    public class KregIndivid : ICloneable
    {
        /// <summary>
        /// Child collections start empty so parameters, diseases and comments can be added at once.
        /// </summary>
        public KregIndivid()
        {
            KregKommentarer = new List<KregKommentar>();
            KregIndividParametrar = new List<KregIndividParametrar>();
            KregIndividSjuka = new List<KregIndividSjuk>();
            KregIndividValideringsAvvikelser = new List<KregIndividValideringsAvvikelser>();
        }

        public int Id { get; set; }
        public int IndividprovId { get; set; }
        /// <summary> FK till KregBatch; varje individ hör till en batch. </summary>
        public int BatchId { get; set; }
        public int? LopNummer { get; set; }
        public int? GonadStatusId { get; set; }
        public bool? Additiv { get; set; }
        /// <summary> Additiva individer delar huvudindividens Guid. </summary>
        public Guid Guid { get; set; }
        public bool? DefaultAldersstrukturKombinationAccepted { get; set; }
        public AldersstrukturKombination? AldersstrukturKombination { get; set; }
        public Kon? Kon { get; set; }
        public ProvStatus Status { get; set; }

        /// <summary> Visningsflaggor för individlistan; lagras inte. </summary>
        [NotMapped]
        public bool? HasIndivdAvvikelseVikt { get; set; }

        [NotMapped]
        public bool? KommentarExists { get; set; }

        #region Navigation properties
        [JsonIgnore]
        public virtual KregBatch KregBatch { get; set; }

        [JsonIgnore]
        public virtual KregIndividProv KregIndividProv { get; set; }

        [JsonIgnore]
        public virtual AdwGonadstatus AdwGonadstatus { get; set; }

        public virtual ICollection<KregKommentar> KregKommentarer { get; set; }
        public virtual ICollection<KregIndividParametrar> KregIndividParametrar { get; set; }
        public virtual ICollection<KregIndividSjuk> KregIndividSjuka { get; set; }
        public virtual ICollection<KregIndividValideringsAvvikelser> KregIndividValideringsAvvikelser { get; set; }
        #endregion Navigation properties

        /// <summary>
        /// Shallow copy: the clone shares the navigation properties and collections of the original.
        /// </summary>
        public object Clone()
        {
            return MemberwiseClone();
        }
    }
}
