/*
 * Builds a display string for a DtoIndivid from the individual and then each non-null additive
 * individual that has an age-structure combination, each contributing "*<combination display name>
 * enligt <age-structure name> ". Null or non-DtoIndivid input gives null, and an individual with
 * no combinations gives an empty string.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using GPSPrivobex.Extensions;
using KREG.Models.DTO;

namespace KREG.XAML.Converters
{
    public class AlderStrukturToDisplayNameConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return null;
            }

            if (!(value is DtoIndivid dtoIndivid))
            {
                return null;
            }

            var alderOchKonTxt = string.Empty;

            if (dtoIndivid.Individ.AldersstrukturKombination != null)
            {
                // Example: combination X under structure S yields "*X enligt S ", and each later
                // entry is appended directly after that trailing space.
                alderOchKonTxt = "*" + Convert<Common.Enums.AldersstrukturKombination>(dtoIndivid.Individ.AldersstrukturKombination).GetDisplayName() + " enligt " +
                                 dtoIndivid.Individ.KregIndividProv.AdwAldersstruktur.AldersstrukturNamn + " ";
            }

            foreach (var additivtIndivid in dtoIndivid.AdditivaIndivier)
            {
                if (additivtIndivid != null)
                {
                    if (additivtIndivid.AldersstrukturKombination != null)
                    {
                        alderOchKonTxt += "*" + Convert<Common.Enums.AldersstrukturKombination>(additivtIndivid.AldersstrukturKombination).GetDisplayName() + " enligt " +
                                          additivtIndivid.KregIndividProv.AdwAldersstruktur.AldersstrukturNamn + " ";
                    }
                }
        }
            

            return alderOchKonTxt;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Maps the stored raw value onto enum T with Enum.ToObject; a numeric value with no
        /// matching member still converts without an error.
        /// </summary>
        private static T Convert<T>(object o)
        {
            return (T)Enum.ToObject(typeof(T), o);
        }
    }
}
