using Newtonsoft.Json;
using PropertyChanged;

namespace KREG.Models
{
    /// <summary> Totalt antal individer att provta för en art i ett fiske, inom längdklasserna MinKlass till MaxKlass. </summary>
    [AddINotifyPropertyChangedInterface]
    public class KregTotalmalbild
    {
        public int Id { get; set; }
        /// <summary> FK till AdwArtbestamning. </summary>
        public int ArtId { get; set; }
        public int MinKlass { get; set; }
        /// <summary> Null betyder en enda längdklass, MinKlass. </summary>
        public int? MaxKlass { get; set; }
        public int Antal { get; set; }
        public int FiskeId { get; set; }

        [JsonIgnore]
        public virtual AdwArtbestamning AdwArtbestamning { get; set; }

        [JsonIgnore]
        public virtual KregFiske KregFiske { get; set; }
    }
}
