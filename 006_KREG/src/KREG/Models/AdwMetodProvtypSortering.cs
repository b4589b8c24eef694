/*
 * One row of ADW_METOD_PROVTYP_SORTERING, giving one sample type its Sortering within one method.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace KREG.Models
{
    /// <summary>
    /// Motsvarar tabellen ADW_METOD_PROVTYP_SORTERING i kregs databas
    /// </summary>
    public class AdwMetodProvtypSortering
    {
        /// <summary>
        /// The class has no Id property of its own; the method id and sample type id together
        /// identify the row.
        /// </summary>
        public int AdwIndMetoddId { get; set; }
        public int AdwIndProvtypId { get; set; }
        public int Sortering { get; set; }

        //Navigation properties
        [JsonIgnore]
        public virtual AdwMetodind AdwMetodind { get; set; }
        [JsonIgnore]
        public virtual AdwIndProvtyp AdwIndProvtyp { get; set; }
    }
}
