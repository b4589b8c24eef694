/*
 * Stores three integer counts for one Langdklass value of a KregBiologisktProv, held by
 * BiologisktProvId; the parent object is left out of JSON, so only ids and counts serialize.
 */
using Newtonsoft.Json;
using PropertyChanged;

namespace KREG.Models
{
    [AddINotifyPropertyChangedInterface]
    public class KregBiologiskLangdklass
    {
        public int Id { get; set; }
        public int Langdklass { get; set; }
        public int BiologisktProvId { get; set; }
        public int Antal { get; set; }
        public int AntalUndanlagda { get; set; }
        public int AntalSjuk { get; set; }

        [JsonIgnore]
        public virtual KregBiologisktProv KregBiologisktProv { get; set; }
    }
}
