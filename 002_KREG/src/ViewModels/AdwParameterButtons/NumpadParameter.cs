using KREG.Common.Enums;
using KREG.View.Overlays;

namespace KREG.ViewModels.AdwParameterButtons
{
    /// <summary>
    /// Asks for a weight on the numeric pad; the scale can fill it in.
    /// </summary>
    public static class NumpadParameter
    {
        /// <summary>
        /// Null when the user backs out or leaves the value empty.
        /// </summary>
        public static decimal? GetValue(string title, string unit)
        {
            var overlay = new NumericInputOverlay(null, title, unit, allowNegativeValues: false, externalDevices: ExternalDevices.Scales)
            {
                ShowInTaskbar = false
            };
            overlay.ShowDialog();
            return overlay.GetLastAction() == OverlayLastAction.Save ? overlay.GetResult() : null;
        }
    }
}
