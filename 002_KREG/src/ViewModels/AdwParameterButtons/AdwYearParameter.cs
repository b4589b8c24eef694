/*
 * Offers a fixed list of years in a modal ChoiceOverlay and returns the chosen one as an int,
 * keeping the current year when the dialog is cancelled.
 */
using System.Collections.Generic;
using KREG.Common.Extensions;
using KREG.View.Overlays;
using KREG.Common.Enums;

namespace KREG.ViewModels.AdwParameterButtons
{
    public class AdwYearParameter
    {
        const string År = "År";
        public static int SelectYear(string currentYear)
        {
            var years = new List<System.Tuple<string, string, object>>();
            // One hundred consecutive years are offered, 2000 through 2099. The items carry no
            // object, so only the label Item1 holds the year.
            var year = 2000;
            for (int i = 0; i < 100; i++)
            {
                years.Add(new System.Tuple<string, string, object>(year.ToString(), string.Empty, null));
                year++;
            }

            var overlayData = new ChoiceOverlayData(År, years,
                new System.Tuple<string, string, object>(currentYear, string.Empty, null), false);
            var inst = new ChoiceOverlay(overlayData, ColorCoding.Standard) { ShowInTaskbar = false };

            inst.ShowDialog();

            var result = inst.GetResult();
            // If currentYear is not numeric, TryParse leaves the value at 0, so a cancel returns
            // 0.
            if (result == null)
            {
                // Cancelled: keep the year that was preselected.
                int.TryParse(currentYear, out var unchanged);
                return unchanged;
            }

            // int.Parse throws if the chosen label is not a number.
            return int.Parse(result.Item1);
        }
    }
}
