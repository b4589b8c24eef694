/*
 * Lists the method names of a DtoIndividProv's main prov and its additive provs joined by "/" with
 * duplicates removed; without additive provs only the main name is returned, and
 * non-DtoIndividProv input gives an empty string.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using KREG.Models.DTO;

namespace KREG.XAML.Converters
{
    public class IndividProvToMetodikDisplayNameConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!(value is DtoIndividProv dtoIndividProv))
            {
                return string.Empty;
            }

            var metodNamn = new List<string> {dtoIndividProv.KregIndividprov.AdwMetodind.MetodNamn};

            if (dtoIndividProv.KregIndividprovAdditiva != null && dtoIndividProv.KregIndividprovAdditiva.Any())
            {
                var values = dtoIndividProv.KregIndividprovAdditiva.Select(s => s.AdwMetodind.MetodNamn);
                metodNamn.AddRange(values);
                // Distinct keeps first-seen order, so the main prov's method comes first:
                // "M1","M2","M1" gives "M1/M2".
                return metodNamn.Distinct().Aggregate((x, y) => x + "/" + y);
            }

            return metodNamn.First();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
