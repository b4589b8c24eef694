/*
 * Two entity classes keep their related rows' keys as plain integers next to virtual navigation
 * properties. Every navigation property carries [JsonIgnore], so Newtonsoft.Json writes only the
 * ids, counts, names, flags and enum, and leaves the related objects out of the JSON.
 */
using System.ComponentModel.DataAnnotations.Schema;
using KREG.Common.Enums;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace KREG.Models
{
    public class KregUndanlagdaLangdklasser
    {
        public int Id { get; set; }

        public int ResaId { get; set; }

        public int ArtId { get; set; }

        public int ObservationId { get; set; }

        public int Langdklass { get; set; }

        public int Antal { get; set; }

        public UndanlagdaLangdklasserEnhet UndanlagdaLangdklasserEnhet { get; set; }

        [JsonIgnore]
        public virtual AdwArtbestamning AdwArtbestamning { get; set; }

        [JsonIgnore]
        public virtual KregObservation KregObservation { get; set; }

        [JsonIgnore]
        public virtual KregResa KregResa { get; set; }
    }

    /// <summary>
    /// SammansattUndersokningKulId, SammansattUndersokningNamn and SammansattUndersokningAr are
    /// plain columns, so these values still reach the JSON even though the
    /// KregSammansattUndersokning navigation is ignored.
    /// </summary>
    public class KregFiskeSammanasattUndersokning
    {
        public int FiskeId { get; set; }

        public int SammansattUndersokningId { get; set; }

        public int SammansattUndersokningKulId { get; set; }

        public string SammansattUndersokningNamn { get; set; }

        public int SammansattUndersokningAr { get; set; }

        public bool Additiv { get; set; }

        [JsonIgnore]
        public virtual KregFiske KregFiske { get; set; }

        [JsonIgnore]
        public virtual KregSammansattUndersokning KregSammansattUndersokning { get; set; }
    }
}
