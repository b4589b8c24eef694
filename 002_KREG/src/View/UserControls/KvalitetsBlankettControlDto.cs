using System;
using System.Collections.Generic;
using KREG.Models;

namespace KREG.View.UserControls
{
    /// <summary>
    /// What KavlitetsBlankettControl shows for one survey: its name and year, an info line, the
    /// performer and each quality question with whether it is confirmed.
    /// </summary>
    public class KvalitetsBlankettControlDto
    {
        public string Namn { get; }
        public int? Ar { get; }
        public string Info { get; }
        public AdwPerson Utforare { get; set; }
        public ICollection<Tuple<AdwKvalitetsFragor, bool>> Items { get; }

        /// <summary>
        /// The KregKvalitetsblankettFiske or KregKvalitetsblankettSammansattUndersokning that the
        /// form's comment belongs to.
        /// </summary>
        public object Blankett { get; }

        public KvalitetsBlankettControlDto(string namn, int? ar, string info, AdwPerson utforare,
            ICollection<Tuple<AdwKvalitetsFragor, bool>> items, object blankett)
        {
            Namn = namn;
            Ar = ar;
            Info = info;
            Utforare = utforare;
            Items = items;
            Blankett = blankett;
        }
    }
}
