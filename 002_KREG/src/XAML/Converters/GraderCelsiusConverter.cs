/*
 * Replaces the unit text "Grader C" with the short sign "°C" for display, and passes every other
 * value through unchanged.
 */
namespace KREG.XAML.Converters
{
    using System;
    using System.Globalization;
    using System.Windows.Data;

    /// <summary>
    /// Converts for example Grader C, to the Celsius sign instead.
    /// </summary>
    public class GraderCelsiusConverter : IValueConverter
    {
        private const string GraderCelsius = "Grader C";
        private const string ShortGraderCelsius = "°C";
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Both sides are upper-cased, so "grader c" also becomes "°C". A null value makes the
            // check null, which ?? turns into true, so null is returned as is.
            if (!((string)value)?.ToUpper().Equals(GraderCelsius.ToUpperInvariant()) ?? true)
            {
                return value;
            }

            return ShortGraderCelsius;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
