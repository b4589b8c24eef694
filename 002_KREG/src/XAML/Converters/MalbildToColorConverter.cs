/*
 * Chooses a color string for a MalbildData item: the danger ultra-light color when it is not
 * satisfied and the success ultra-light color when it is. Ordinary items are judged by their
 * Finished flag, while total items are judged by a business rule on saved fish against Mal and
 * Konsfordelning.
 */
namespace KREG.XAML.Converters
{
    using System;
    using System.Globalization;
    using System.Windows;
    using System.Windows.Data;
    using System.Windows.Media;

    using GPSPrivobex.Extensions;

    using KREG.BusinessRules.Rules;
    using KREG.View.UserControls;

    public class MalbildToColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            MalbildData data = value as MalbildData;
            // A value that is not MalbildData yields the boolean false rather than a color string.
            if (data == null)
            {
                return false;
            }

            // Non-total items depend only on Finished: an unfinished item gets the danger color
            // and a finished one gets the success color.
            if (!data.Totalmalbild)
            {
                if (!data.Finished)
                {
                    return (Application.Current.TryFindResource(XAML.Enums.StandardColors.DangerUltraLightColor.GetDisplayName()) as Color?).ToString();
                }

                return (Application.Current.TryFindResource(XAML.Enums.StandardColors.SuccessUltraLightColor.GetDisplayName()) as Color?).ToString();
            }

            // For total items, Finished is ignored and
            // BusinessRulesMalbilder.SavedFishSatisfiesTotalTarget decides, using Undanlagda, Mal
            // and Konsfordelning.
            if (!BusinessRulesMalbilder.SavedFishSatisfiesTotalTarget(data.Undanlagda, data.Mal, data.Konsfordelning))
            {
                return (Application.Current.TryFindResource(XAML.Enums.StandardColors.DangerUltraLightColor.GetDisplayName()) as Color?).ToString();
            }

            return (Application.Current.TryFindResource(XAML.Enums.StandardColors.SuccessUltraLightColor.GetDisplayName()) as Color?).ToString();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
