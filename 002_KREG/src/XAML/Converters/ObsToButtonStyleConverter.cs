/*
 * Picks a button Style for a KregObservation from the application resources. An observation with a
 * StnId gets a station style, and any other observation gets an observation style; each uses its
 * dark variant when ReprPunkt is 1.
 */
namespace KREG.XAML.Converters
{
    using System;
    using System.Globalization;
    using System.Windows;
    using System.Windows.Data;

    using KREG.Models;

    /// <summary>
    /// Converts an observation to a style.
    /// </summary>
    public class ObsToButtonStyleConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var obs = value as KregObservation;
            if (obs == null)
            {
                // A missing or non-KregObservation value falls back to the InfoButton style, and a
                // resource that cannot be found yields null.
                return Application.Current.TryFindResource("InfoButton") as Style;
            }

            if (obs.StnId != null)
            {
                // Only exactly 1 selects the dark style here; any other ReprPunkt, including 2,
                // gets the plain style.
                if (obs.ReprPunkt == 1)
                {
                    return Application.Current.TryFindResource("StationDarkButton") as Style;
                }

                return Application.Current.TryFindResource("StationButton") as Style;
            }

            if (obs.ReprPunkt == 1)
            {
                return Application.Current.TryFindResource("ObsDarkButton") as Style;
            }

            return Application.Current.TryFindResource("ObsButton") as Style;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
