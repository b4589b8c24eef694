/*
 * Represents one trip keyed by Id with foreign keys for catch area, fishing, person and gear, plus
 * its comments, excluded length classes and observations. Reference objects are excluded from
 * JSON, while the child collections are serialized. The unmapped display strings are built from
 * Datum and the loaded AdwFangstomrade and AdwRedskap references.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using System.Text;
using Newtonsoft.Json;
using PropertyChanged;

namespace KREG.Models
{
    [AddINotifyPropertyChangedInterface]
    public class KregResa
    {
        /// <summary>
        /// The collections start empty rather than null, so callers can add children to a new trip
        /// directly.
        /// </summary>
        public KregResa()
        {
            this.KregUndanlagdaLangdklasser = new List<KregUndanlagdaLangdklasser>();
            KregKommentarer = new List<KregKommentar>();
            KregReseObservationer = new List<KregReseObservation>();
        }

        public int Id { get; set; }
        public int FangstomradeId { get; set; }
        public int FiskeId { get; set; }
        public int PersId { get; set; }
        public int RedId { get; set; }

        public DateTime Datum { get; set; }

        public virtual ICollection<KregKommentar> KregKommentarer { get; set; }
        public virtual ICollection<KregUndanlagdaLangdklasser> KregUndanlagdaLangdklasser { get; set; }
        public virtual ICollection<KregReseObservation> KregReseObservationer { get; set; }

        [JsonIgnore]
        public virtual AdwFangstomrade AdwFangstomrade { get; set; }

        [JsonIgnore]
        public virtual KregFiske KregFiske { get; set; }

        [JsonIgnore]
        public virtual AdwRedskap AdwRedskap { get; set; }

        [JsonIgnore]
        public virtual AdwPerson FaltAnsvarig { get; set; }

        /// <summary>
        /// Builds "date, area, gear" with ToShortDateString, which follows the current culture, and
        /// is not stored as a column; a missing reference leaves its part blank but keeps the
        /// separators, so a trip without AdwRedskap gives "date, area, ".
        /// </summary>
        [NotMapped]
        public string ResaIdentifiering
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                sb.Append(Datum.ToShortDateString());
                sb.Append(", ");
                if (AdwFangstomrade != null)
                {
                    sb.Append(AdwFangstomrade.FangomrNamn);
                }

                sb.Append(", ");
                if(AdwRedskap != null)
                {
                    sb.Append(AdwRedskap.Redskap);
                }
                return sb.ToString();
            }
        }

        /// <summary>
        /// Like ResaIdentifiering without the date; with both references null the result is just ",
        /// ".
        /// </summary>
        [NotMapped]
        public string ResaIdentifieringNoDate
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                if (AdwFangstomrade != null)
                {
                    sb.Append(AdwFangstomrade.FangomrNamn);
                }

                sb.Append(", ");
                if (AdwRedskap != null)
                {
                    sb.Append(AdwRedskap.Redskap);
                }
                return sb.ToString();
            }
        }

        /// <summary>
        /// The date alone, without the time part, formatted by the current culture.
        /// </summary>
        [NotMapped]
        public string DateNoTimeResa
        {
            get
            {
                return Datum.ToShortDateString();
            }
        }
    }
}
