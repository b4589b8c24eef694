/*
 * Identifies which checkbox overlay to show, with values 0 to 4 and two Adw aliases.
 */
using System.ComponentModel.DataAnnotations;

namespace KREG.Common.Enums
{
    public enum CheckboxInputOverlayNames
    {
        [Display(Name = "Symptom")]
        Symptom = 0,
        [Display(Name = "Skada")]
        Skada = 1,
        [Display(Name = "Kön")]
        Kon = 2,
        [Display(Name = "Åldersstruktur kombination")]
        AldersstrukturKombination = 3,
        [Display(Name = "Gonadstatus")]
        GonadStatus = 4,
        /// <summary>
        /// Aliases reuse the target's value and Display name, so GetDisplayName returns the same
        /// text for either name.
        /// </summary>
        [Display(Name = "Gonadstatus")] AdwGonadstatus = GonadStatus,
        [Display(Name = "Symptom")] AdwSymptomSjukdomar = Symptom,
    }
}
