using KREG.Common.Enums;
using Newtonsoft.Json;
using PropertyChanged;

namespace KREG.Models
{
    /// <summary> Ett uppmätt värde för en omgivningsdatatyp i en omgivningsdatapost. </summary>
    [AddINotifyPropertyChangedInterface]
    public class KregOmgivningsDataParameter
    {
        public int Id { get; set; }
        public int OmgivningsdataId { get; set; }
        /// <summary> FK till AdwOmgivningsdatatyp. </summary>
        public int OmgdtypId { get; set; }
        public decimal? Varde { get; set; }
        public ProvStatus? Status { get; set; }

        [JsonIgnore]
        public virtual AdwOmgivningsdatatyp AdwOmgivningsdatatyp { get; set; }

        [JsonIgnore]
        public virtual KregOmgivningsData KregOmgivningsData { get; set; }
    }
}
