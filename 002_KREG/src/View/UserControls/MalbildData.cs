/*
 * Holds one Malbild row for display. FromDto copies it field by field from a DtoMalbildsData and
 * takes the Totalmalbild flag from the caller. The computed properties derive from the stored
 * ones, and their DependsOn attributes make PropertyChanged raise change notifications for them
 * whenever a listed property changes.
 */
using KREG.Common.Extensions;
using KREG.Models;
using KREG.Models.DTO;
using PropertyChanged;

namespace KREG.View.UserControls
{
    [AddINotifyPropertyChangedInterface]
    public class MalbildData
    {
        public decimal LangdklassMin { get; set; }
        public decimal? LangdklassMax { get; set; }

        [DependsOn("LangdklassMin", "LangdklassMax")]
        public string LkString => BuildDisplayValueForLangdklasser();

        /// <summary>
        /// True once Provtagna reaches or passes Mal: with Mal 10, a Provtagna of 10 or 12 counts
        /// as finished, and a Provtagna of 9 does not.
        /// </summary>
        [DependsOn("Mal", "Provtagna")]
        public bool Finished => Mal <= Provtagna;

        [DependsOn("Mal","Undanlagda", "Konsfordelning")]
        public bool EnoughForTotal => Mal <= Undanlagda;

        public int Mal { get; set; }
        public int Provtagna { get; set; }
        public int Undanlagda { get; set; }
        public string Prov { get; set; }
        public string Kon { get; set; }
        public bool Totalmalbild { get; set; }
        public bool Konsfordelning { get; set; }
        public string Metodik { get; set; }

        /// <summary>
        /// A target from the target services, as the register screens show it.
        /// </summary>
        public static MalbildData FromDto(DtoMalbildsData malbild, bool totalmalbild)
        {
            return new MalbildData
            {
                LangdklassMin = malbild.LangdklassMin,
                LangdklassMax = malbild.LangdklassMax,
                Mal = malbild.Mal,
                Provtagna = malbild.Provtagna,
                Undanlagda = malbild.Undanlagda,
                Prov = malbild.Prov,
                Kon = malbild.Kon,
                Konsfordelning = malbild.Konsfordelad,
                Metodik = malbild.Metodik,
                Totalmalbild = totalmalbild
            };
        }

        private string BuildDisplayValueForLangdklasser()
        {
            // Without an upper bound only the minimum is shown, as "[<min>cm]"; otherwise both
            // bounds are shown, as "[<min>cm-<max>cm]".
            if (!LangdklassMax.HasValue)
                return $"[{LangdklassMin.Normalize()}cm]";
            return $"[{LangdklassMin.Normalize()}cm-{LangdklassMax.Normalize()}cm]";
        }
    }
}
