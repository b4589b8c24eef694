/*
 * Names the XAML colours as enums, each with a Display Name equal to the member name, so the
 * attribute and ToString yield the same text.
 */
using System.ComponentModel.DataAnnotations;

namespace KREG.XAML.Enums
{
    /// <summary>
    /// Twenty members valued 0 to 19, in the same order as the first twenty StandardBrushes
    /// members; keep new members at the end to preserve that alignment.
    /// </summary>
    public enum StandardColors
    {
        [Display(Name = "StandardColor")]
        StandardColor,

        [Display(Name = "InfoColor")]
        InfoColor,

        [Display(Name = "SelectedInfoColor")]
        SelectedInfoColor,

        [Display(Name = "DangerColor")]
        DangerColor,

        [Display(Name = "DangerLightColor")]
        DangerLightColor,

        [Display(Name = "DangerUltraLightColor")]
        DangerUltraLightColor,

        [Display(Name = "SuccessColor")]
        SuccessColor,

        [Display(Name = "SuccessLightColor")]
        SuccessLightColor,

        [Display(Name = "SuccessUltraLightColor")]
        SuccessUltraLightColor,

        [Display(Name = "VarningColor")]
        VarningColor,

        [Display(Name = "VarningLightColor")]
        VarningLightColor,

        [Display(Name = "StationColor")]
        StationColor,

        [Display(Name = "StationDarkColor")]
        StationDarkColor,

        [Display(Name = "ObsColor")]
        ObsColor,

        [Display(Name = "ObsDarkColor")]
        ObsDarkColor,

        [Display(Name = "GrayDarkColor")]
        GrayDarkColor,

        [Display(Name = "GrayMidColor")]
        GrayMidColor,

        [Display(Name = "GrayLightColor")]
        GrayLightColor,

        [Display(Name = "BgColor")]
        BgColor,

        /// <summary>
        /// FgColor is the last member, value 19; there is no colour counterpart to BorderBrush or
        /// IntensivSuccessBrush.
        /// </summary>
        [Display(Name = "FgColor")]
        FgColor
    }
}
