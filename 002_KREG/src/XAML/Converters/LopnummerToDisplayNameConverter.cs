/*
 * Builds a display label for a DtoIndivid from its own LopNummer, followed by the LopNummer of
 * each of its AdditivaIndivier in brackets. For example, 12 with additives 13 and 14 gives "12
 * [13, 14]", and 12 alone gives "12".
 */
namespace KREG.XAML.Converters
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Text;
    using System.Windows.Data;

    using KREG.Models.DTO;

    public class LopnummerToDisplayNameConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Anything other than a DtoIndivid, including null, shows nothing.
            if (!(value is DtoIndivid individ))
            {
                return null;
            }
            var displayValue = new StringBuilder();

            displayValue.Append(individ.Individ.LopNummer.ToString());
            var indiviAddedList = new List<string>();
            indiviAddedList.AddRange(individ.AdditivaIndivier.Select(s => s.LopNummer.ToString()).ToList());
            // Aggregate throws on an empty sequence, so the bracketed list is only built when at
            // least one additive individual exists.
            if (indiviAddedList.Any())
            {
                displayValue.Append(" [");
                displayValue.Append(indiviAddedList.Aggregate((x, y) => x + ", " + y));
                displayValue.Append("]");
            }

            return displayValue.ToString().Replace("[]", string.Empty);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
