using Newtonsoft.Json;
using PropertyChanged;

namespace KREG.Models
{
    /// <summary>
    /// Målbild för ett individprov: hur många individer som provtagits mot målet i en mall, inom
    /// längdklasserna MinKlass till MaxKlass.
    /// </summary>
    [AddINotifyPropertyChangedInterface]
    public class KregMalbild
    {
        public int Id { get; set; }
        public int Provtagna { get; set; }
        public bool Uppfylld { get; set; }
        /// <summary> Om målet alls kan uppfyllas; bara sådana räknas. </summary>
        public bool Uppfyllbar { get; set; }
        public int AdwIndProvMalbildId { get; set; }
        public int KregIndividProvId { get; set; }
        public int MinKlass { get; set; }
        /// <summary> Null betyder en enda längdklass, MinKlass. </summary>
        public int? MaxKlass { get; set; }
        public string UndersokningsNamn { get; set; }
        public bool SammansattUndersokning { get; set; }

        [JsonIgnore]
        public virtual KregIndividProv KregIndividProv { get; set; }

        [JsonIgnore]
        public virtual AdwIndProvMalbild AdwIndProvMalbild { get; set; }
    }
}
