/*
 * Shows a checkbox only for the AdwOmgivningsdatatyp whose OmgdtypId equals Siktdjup.
 */
namespace KREG.XAML.Converters
{
    using System;
    using System.Globalization;
    using System.Windows;
    using System.Windows.Data;

    using KREG.Models;

    public class OmgivningsDatatypToCheckboxVisibilityConverter : IValueConverter
    {
        private const int Siktdjup = 8;
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Values that are not an AdwOmgivningsdatatyp return null, not a Visibility.
            if (!(value is AdwOmgivningsdatatyp adwOmgivningsdatatyp))
            {
                return null;
            }

            // Other ids, such as 7, get Hidden, which unlike Collapsed still reserves layout
            // space.
            return adwOmgivningsdatatyp.OmgdtypId == Siktdjup ? Visibility.Visible : Visibility.Hidden;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
