/*
 * Model of one biological sample within a trip observation, with nullable weight and count fields
 * and child collections of length classes, diseases, injuries and comments. The PropertyChanged
 * attribute has the Fody weaver add INotifyPropertyChanged to every property setter. The
 * constructor creates the collections, and the parent and lookup references are kept out of JSON.
 */
using KREG.Common.Enums;
using Newtonsoft.Json;
using PropertyChanged;
using System.Collections.Generic;

namespace KREG.Models
{
    [AddINotifyPropertyChangedInterface]
    public class KregBiologisktProv
    {
        public int Id { get; set; }
        public int ReseObservationId { get; set; }
        public int? RedskapDetaljId { get; set; }
        public int ArtId { get; set; }
        public decimal? Provvikt { get; set; }
        public int? Stickprov { get; set; }
        public bool? ViktArberaknad { get; set; }
        public ProvStatus Status { get; set; }
        public int FangsttypId { get; set; }
        public decimal? Totalvikt { get; set; }
        public int? Totalantal { get; set; }

        /* Relations */
        [JsonIgnore]
        public string RedDetNamn_incHela
        {
            get
            {
                // Tests the loaded navigation object, not RedskapDetaljId, so an unloaded relation
                // also yields "Hela".
                if (AdwRedskapDetalj != null)
                {
                    return AdwRedskapDetalj.ReddetNamn;
                }
                else
                {
                    return "Hela";
                }
            }
        }
        /// <summary>
        /// These child collections have no JsonIgnore and are serialized with the sample.
        /// </summary>
        public virtual ICollection<KregBiologiskLangdklass> KregBiologiskLangdklass { get; set; }
        public virtual ICollection<KregBiologisktSjuk> KregBiologisktSjuka { get; set; }
        public virtual ICollection<KregBiologiskSkada> KregBiologisktSkada { get; set; }
        public virtual ICollection<KregKommentar> KregKommentarer { get; set; }

        /// <summary>
        /// Kept out of JSON, so the parent and lookups travel only as the ids above.
        /// </summary>
        [JsonIgnore]
        public virtual KregReseObservation KregReseObservation { get; set; }
        [JsonIgnore]
        public virtual AdwArtbestamning AdwArtbestamning { get; set; }
        [JsonIgnore]
        public virtual AdwRedskapsdetalj AdwRedskapDetalj { get; set; }
        [JsonIgnore]
        public virtual AdwFangstyp AdwFangstyp { get; set; }

        /// <summary>
        /// Starting with empty lists lets callers add children without null checks.
        /// </summary>
        public KregBiologisktProv()
        {
            KregBiologisktSjuka = new List<KregBiologisktSjuk>();
            KregBiologiskLangdklass = new List<KregBiologiskLangdklass>();
            KregBiologisktSkada = new List<KregBiologiskSkada>();
            KregKommentarer = new List<KregKommentar>();
        }
    }
}
