/*
 * Holds one record with an integer key, two name strings, an optional class key and a class
 * string, plus three related collections. PropertyChanged weaving makes property sets raise change
 * notifications, and Newtonsoft.Json skips the collections when serializing.
 */
using Newtonsoft.Json;
using PropertyChanged;
using System;
using System.Collections.Generic;

namespace KREG.Models
{
    [AddINotifyPropertyChangedInterface]
    public class AdwVegetationArt
    {
        /// <summary>
        /// Starts every collection empty, so callers can add items without first checking for null.
        /// </summary>
        public AdwVegetationArt()
        {
            KregOmgivningsVegetation = new List<KregOmgivningsVegetation>();
            KregMostFrequentVegArts = new List<KregMostFrequentVegArts>();
            AdwVegetaionArtLista = new List<AdwVegetationArtLista>();
        }
        
        public int Id { get; set; }
        public string Namn { get; set; }
        public string NamnLatin { get; set; }
        public Nullable<int> KlassId { get; set; }
        public string KlassLatin { get; set; }

        [JsonIgnore]
        public virtual ICollection<KregOmgivningsVegetation> KregOmgivningsVegetation { get; set; }
        [JsonIgnore]
        public virtual ICollection<KregMostFrequentVegArts> KregMostFrequentVegArts { get; set; }
        [JsonIgnore]
        public virtual ICollection<AdwVegetationArtLista> AdwVegetaionArtLista { get; set; }
    }
}
