using Newtonsoft.Json;
using System.Collections.Generic;

namespace KREG.Models
{
    /// <summary>
    /// Motsvarar tabellen ADW_ARTBESTAMNING i kregs databas
    /// </summary>
    public class AdwArtbestamning
    {
        public int ArtbestId { get; set; }
        public string ArtbestKod { get; set; }
        public string ArtbestNamn { get; set; }
        public string ArtLatin { get; set; }
        public string Slakte { get; set; }
        public string FamNamn { get; set; }
        public string OrdnNamn { get; set; }
        public string KlassNamn { get; set; }
        public decimal? ArtbestMinlangd { get; set; }
        public decimal? ArtbestMaxlangd { get; set; }
        public decimal? ArtbestMinvikt { get; set; }
        public decimal? ArtbestMaxvikt { get; set; }
        public decimal? ArtbestFaktora { get; set; }
        public decimal? ArtbestFaktorb { get; set; }
        public string ArtbestUrsprNamn { get; set; }
        public decimal? ArtbestStartlangd { get; set; }
        public int? ArtbestMinlangdMm { get; set; }
        public decimal? ArtbestStopplangd { get; set; }
        public decimal? ViktKompensationsFaktor { get; set; }

        /// <summary>
        /// Sortering bland standardarterna, satt vid import; null för arter utanför standardlistan.
        /// </summary>
        public int? ArtDefaultOrder { get; set; }

        //Navigation properties
        /// <summary>
        /// Back-references are left out of JSON, so serialising a row does not pull in every row
        /// that refers to it.
        /// </summary>
        [JsonIgnore]
        public virtual ICollection<AdwArtlista> AdwArtListor { get; set; }

        [JsonIgnore]
        public virtual ICollection<AdwArtvikt> AdwArtVikter { get; set; }

        [JsonIgnore]
        public virtual ICollection<KregBifangst> KregBifangsts { get; set; }

        [JsonIgnore]
        public virtual ICollection<KregBiologisktProv> KregBiologiskaProver { get; set; }

        [JsonIgnore]
        public virtual ICollection<KregIndividProv> KregIndividProver { get; set; }

        [JsonIgnore]
        public virtual ICollection<KregMostFrequentArts> KregMostSelectedArter { get; set; }

        [JsonIgnore]
        public virtual ICollection<KregTotalmalbild> KregTotalmalbilder { get; set; }

        [JsonIgnore]
        public virtual ICollection<KregUndanlagdaLangdklasser> KregUndanlagdaLangdklasser { get; set; }

        /// <summary>
        /// Collections start empty so rows can be added without a null check.
        /// </summary>
        public AdwArtbestamning()
        {
            AdwArtListor = new List<AdwArtlista>();
            AdwArtVikter = new List<AdwArtvikt>();
            KregBifangsts = new List<KregBifangst>();
            KregBiologiskaProver = new List<KregBiologisktProv>();
            KregIndividProver = new List<KregIndividProv>();
            KregMostSelectedArter = new List<KregMostFrequentArts>();
            KregTotalmalbilder = new List<KregTotalmalbild>();
            KregUndanlagdaLangdklasser = new List<KregUndanlagdaLangdklasser>();
        }
    }
}
