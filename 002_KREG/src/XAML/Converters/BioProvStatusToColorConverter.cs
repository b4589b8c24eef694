/*
 * Maps a ProvStatus value to a color string for WPF bindings by looking up a named color resource
 * in the application resources. Ongoing maps to the warning light color, Ready maps to the success
 * light color, and Correct, Unspecified and Retracted all map to the danger light color.
 */
namespace KREG.XAML.Converters
{
    using System;
    using System.Globalization;
    using System.Windows;
    using System.Windows.Data;
    using System.Windows.Media;

    using KREG.Common.Enums;
    using KREG.Common.Extensions;
    using KREG.XAML.Enums;

    public class BioProvStatusToColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A null binding value yields null, which leaves the target property without a color.
            if (value == null)
            {
                return null;
            }

            var provStatus = (ProvStatus)value;
            switch (provStatus)
            {
                case ProvStatus.Ongoing:
                    // The resource key is the display name of the StandardColors member. If the
                    // resource is missing or is not a Color, the nullable is null and ToString
                    // gives an empty string; otherwise it gives a hex string such as #AARRGGBB.
                    return (Application.Current.TryFindResource(StandardColors.VarningLightColor.GetDisplayName()) as Color?).ToString();
                case ProvStatus.Ready:
                    return (Application.Current.TryFindResource(StandardColors.SuccessLightColor.GetDisplayName()) as Color?).ToString();
                case ProvStatus.Correct:
                    return (Application.Current.TryFindResource(StandardColors.DangerLightColor.GetDisplayName()) as Color?).ToString();
                case ProvStatus.Unspecified:
                    return (Application.Current.TryFindResource(StandardColors.DangerLightColor.GetDisplayName()) as Color?).ToString();
                case ProvStatus.Retracted:
                    return (Application.Current.TryFindResource(StandardColors.DangerLightColor.GetDisplayName()) as Color?).ToString();
                // Any status not listed above returns null.
                default:
                    return null;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
