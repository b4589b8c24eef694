/*
 * Entity for an individual sample type: name, unit, info, analysis and spec text, and an optional
 * sort position. Its target images, method links and per-method sortings are serialized with it.
 * Individual parameters, validation deviations and species weights are kept out of JSON.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace KREG.Models
{
    /// <summary>
    /// Motsvarar tabellen ADW_INDPROVTYP i kregs databas
    /// </summary>
    public class AdwIndProvtyp
    {
        public int Id { get; set; }
        public string Namn { get; set; }
        public string Enhet { get; set; }
        public string Info { get; set; }
        public string Analys { get; set; }
        public string Spec { get; set; }
        public int? Sortering { get; set; }

        //Navigation properties
        public virtual ICollection<AdwIndProvMalbild> AdwIndProvMalbilder { get; set; }
        public virtual ICollection<AdwMetodind> AdwMetodindivider { get; set; }

        public virtual ICollection<AdwMetodProvtypSortering> AdwMetodProvtypSorteringar {get; set;}

        [JsonIgnore]
        public virtual ICollection<KregIndividParametrar> KregIndividParametrarar { get; set; }

        [JsonIgnore]
        public virtual ICollection<KregIndividValideringsAvvikelser> KregIndividValideringsfel { get; set; }

        [JsonIgnore]
        public virtual ICollection<AdwArtvikt> AdwArtVikter { get; set; }

        /// <summary>
        /// New instances start with empty lists for the method links, target images, method
        /// sortings and species weights, so items can be added to these without a null check.
        /// </summary>
        public AdwIndProvtyp()
        {
            AdwMetodindivider = new List<AdwMetodind>();
            AdwIndProvMalbilder = new List<AdwIndProvMalbild>();
            AdwMetodProvtypSorteringar = new List<AdwMetodProvtypSortering>();
            AdwArtVikter = new List<AdwArtvikt>();
        }

    }
}
