/*
 * Gives a colour string for a KregIndividProv: the light danger brush while IKregMalbildService
 * reports the prov in progress, otherwise the success brush; non-KregIndividProv input returns
 * null.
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
    public class IndividProvStatusToBackgroundColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!(value is KregIndividProv kregIndividProv))
            {
                return null;
            }

            // The service is resolved from the application container on every conversion, and ?.
            // turns a missing brush resource into null instead of throwing.
            return App.Contanier.GetInstance<Services.Interfaces.IKregMalbildService>().IsIndividProvInProgress(kregIndividProv) ? (Application.Current.TryFindResource(StandardBrushes.DangerLightBrush.GetDisplayName()) as SolidColorBrush)?.ToString() : (Application.Current.TryFindResource(StandardBrushes.SuccessBrush.GetDisplayName()) as SolidColorBrush)?.ToString();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
