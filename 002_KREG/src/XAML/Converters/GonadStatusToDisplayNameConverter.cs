/*
 * Builds a display string for a DtoIndivid listing the gonad status of the individual and of each
 * non-null additive individual, each as "*<status name> enligt <status type name> ". Only
 * individuals with a GonadStatusId contribute; null or non-DtoIndivid input gives null, and no
 * status at all gives an empty string.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using GPSPrivobex.Extensions;
using KREG.Models.DTO;

namespace KREG.XAML.Converters
{
    public class GonadStatusToDisplayNameConverter : IValueConverter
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

            var gonadOchKonTxt = string.Empty;

            // The test is on the id, but the text reads the AdwGonadstatus navigation and the
            // prov's AdwGonadstatusTyp, so both must be loaded whenever the id is set.
            if (dtoIndivid.Individ.GonadStatusId != null)
            {
                gonadOchKonTxt = "*" + dtoIndivid.Individ.AdwGonadstatus.GonstNamn + " enligt " +
                                 dtoIndivid.Individ.KregIndividProv.AdwGonadstatusTyp.GonsTypNamn + " ";
            }

            foreach (var additivtIndivid in dtoIndivid.AdditivaIndivier)
            {
                if (additivtIndivid != null)
                {
                    if (additivtIndivid.GonadStatusId != null)
                    {
                        gonadOchKonTxt += "*" + additivtIndivid.AdwGonadstatus.GonstNamn + " enligt " +
                                          additivtIndivid.KregIndividProv.AdwGonadstatusTyp.GonsTypNamn + " ";
                    }
                }
            }

            return gonadOchKonTxt;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
