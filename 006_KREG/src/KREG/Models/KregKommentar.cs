using System;
using System.Collections.Generic;
using KREG.Common.Enums;
using Newtonsoft.Json;

namespace KREG.Models
{
    /// <summary>
    /// En kommentar knuten till ett fiske, en resa, ett prov eller en kvalitetsblankett. Kopplingen
    /// går via kopplingstabellerna; ParentTable och ParentId anger var den skrevs.
    /// </summary>
    public class KregKommentar
    {
        public KregKommentar()
        {
            KregResor = new List<KregResa>();
            KregOmgivningsData = new List<KregOmgivningsData>();
            KregBiologiskaProver = new List<KregBiologisktProv>();
            KregFisken = new List<KregFiske>();
            KregIndivider = new List<KregIndivid>();
            KregIndividProver = new List<KregIndividProv>();
            KregKvalitetsblankettFisken = new List<KregKvalitetsblankettFiske>();
            KregKvalitetsblankettSammansattaUndersokningar = new List<KregKvalitetsblankettSammansattUndersokning>();
            KregSammansattaUndersokningsar = new List<KregSammansattUndersokning>();
        }

        public int Id { get; set; }
        /// <summary> Id för kommentaren i KUL. </summary>
        public int KulId { get; set; }
        public int ParentId { get; set; }
        public string ParentTable { get; set; }
        public string Kommentar { get; set; }
        public DateTime Datum { get; set; }
        /// <summary> FK till AdwPerson, den som skrev kommentaren. </summary>
        public int PersId { get; set; }
        public KommentarSubTyp? KonKommentarSubTyp { get; set; }

        #region Navigation properties
        /// <summary>
        /// Everything a comment is linked to is left out of JSON, since the owners serialize their
        /// comments themselves.
        /// </summary>
        [JsonIgnore]
        public virtual AdwPerson AdwPerson { get; set; }

        [JsonIgnore]
        public virtual ICollection<KregResa> KregResor { get; set; }

        [JsonIgnore]
        public virtual ICollection<KregOmgivningsData> KregOmgivningsData { get; set; }

        [JsonIgnore]
        public virtual ICollection<KregBiologisktProv> KregBiologiskaProver { get; set; }

        [JsonIgnore]
        public virtual ICollection<KregFiske> KregFisken { get; set; }

        [JsonIgnore]
        public virtual ICollection<KregIndivid> KregIndivider { get; set; }

        [JsonIgnore]
        public virtual ICollection<KregIndividProv> KregIndividProver { get; set; }

        [JsonIgnore]
        public virtual ICollection<KregKvalitetsblankettFiske> KregKvalitetsblankettFisken { get; set; }

        [JsonIgnore]
        public virtual ICollection<KregKvalitetsblankettSammansattUndersokning> KregKvalitetsblankettSammansattaUndersokningar { get; set; }

        [JsonIgnore]
        public virtual ICollection<KregSammansattUndersokning> KregSammansattaUndersokningsar { get; set; }
        #endregion Navigation properties
    }
}
