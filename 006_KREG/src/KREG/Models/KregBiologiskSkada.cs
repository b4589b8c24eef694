/*
 * Entity holding a count (Antal) for one AdwFangstyp within one KregBiologisktProv.
 */
using Newtonsoft.Json;

namespace KREG.Models
{
    public class KregBiologiskSkada
    {
        public int Id { get; set; }
        public int BiologisktProvId { get; set; }
        public int Antal { get; set; }
        public int FangtypId { get; set; }

        public virtual AdwFangstyp AdwFangstyp { get; set; }
        /// <summary>
        /// Left out of JSON, so serializing does not walk back to the parent sample.
        /// </summary>
        [JsonIgnore]
        public virtual KregBiologisktProv KregBiologisktProv { get; set; }
    }
}
