/*
 * Scale models a reading can come from, each with a readable display name.
 */
namespace Scales.Enums
{
    using System.ComponentModel.DataAnnotations;

    public enum ScaleNames
    {

        [Display(Name = "KERN DE723")]
        KernDe723 = 1,

        [Display(Name = "KERN KXS-TMN")]
        KernKxsTM = 2,
    }
}
