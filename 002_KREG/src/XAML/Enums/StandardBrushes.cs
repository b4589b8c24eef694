/*
 * Names the XAML brushes as enums, each with a Display Name equal to the member name, so the
 * attribute and ToString yield the same text.
 */
using System.ComponentModel.DataAnnotations;

namespace KREG.XAML.Enums
{
    /// <summary>
    /// Twenty-two members; the first twenty match StandardColors in name stem and order, so both
    /// enums share values 0 to 19, and adding a member anywhere but the end breaks that alignment.
    /// </summary>
    public enum StandardBrushes
    {
        [Display(Name = "StandardBrush")]
        StandardBrush,

        [Display(Name = "InfoBrush")]
        InfoBrush,

        [Display(Name = "SelectedInfoBrush")]
        SelectedInfoBrush,

        [Display(Name = "DangerBrush")]
        DangerBrush,

        [Display(Name = "DangerLightBrush")]
        DangerLightBrush,

        [Display(Name = "DangerUltraLightBrush")]
        DangerUltraLightBrush,

        [Display(Name = "SuccessBrush")]
        SuccessBrush,

        [Display(Name = "SuccessLightBrush")]
        SuccessLightBrush,

        [Display(Name = "SuccessUltraLightBrush")]
        SuccessUltraLightBrush,

        [Display(Name = "VarningBrush")]
        VarningBrush,

        [Display(Name = "VarningLightBrush")]
        VarningLightBrush,

        [Display(Name = "StationBrush")]
        StationBrush,

        [Display(Name = "StationDarkBrush")]
        StationDarkBrush,

        [Display(Name = "ObsBrush")]
        ObsBrush,

        [Display(Name = "ObsDarkBrush")]
        ObsDarkBrush,

        [Display(Name = "GrayDarkBrush")]
        GrayDarkBrush,

        [Display(Name = "GrayMidBrush")]
        GrayMidBrush,

        [Display(Name = "GrayLightBrush")]
        GrayLightBrush,

        [Display(Name = "BgBrush")]
        BgBrush,

        [Display(Name = "FgBrush")]
        FgBrush,

        /// <summary>
        /// BorderBrush and IntensivSuccessBrush, values 20 and 21, have no StandardColors
        /// counterpart.
        /// </summary>
        [Display(Name = "BorderBrush")]
        BorderBrush,

        [Display(Name = "IntensivSuccessBrush")]
        IntensivSuccessBrush

    }
}
