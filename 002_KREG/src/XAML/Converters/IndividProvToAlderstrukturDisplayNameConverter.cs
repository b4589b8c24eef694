/*
 * Builds the age-structure label for a DtoIndividProv from its main prov and additive provs,
 * counting a prov only when its method lists the age provtyp exactly once. With additive provs the
 * distinct names are joined with "/", or the IngenMetodikInnehallerAldersprov text is shown when
 * none qualify; without them the main prov's name or null is returned. Non-DtoIndividProv input
 * gives an empty string.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using KREG.Common.Enums;
using KREG.Models;
using KREG.Models.DTO;

namespace KREG.XAML.Converters
{
    public class IndividProvToAlderstrukturDisplayNameConverter : IValueConverter
    {
        private const string IngenMetodikInnehallerAldersprov = "Ingen metodik innehåller Åldersprov.";

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!(value is DtoIndividProv dtoIndividProv))
            {
                return string.Empty;
            }

            var strukturTexts = new List<string>();

            if (dtoIndividProv.KregIndividprov.AdwAldersstruktur != null && dtoIndividProv.KregIndividprov.AdwAldersstruktur.AldersstrukturNamn != null && MetodikContainsAldersProv(dtoIndividProv.KregIndividprov))
            {
                strukturTexts.Add(dtoIndividProv.KregIndividprov.AdwAldersstruktur?.AldersstrukturNamn);
            }

            if (dtoIndividProv.KregIndividprovAdditiva != null && dtoIndividProv.KregIndividprovAdditiva.Any())
            {
                strukturTexts.AddRange(dtoIndividProv.KregIndividprovAdditiva.Where(s => s.AdwAldersstruktur != null && MetodikContainsAldersProv(s)).Select(s => s.AdwAldersstruktur.AldersstrukturNamn));
                // Example: main "A" with additive "A" and "B" gives "A/B" after Distinct.
                return strukturTexts.Any() ? strukturTexts.Distinct().Aggregate((x, y) => x + "/" + y) : IngenMetodikInnehallerAldersprov;
            }

            return strukturTexts.FirstOrDefault();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }


        /// <summary>
        /// Counts matching entries, so a method listing the age provtyp twice is treated as not
        /// containing it.
        /// </summary>
        private static bool MetodikContainsAldersProv(KregIndividProv kregIndividProv)
        {
            return kregIndividProv.AdwMetodind.AdwIndProvtyper.Count(i => i.Id == (int)IndividProvTyp.Alder) == 1;
        }
    }
}
