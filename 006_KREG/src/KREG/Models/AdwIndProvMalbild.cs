/*
 * Entity model holding optional id links to a type record and a kon record, a length-class range
 * with a required lower bound and a nullable upper bound, a count and text fields, plus virtual
 * navigation properties to those records and to two related collections.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;

namespace KREG.Models
{
    public class AdwIndProvMalbild
    {
        public int Id { get; set; }
        public int? AdwIndProvtypId { get; set; }
        public int? KonId { get; set; }
        public decimal MinLangdklass { get; set; }
        public decimal? MaxLangdklass { get; set; }
        public int AntalIndivider { get; set; }
        public string Intervall { get; set; }
        public string Beroende { get; set; }
        public string Info { get; set; }
        public string Enhet { get; set; }

        public virtual AdwKon AdwKon { get; set; }
        public virtual AdwIndProvtyp AdwIndProvtyp { get; set; }
        public virtual ICollection<AdwMetodind> AdwMetodindivider { get; set; }
        public virtual ICollection<KregMalbild> KregMalbilder { get; set; }

        public AdwIndProvMalbild()
        {
            // Starting with an empty list lets code add to AdwMetodindivider on a new instance
            // without a null check; KregMalbilder is not initialised here.
            AdwMetodindivider = new List<AdwMetodind>();
        }
    }
}
