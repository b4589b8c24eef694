using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;

namespace KREG.Models
{
    /// <summary>
    /// Motsvarar tabellen ADW_PERSON i kregs databas
    /// </summary>
    public class AdwPerson
    {
        public int PersId { get; set; }
        public string PersFnamn { get; set; }
        public string PersEnamn { get; set; }
        public DateTime? PersSenastaktiv { get; set; }
        public string PersAnvid { get; set; }
        /// <summary>
        /// "J" when the person can be chosen.
        /// </summary>
        public string Tillganglig { get; set; }

        /// <summary>
        /// First and last name for display; null when the person has neither. Not stored.
        /// </summary>
        [NotMapped]
        public string FullstandigtNamn => PersFnamn == null && PersEnamn == null ? null : $"{PersFnamn} {PersEnamn}".Trim();

        //Navigation properties
        /// <summary>
        /// Roles, linked many-to-many through ADW_ROLLPERSON.
        /// </summary>
        [JsonIgnore]
        public virtual ICollection<AdwRoll> AdwRolls { get; set; }

        /// <summary>
        /// Back-references are left out of JSON, so serialising a person does not pull in
        /// everything the person has made or checked.
        /// </summary>
        [JsonIgnore]
        public virtual ICollection<AdwFiskeMall> AdwFiskeMallar { get; set; }

        [JsonIgnore]
        public virtual ICollection<KregBatch> KregBatches { get; set; }

        [JsonIgnore]
        public virtual ICollection<KregFiske> KregFiskenUpphovsrätt { get; set; }

        [JsonIgnore]
        public virtual ICollection<KregFiske> KregFiskenKontrollant { get; set; }

        [JsonIgnore]
        public virtual ICollection<KregFiske> KregYrkesfiskare { get; set; }

        [JsonIgnore]
        public virtual ICollection<KregFiske> KregFiskenPlaneratAvPerson { get; set; }

        [JsonIgnore]
        public virtual ICollection<KregKommentar> KregKommentarer { get; set; }

        [JsonIgnore]
        public virtual ICollection<KregKvalitetsblankettFiske> KregKvalitetsblanketterUtforare { get; set; }

        [JsonIgnore]
        public virtual ICollection<KregKvalitetsblankettSammansattUndersokning> KregKvalitetsblanketterSammansattUndersokningUtforare { get; set; }

        [JsonIgnore]
        public virtual ICollection<KregLog> KregLog { get; set; }

        [JsonIgnore]
        public virtual ICollection<KregResa> KregResor { get; set; }

        [JsonIgnore]
        public virtual ICollection<KregSammansattUndersokning> KregSammansattUndersokningarUpphovsratt { get; set; }

        [JsonIgnore]
        public virtual ICollection<KregSammansattUndersokning> KregSammansattUndersokningarKontrollant { get; set; }

        [JsonIgnore]
        public virtual ICollection<KregSammansattUndersokning> KregSammansattUndersokningPlaneratAvPerson { get; set; }

        /// <summary>
        /// Collections start empty, so roles can be added to a new person at once.
        /// </summary>
        public AdwPerson()
        {
            AdwRolls = new List<AdwRoll>();
            AdwFiskeMallar = new List<AdwFiskeMall>();
            KregBatches = new List<KregBatch>();
            KregFiskenUpphovsrätt = new List<KregFiske>();
            KregFiskenKontrollant = new List<KregFiske>();
            KregYrkesfiskare = new List<KregFiske>();
            KregFiskenPlaneratAvPerson = new List<KregFiske>();
            KregKommentarer = new List<KregKommentar>();
            KregKvalitetsblanketterUtforare = new List<KregKvalitetsblankettFiske>();
            KregKvalitetsblanketterSammansattUndersokningUtforare = new List<KregKvalitetsblankettSammansattUndersokning>();
            KregLog = new List<KregLog>();
            KregResor = new List<KregResa>();
            KregSammansattUndersokningarUpphovsratt = new List<KregSammansattUndersokning>();
            KregSammansattUndersokningarKontrollant = new List<KregSammansattUndersokning>();
            KregSammansattUndersokningPlaneratAvPerson = new List<KregSammansattUndersokning>();
        }
    }
}
