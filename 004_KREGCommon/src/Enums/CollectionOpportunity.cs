/*
 * Names the collection occasion of a catch, with None as -1 and no member at 0.
 */
using System.ComponentModel.DataAnnotations;

namespace KREG.Common.Enums
{
    public enum CollectionOpportunity
    {
        /// <summary>
        /// None, Ej and Undetermined share -1 and have no Display attribute, so GetDisplayName
        /// returns null for -1; for 0, which is undefined, it returns an empty string.
        /// </summary>
        None = -1,
        [Display(Name = "Vittjning")]
        Vittjning = 1,
        [Display(Name = "Läggning")]
        Laggning = 2,
        Ej = None,
        Undetermined = None,
        [Display(Name = "Vittjning")] Lift = Vittjning,
        [Display(Name = "Läggning")] ReceiptOfCatch = Laggning,
        [Display(Name = "Kommersiell")]
        Kommersiell = 3
    }
}
