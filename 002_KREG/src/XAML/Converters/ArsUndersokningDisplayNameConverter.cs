/*
 * Formats an AdwArsUndersokning for display as "<year> <name>", shows "-" for the entry whose id
 * is -1, and returns null for any other input.
 */
using System;
using System.Globalization;
using System.Text;
using System.Windows.Data;
using GPSPrivobex.Extensions;
using KREG.Models;

namespace KREG.XAML.Converters
{
    public class ArsUndersokningDisplayNameConverter : IValueConverter
    {
        /// <summary>
        /// Shown for the placeholder entry with id -1 instead of a year and name.
        /// </summary>
        private const string NoSelection = "-";

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!(value is AdwArsUndersokning adwArsUndersokning))
            {
                return null;
            }

            if (adwArsUndersokning.ArsUndersokningId == -1)
            {
                return NoSelection;
            }

            var ars = new StringBuilder();
            // Example: year Y and name N give "Y N", joined by a single space.
            ars.Append(adwArsUndersokning.ArsUndersokningAr.ToString());
            ars.Append(" ");
            ars.Append(adwArsUndersokning.ArsUndersokningNamn);

            return ars.ToString();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
