/*
 * Picks one parameter out of a collection of KregIndividParametrar by the IndividProvTyp passed as
 * the converter parameter, then formats its value according to the unit of its test type. Gram,
 * millimetre and percent values are normalized, the occurrence unit becomes Ja or Nej, and the
 * left/right unit becomes Vänster or Höger. Any other unit passes the raw value through.
 */
namespace KREG.XAML.Converters
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Windows.Data;

    using KREG.Common.Extensions;
    using KREG.Models;

    using Enums = KREG.Common.Enums;

    /// <summary>
    /// Takes a collection of individParameters and takes the value of one of them, based on the ParameterTypName.
    /// Used to lock in the grid on a value that will be common for them all.
    /// </summary>
    public class IndividParameterToGridValueConverter : IValueConverter
    {
        private const string No = "Nej";
        private const string Yes = "Ja";
        private const string ForekomstJaEllerNej = "förekomst,ja=1/nej=0";
        private const string Gram = "gram";
        private const string Millimeter = "mm";
        private const string Percent = "%";
        private const string Vridenhet = "vänster/höger(0/1)";
        private const string StringValueVanster = "Vänster";
        private const string StringValueHoger = "Höger";
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Both the collection and the IndividProvTyp parameter are required; if either is
            // missing, the cell shows an empty string.
            if (parameter == null || value == null)
            {
                return string.Empty;
            }

            var enhet = string.Empty;
            var kollektion = (value as IEnumerable<KregIndividParametrar>).ToList();
            var individProvtyp = (Enums.IndividProvTyp)parameter;

            // Matches on the enum's integer value and takes the first parameter whose
            // ParameterTypId equals it.
            var individParameter = kollektion.FirstOrDefault(i => i.ParameterTypId == (int)individProvtyp);
            if (individParameter != null)
            {
                // The unit is trimmed before the switch, and each case compares it exactly and
                // case-sensitively against the constants.
                enhet = individParameter.AdwIndProvtyp.Enhet.Trim();
            }

            // When no parameter matched, enhet stays empty and only the default branch runs. This
            // is why only that branch uses null-conditional access, and it returns null in that
            // case.
            switch (enhet)
            {
                case Gram:
                    return individParameter.ParameterTypVarde.Normalize();
                case Millimeter:
                    return individParameter.ParameterTypVarde.Normalize();
                // Any nonzero value counts as present, so 1 or 2 give Ja and 0 gives Nej.
                case ForekomstJaEllerNej:
                    if (individParameter.ParameterTypVarde != 0)
                    {
                        return Yes;
                    }

                    return No;
                case Percent:
                    return individParameter.ParameterTypVarde.Normalize();
                // Zero means left; every other value, not only 1, shows Höger.
                case Vridenhet:
                    if (individParameter.ParameterTypVarde == 0)
                    {
                        return StringValueVanster;
                    }

                    return StringValueHoger;
                default:
                    return individParameter?.ParameterTypVarde;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
