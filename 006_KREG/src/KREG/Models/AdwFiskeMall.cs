using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace KREG.Models
{
    /// <summary>
    /// Motsvarar tabellen ADW_FISKEMALL i kregs databas
    /// </summary>
    public class AdwFiskeMall
    {
        public int Id { get; set; }
        public string Namn { get; set; }
        public string Mall { get; set; }
        public int AreaId { get; set; }
        public string MimeType { get; set; }
        /// <summary>
        /// Non-nullable, so an unset value stays DateTime.MinValue.
        /// </summary>
        public DateTime UpDateTime { get; set; }
        public int PersId { get; set; }
        public string Info { get; set; }
        public string Malltyp { get; set; }
        public int MallTypNr { get; set; }

        //Navigation properties
        [JsonIgnore]
        public virtual AdwPerson AdwPersonCreator { get; set; }

        [JsonIgnore]
        public virtual AdwArea AdwArea { get; set; }
        /// <summary>
        /// Unlike the other navigation properties here, this collection has no JsonIgnore, so its
        /// KregFiske records are written into this template's JSON output.
        /// </summary>
        public virtual ICollection<KregFiske> KregFisken { get; set; }

        [JsonIgnore]
        public virtual ICollection<KregSammansattUndersokning> KregSammansattUndersokningar { get; set; }

        /// <summary>
        /// Starting both collections empty means a newly built template can have items added
        /// without a null check.
        /// </summary>
        public AdwFiskeMall()
        {
            KregFisken = new List<KregFiske>();
            KregSammansattUndersokningar = new List<KregSammansattUndersokning>();
        }

    }
}
