/*
 * Holds one substrate entry of an environment record, linking it by OmgDataId and SubstratTypId
 * with a Tackningsgrad value; the woven PropertyChanged interface raises change notifications from
 * its setters.
 */
using Newtonsoft.Json;
using PropertyChanged;

namespace KREG.Models
{
    [AddINotifyPropertyChangedInterface]
    public class KregOmgivningsSubstrat
    {

        public KregOmgivningsSubstrat()
        {
        }

        public int Id { get; set; }
        public int OmgDataId { get; set; }
        public int SubstratTypId { get; set; }
        public int Tackningsgrad { get; set; }

        /// <summary>
        /// Newtonsoft.Json skips both references, so serialized output carries only the integer
        /// keys and Tackningsgrad.
        /// </summary>
        [JsonIgnore]
        public virtual KregOmgivningsData KregOmgivningsData { get; set; }

        [JsonIgnore]
        public virtual AdwOmgivningsdatatyp SubstratTyp { get; set; }
    }
}
