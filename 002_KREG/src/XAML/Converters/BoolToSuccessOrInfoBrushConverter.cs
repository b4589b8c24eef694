/*
 * Picks a colour string for a KregBatch: the success brush when the batch is finished (Avslutad)
 * and the info brush otherwise, including for null or any value that is not a KregBatch.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;
using KREG.Common.Extensions;
using KREG.Models;
using KREG.XAML.Enums;

namespace KREG.XAML.Converters
{
    public class BoolToSuccessOrInfoBrushConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!(value is KregBatch kregBatch))
            {
                // The brush is looked up in application resources by the enum's display name and
                // returned as its string form (a colour text such as "#AARRGGBB"), not as a Brush.
                return (Application.Current.TryFindResource(StandardBrushes.InfoBrush.GetDisplayName()) as SolidColorBrush).ToString();
            }

            if (kregBatch.Avslutad)
            {
                return (Application.Current.TryFindResource(StandardBrushes.SuccessBrush.GetDisplayName()) as SolidColorBrush).ToString();
            }

            return (Application.Current.TryFindResource(StandardBrushes.InfoBrush.GetDisplayName()) as SolidColorBrush).ToString();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
