/*
 * Weight units; the Display names are the exact texts matched in scale output.
 */
namespace Scales.Enums
{
    using System.ComponentModel.DataAnnotations;
    public enum Units
    {
        [Display(Name = "unknown")]
        Unknown = 0,
        
        [Display(Name = "g")]
        Gram = 1,

        [Display(Name = "kg")]
        Kilo = 2
    }
}
