/*
 * Picks a button Style from a tuple of a KregObservation and a disable flag, and the disable flag
 * takes priority over the observation's station and ReprPunkt state. It uses the same station and
 * observation resource keys as ObsToButtonStyleConverter, but treats any nonzero ReprPunkt as
 * dark.
 */
namespace KREG.XAML.Converters
{
    using System;
    using System.Globalization;
    using System.Windows;
    using System.Windows.Data;

    using KREG.Models;

    public class ObsToButtonWithDisableOptionConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var obs = value as Tuple<KregObservation, bool>;
            if (obs == null)
            {
                // Any value that is not exactly a Tuple<KregObservation, bool> gets
                // StandardButton.
                return Application.Current.TryFindResource("StandardButton") as Style;
            }

            // When Item2 is true, the button shows as InactiveButton whatever the observation is.
            if (obs.Item2)
            {
                return Application.Current.TryFindResource("InactiveButton") as Style;
            }

            // A set StnId picks a station style, and a ReprPunkt of 1 or 2 both select the dark
            // variant.
            if (obs.Item1.StnId != null)
            {
                if (obs.Item1.ReprPunkt != 0)
                {
                    return Application.Current.TryFindResource("StationDarkButton") as Style;
                }

                return Application.Current.TryFindResource("StationButton") as Style;
            }

            if (obs.Item1.ReprPunkt != 0)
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
