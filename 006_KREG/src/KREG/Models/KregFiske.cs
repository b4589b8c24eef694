using System.Collections.Generic;
using System;
using System.ComponentModel;
using KREG.Common.Enums;
using System.Text;
using System.ComponentModel.DataAnnotations.Schema;
using Newtonsoft.Json;

namespace KREG.Models
{
    /// <summary> Representerar ett fiske som provfiskas. </summary>
    public class KregFiske : INotifyPropertyChanged
    {
        public int Id { get; set; }

        /// <summary> Id för undersökning från KUL. </summary>
        public int? KulId { get; set; }

        /// <summary> Namn på fiske. </summary>
        public string Namn { get; set; }

        /// <summary> Om fisket liknar ett insamlingsfiske. </summary>
        public bool InsamlingsFiske { get; set; }

        /// <summary> Planerad status för fisket. </summary>
        public PlannedUndersokningStatus Status { get; set; }

        /// <summary> Typ av undersökning </summary>
        public Undersokningstyp Undersokningstyp { get; set; }

        /// <summary> Årtal för fiske. </summary>
        public int? Ar { get; set; }

        /// <summary> Anger om fiskefångsterna inte ska vägas vid undersökningen </summary>
        public bool? FangstUtanVikt { get; set; }

        /// <summary> Anger om fiskefångsterna ska registreras med fiskets vikt i gram </summary>
        public bool? FangstviktIGram { get; set; }

        /// <summary> FK till AdwArea tabellen. </summary>
        public int? AreaId { get; set; }

        /// <summary> FK till AdwSyfte tabellen.  </summary>
        public int? SyfteId { get; set; }

        /// <summary> FK till AdwArsUndersokning tabellen. </summary>
        public int? ArsundersokningId { get; set; }

        /// <summary> FK till AdwRedskap tabellen. </summary>
        public int? RedId { get; set; }

        /// <summary> FK till AdwRedskapsgrundtyp tabellen. </summary>
        public int? RedgrundtypId { get; set; }

        /// <summary> FK till ADW_Redskapsdetaljniva tabellen. </summary>
        public int? RedskapsdetaljnivaId { get; set; }

        /// <summary> FK till Adw_Lgrstd tabellen. </summary>
        public int? LgrstdId { get; set; }

        /// <summary> Out-namn som fasta grejs. </summary>
        public bool? Sjukkontroll { get; set; }

        /// <summary> Out-namn som fasta grejs. </summary>
        public bool? Redskapsskada { get; set; }

        /// <summary> Out-namn som fasta grejs. </summary>
        public bool? Storning { get; set; }

        /// <summary> Out-namn som fasta grejs. </summary>
        public bool? Substrat { get; set; }

        /// <summary> Out-namn som fasta grejs. </summary>
        public bool? Vegetation { get; set; }

        /// <summary> Out-namn som fasta grejs. </summary>
        public bool? UpprepadeProv { get; set; }

        /// <summary> FK till AdwProg tabellen. </summary>
        public int? ProgId { get; set; }

        /// <summary> FK till AdwFisketyp tabellen. </summary>
        public int? FisketypId { get; set; }

        /// <summary> FK till AdwTidtyp tabellen. </summary>
        public int? TidtypId { get; set; }

        /// <summary> FK till AdwUpphovsratt tabellen. </summary>
        public int? UpphovsrattId { get; set; }

        /// <summary> FK till AdwUndersokplan tabellen. </summary>
        public int? UplanId { get; set; }

        /// <summary> Kontrollant. </summary>
        public int? AdwPersonKontrollantId { get; set; }

        /// <summary> Yrkesfiskare. </summary>
        public int? AdwPersonYrkesfiskareId { get; set; }

        public int? AdwFiskeMallId { get; set; }

        /// <summary> Vilken person som planerat fisket. </summary>
        public int PlaneratAvPersonId { get; set; }

        /// <summary> Programversionen som användes när fisket skapades. </summary> 
        public string PlaneradMedVersion { get; set; }

        /// <summary>Representerar en JSON sträng genererad av objektet i fiskplanen.</summary>
        public string FiskeJson { get; set; }

        #region Navigation properties
        /// <summary>
        /// The collections are not ignored and are serialized together with the survey.
        /// </summary>
        public virtual ICollection<KregIndividProv> KregIndividProver { get; set; }
        public virtual ICollection<KregKommentar> KregKommentarer { get; set; }
        public virtual ICollection<KregObservation> KregObservationer { get; set; }
        public virtual ICollection<KregResa> KregResor { get; set; }
        public virtual ICollection<KregOmgivningsLista> KregOmgivningsLista { get; set; }
        public virtual ICollection<KregFiskeSammanasattUndersokning> KregFiskeSamannasattUndersokning { get; set; }
        public virtual ICollection<KregTotalmalbild> KregTotalmalbilder { get; set; }
        public virtual ICollection<KregLog> KregLog { get; set; }

        /// <summary>
        /// Lookup navigations are left out of JSON, so a serialized survey holds only the matching
        /// FK ids.
        /// </summary>
        [JsonIgnore]
        public virtual AdwArea AdwArea { get; set; }

        [JsonIgnore]
        public virtual AdwFisketyp AdwFisketyp { get; set; }

        [JsonIgnore]
        public virtual AdwLangdstandard AdwLangdstandard { get; set; }

        [JsonIgnore]
        public virtual AdwPerson AdwPersonUpphovsrätt { get; set; }

        [JsonIgnore]
        public virtual AdwProgram AdwProgram { get; set; }

        [JsonIgnore]
        public virtual AdwRedskap AdwRedskap { get; set; }

        [JsonIgnore]
        public virtual AdwRedskapsdetaljniva AdwRedskapsdetaljniva { get; set; }

        [JsonIgnore]
        public virtual AdwRedskapsgrundtyp AdwRedskapsgrundtyp { get; set; }

        [JsonIgnore]
        public virtual AdwSyfte AdwSyfte { get; set; }

        [JsonIgnore]
        public virtual AdwArsUndersokning AdwArsUndersokning { get; set; }

        [JsonIgnore]
        public virtual AdwTidtyp AdwTidtyp { get; set; }

        [JsonIgnore]
        public virtual AdwUndersokplan AdwUndersokplan { get; set; }

        [JsonIgnore]
        public virtual AdwPerson AdwPersonKontrollant { get; set; }

        [JsonIgnore]
        public virtual AdwPerson AdwPersonYrkesfiskare { get; set; }

        /// <summary>
        /// Unlike the lookups, this navigation has no JsonIgnore, so the quality form is written to
        /// JSON with the survey.
        /// </summary>
        public virtual KregKvalitetsblankettFiske KregKvalitetsblankett { get; set; }

        [JsonIgnore]
        public virtual AdwFiskeMall AdwFiskeMall { get; set; }

        [JsonIgnore]
        public virtual AdwPerson AdwPlaneratAvPerson { get; set; }

        #endregion Navigation properties

        #region Adw_FisketypAdw_Redskap
        /// <summary>
        /// Not stored in the database, but written to JSON. The JSON carries the selected catch
        /// types as ids, while the AdwFangsttyper objects below are ignored.
        /// </summary>
        [NotMapped]
        public List<int> AdwFangsttyperIds { get; set; }

        [JsonIgnore]
        public virtual ICollection<AdwFangstyp> AdwFangsttyper { get; set; }
        #endregion

        /// <summary>
        /// Computed, not stored in the database. It has no JsonIgnore, so it is still written to
        /// JSON. With Namn "X" and Ar 5 it gives "X, 5". A null Namn or Ar appends nothing, so a
        /// missing year gives "X, ".
        /// </summary>
        [NotMapped]
        public string FiskeIdentifiering
        {
            get
            {
                var s = new StringBuilder();
                // StringBuilder.Append writes nothing for a null string or a null Ar, so the
                // getter never throws.
                s.Append(Namn);
                s.Append(", ");
                s.Append(Ar);
                return s.ToString();
            }
        }

        /// <summary>
        /// New surveys start planned, with every yes/no setting set to an explicit false rather
        /// than null. Every collection starts empty, so items can be added without a null check.
        /// </summary>
        public KregFiske()
        {
            Status = PlannedUndersokningStatus.Planerad;
            Sjukkontroll = false;
            Redskapsskada = false;
            Storning = false;
            UpprepadeProv = false;
            Vegetation = false;
            Substrat = false;
            InsamlingsFiske = false;
            FangstviktIGram = false;
            FangstUtanVikt = false;
            KregIndividProver = new List<KregIndividProv>();
            KregObservationer = new List<KregObservation>();
            KregResor = new List<KregResa>();
            KregKommentarer = new List<KregKommentar>();
            KregOmgivningsLista = new List<KregOmgivningsLista>();
            AdwFangsttyper = new List<AdwFangstyp>();
            // This list and AdwFangsttyper both start empty, and this class does nothing to keep
            // them in step.
            AdwFangsttyperIds = new List<int>();
            KregFiskeSamannasattUndersokning = new List<KregFiskeSammanasattUndersokning>();
            KregTotalmalbilder = new List<KregTotalmalbild>();
            KregLog = new List<KregLog>();
        }

        /// <summary>
        /// PropertyChanged.Fody raises this event from the woven property setters. NonSerialized
        /// keeps the subscribed views out of binary serialization of the survey.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;
    }
}
