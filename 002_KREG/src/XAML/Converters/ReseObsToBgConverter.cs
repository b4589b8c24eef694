/*
 * Chooses a background color string for a KregReseObservation from the application color
 * resources. It uses BgColor when no observation is bound, StationColor while the observation is
 * not Avslutad, and SuccessColor once it is.
 */
namespace KREG.XAML.Converters
{
    using System;
    using System.Globalization;
    using System.Windows;
    using System.Windows.Data;
    using System.Windows.Media;

    using KREG.Models;

    public class ReseObsToBgConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var reseObservation = value as KregReseObservation;
            if (reseObservation == null)
            {
                // Each lookup yields a hex color string, or an empty string when the key is
                // missing or its resource is not a Color.
                return (Application.Current.TryFindResource("BgColor") as Color?).ToString();
            }

            if (!reseObservation.Avslutad)
            {
                return (Application.Current.TryFindResource("StationColor") as Color?).ToString();
            }

            return (Application.Current.TryFindResource("SuccessColor") as Color?).ToString();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
