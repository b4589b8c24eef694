/*
 * Names the origin group of a species, numbered 0 to 4, so an unset value reads as Marin.
 */
using System.ComponentModel.DataAnnotations;

namespace KREG.Common.Enums
{
    public enum ArtUrsprungsNamn
    {
        [Display(Name = "Marin")]
        Marin = 0,
        [Display(Name = "Sötvatten")]
        Sötvatten = 1,
        [Display(Name = "Migrerande")]
        Migrerande = 2,
        [Display(Name = "Fågel")]
        Fågel = 3,
        [Display(Name = "Däggdjur")]
        Däggdjur = 4,
        /// <summary>
        /// Fisk and Fisk2 are aliases sharing 3 and 4, with the same Display names as their
        /// targets, so GetDisplayName gives the same text whichever name ToString picks.
        /// </summary>
        [Display(Name = "Fågel")] Fisk = Fågel,
        [Display(Name = "Däggdjur")] Fisk2 = Däggdjur,
    }
}
