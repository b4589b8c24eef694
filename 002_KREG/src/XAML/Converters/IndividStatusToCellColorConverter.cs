/*
 * Returns the danger brush for a KregIndivid having a validation deviation whose ParameterTypId
 * equals the converter parameter, and the normal foreground brush otherwise or for non-KregIndivid
 * input.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;
using KREG.Common.Extensions;
using KREG.Models;
using KREG.XAML.Enums;

namespace KREG.XAML.Converters
{
    public class IndividStatusToCellColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var fgBrush = Application.Current.TryFindResource(StandardBrushes.FgBrush.GetDisplayName()) as SolidColorBrush;
            if (!(value is KregIndivid kregIndivid))
            {
                return fgBrush;
            }
            // The parameter is cast with (int?), so it must be a boxed int or null; a null
            // parameter matches deviations with no ParameterTypId.
            return kregIndivid.KregIndividValideringsAvvikelser.Any(v => v.ParameterTypId == (int?) parameter) ? Application.Current.TryFindResource(StandardBrushes.DangerBrush.GetDisplayName()) as SolidColorBrush: fgBrush;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
