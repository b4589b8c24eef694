using Newtonsoft.Json;

namespace KREG.Models
{
    /// <summary> En avvikelse som valideringen funnit för en provtyp hos en individ. </summary>
    public class KregIndividValideringsAvvikelser
    {
        public int Id { get; set; }
        public int IndividId { get; set; }
        /// <summary> FK till AdwIndProvtyp. </summary>
        public int ParameterTypId { get; set; }
        public int? ParameterSubTypId { get; set; }
        public string Avvikelse { get; set; }
        /// <summary> Regeln som gav avvikelsen. </summary>
        public string Rule { get; set; }

        [JsonIgnore]
        public virtual KregIndivid KregIndivid { get; set; }

        [JsonIgnore]
        public virtual AdwIndProvtyp AdwIndProvtyp { get; set; }
    }
}
