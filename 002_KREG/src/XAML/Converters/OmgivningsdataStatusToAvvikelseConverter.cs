/*
 * Produces the deviation text for a KregOmgivningsDataParameter. It always shows the display name
 * of the status, and for any status other than Correct it adds the range-validation message for
 * the value checked against the type's MinVarde and MaxVarde.
 */
namespace KREG.XAML.Converters
{
    using System;
    using System.Globalization;
    using System.Windows.Data;

    using KREG.BusinessRules.Rules;
    using KREG.Common.Extensions;
    using KREG.Models;

    public class OmgivningsdataStatusToAvvikelseConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!(value is KregOmgivningsDataParameter kregOmgivningsDataParameter))
            {
                return null;
            }

            // The range check runs for every parameter, even for Correct ones whose message goes
            // unused. A missing Varde is checked as 0.
            var validation = BusinessRulesRegisterFiske.ValidateRange(
                ConvertToDecimalDecimal(kregOmgivningsDataParameter.Varde),
                kregOmgivningsDataParameter.AdwOmgivningsdatatyp.MinVarde,
                kregOmgivningsDataParameter.AdwOmgivningsdatatyp.MaxVarde);
            if (kregOmgivningsDataParameter.Status != Common.Enums.ProvStatus.Correct)
            {
                // Yields the status display name, then a colon and a space, then the message from
                // ValidateRange.
                return kregOmgivningsDataParameter.Status.GetDisplayName() + ": " + validation.Message;
            }

            return kregOmgivningsDataParameter.Status.GetDisplayName();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Maps null to zero so that ValidateRange always receives a decimal; a value such as 5.2
        /// passes through unchanged.
        /// </summary>
        private static decimal ConvertToDecimalDecimal(decimal? value)
        {
            if (value == null)
            {
                return decimal.Zero;
            }

            return value.Value;
        }
    }
}
