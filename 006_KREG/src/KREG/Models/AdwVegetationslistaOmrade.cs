/*
 * Holds one record with an integer key and two strings, plus a collection of AdwVegetationArtLista
 * items that is left out of JSON output; property sets raise change notifications.
 */
using Newtonsoft.Json;
using PropertyChanged;
using System.Collections.Generic;

namespace KREG.Models
{
    [AddINotifyPropertyChangedInterface]
    public class AdwVegetationslistaOmrade
    {
        public AdwVegetationslistaOmrade()
        {
            AdwVegetaionArtLista = new List<AdwVegetationArtLista>();
        }
        
        public int Id { get; set; }
        public string Omrade { get; set; }
        public string Info { get; set; }

        [JsonIgnore]
        public virtual ICollection<AdwVegetationArtLista> AdwVegetaionArtLista { get; set; }
    }
}
