/*
 * Count of fish in one length class showing one disease, linked to its sample by BiologisktProvId.
 */
using Newtonsoft.Json;

namespace KREG.Models
{
    public class KregBiologisktSjuk
    {
        public int Id { get; set; }
        public int BiologisktProvId { get; set; }
        public int SjukId { get; set; }
        public decimal Langdklass { get; set; }
        public int Antal { get; set; }

        /* Relations */
        public virtual AdwSymptomsjukdom AdwSymptomsjukdom { get; set; }
        [JsonIgnore]
        public virtual KregBiologisktProv KregBiologisktProv { get; set; }
    }
}
