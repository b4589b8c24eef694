/*
 * Two entity shapes hang optional references off one environment-data record through
 * OmgivningsdataId: one holds nullable detail, damage-type and cause ids, the other nullable
 * detail and disturbance ids. Their virtual navigation properties carry [JsonIgnore], so
 * Newtonsoft serialization writes only the id columns and the boolean flag.
 */
using Newtonsoft.Json;

namespace KREG.Models
{
    public class KregOmgivningsRedskapSkada
    {
        public int Id { get; set; }
        public int OmgivningsdataId { get; set; }
        /// <summary>
        /// A null id means the row names no such reference; Id and OmgivningsdataId are the only
        /// required ints.
        /// </summary>
        public int? RedskapsdetaljId { get; set; }
        public int? SkadetypId { get; set; }
        public int? OrsakId { get; set; }
        public bool HelaRedskapet { get; set; }

        // Navigation properties with JSON attributes
        [JsonIgnore]
        public virtual AdwOrsak AdwOrsak { get; set; }
        [JsonIgnore]
        public virtual AdwSkadetyp AdwSkadetyp { get; set; }
        [JsonIgnore]
        public virtual AdwRedskapsdetalj AdwRedskapsdetalj { get; set; }
        [JsonIgnore]
        public virtual KregOmgivningsData KregOmgivningsData { get; set; }
    }

    public class KregOmgivningsStorning
    {
        public int Id { get; set; }
        public int OmgivningsdataId { get; set; }
        public int? RedskapsdetaljId { get; set; }
        /// <summary>
        /// As in the damage class, the detail and type ids may be null.
        /// </summary>
        public int? StorningId { get; set; }
        public bool HelaRedskapet { get; set; }

        // Navigation properties with JSON attributes
        [JsonIgnore]
        public virtual AdwStorningstyp AdwStorningstyp { get; set; }
        [JsonIgnore]
        public virtual AdwRedskapsdetalj AwdRedskapsdetalj { get; set; }
        [JsonIgnore]
        public virtual KregOmgivningsData KregOmgivningsData { get; set; }
    }

}
