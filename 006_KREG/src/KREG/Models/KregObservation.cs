using System.Collections.Generic;
using Newtonsoft.Json;
using PropertyChanged;

namespace KREG.Models
{
    /// <summary> Representerar en observationspunkt (station) i ett fiske. </summary>
    [AddINotifyPropertyChangedInterface]
    public class KregObservation
    {
        public KregObservation()
        {
            KregReseObservation = new List<KregReseObservation>();
            KregUndanlagdaLangdklasser = new List<KregUndanlagdaLangdklasser>();
        }

        public int Id { get; set; }
        /// <summary> FK till AdwStation; null för en punkt utan station. </summary>
        public int? StnId { get; set; }
        public string Namn { get; set; }
        public int? Nr { get; set; }
        public string LongitudGradMinut { get; set; }
        public string LatitudGradMinut { get; set; }
        public decimal? LatitudDecimalGrader { get; set; }
        public decimal? LongitudDecimalGrader { get; set; }
        /// <summary> FK till AdwFangstomrade. </summary>
        public int FangomradeId { get; set; }
        public int FiskeId { get; set; }
        /// <summary> Skilt från 0 för en representativ punkt. </summary>
        public int ReprPunkt { get; set; }

        #region Navigation properties
        [JsonIgnore]
        public virtual AdwStation AdwStation { get; set; }

        [JsonIgnore]
        public virtual KregFiske KregFiske { get; set; }

        [JsonIgnore]
        public virtual AdwFangstomrade AdwFangstomrade { get; set; }

        /// <summary> The observation's visits on each trip; one per trip that visited it. </summary>
        [JsonIgnore]
        public virtual ICollection<KregReseObservation> KregReseObservation { get; set; }

        [JsonIgnore]
        public virtual ICollection<KregUndanlagdaLangdklasser> KregUndanlagdaLangdklasser { get; set; }
        #endregion Navigation properties
    }
}
