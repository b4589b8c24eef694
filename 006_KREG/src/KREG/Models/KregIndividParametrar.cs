using Newtonsoft.Json;
using PropertyChanged;

namespace KREG.Models
{
    /// <summary> Ett uppmätt värde för en provtyp hos en individ. </summary>
    [AddINotifyPropertyChangedInterface]
    public class KregIndividParametrar
    {
        public int Id { get; set; }
        public int IndividId { get; set; }
        /// <summary> FK till AdwIndProvtyp. </summary>
        public int ParameterTypId { get; set; }
        public decimal? ParameterTypVarde { get; set; }

        [JsonIgnore]
        public virtual KregIndivid KregIndivid { get; set; }

        [JsonIgnore]
        public virtual AdwIndProvtyp AdwIndProvtyp { get; set; }
    }
}
