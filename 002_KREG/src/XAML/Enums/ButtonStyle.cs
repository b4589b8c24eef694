/*
 * Names the XAML button styles as enums; each member's Display Name equals the member name, so
 * both the attribute and ToString give the same text.
 */
using System.ComponentModel.DataAnnotations;

namespace KREG.XAML.Enums
{
    /// <summary>
    /// Twelve members with implicit values 0 to 11; inserting one shifts the numbers of those after
    /// it.
    /// </summary>
    public enum ButtonStyle
    {
        [Display(Name = "StandardButton")]
        StandardButton,
        [Display(Name = "InfoButton")]
        InfoButton,
        [Display(Name = "DangerButton")]
        DangerButton,
        [Display(Name = "SuccessButton")]
        SuccessButton,
        [Display(Name = "VarningButton")]
        VarningButton,
        [Display(Name = "StationButton")]
        StationButton,
        [Display(Name = "StationDarkButton")]
        StationDarkButton,
        [Display(Name = "ObsButton")]
        ObsButton,
        [Display(Name = "ObsDarkButton")]
        ObsDarkButton,
        [Display(Name = "InactiveButton")]
        InactiveButton,
        [Display(Name = "InfoButtonWithDisable")]
        InfoButtonWithDisable,
        [Display(Name = "VarningButtonWithDisable")]
        VarningButtonWithDisable
    }

    /// <summary>
    /// A separate enum for banner buttons, with three members valued 0 to 2.
    /// </summary>
    public enum SpecialButtonStyle
    {
        [Display(Name = "BannerButton")]
        BannerButton,

        [Display(Name = "DisabledBannerButton")]
        DisabledBannerButton,

        [Display(Name = "SelectedBannerButton")]
        SelectedBannerButton
    }
}
