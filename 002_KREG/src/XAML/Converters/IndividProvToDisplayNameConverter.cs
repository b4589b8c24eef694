/*
 * Names a DtoIndividProv by its fiske identification, or by the composite survey name when there
 * is no KregFiske, then appends "/<survey name>" for each additive prov; non-DtoIndividProv input
 * yields an empty string.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using KREG.Models.DTO;

namespace KREG.XAML.Converters
{
    public class IndividProvToDisplayNameConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!(value is DtoIndividProv dtoIndividProv))
            {
                return string.Empty;
            }

            var fiskNamn = dtoIndividProv.KregIndividprov.KregFiske?.FiskeIdentifiering ??
                           dtoIndividProv.KregIndividprov.KregSammansattUndersokning.Namn;

            if (dtoIndividProv.KregIndividprovAdditiva != null && dtoIndividProv.KregIndividprovAdditiva.Any())
            {
                // Additive provs always use their KregSammansattUndersokning name and duplicates
                // are kept, e.g. "F1/U/U".
                return fiskNamn + "/" + dtoIndividProv.KregIndividprovAdditiva.Select(s => s.KregSammansattUndersokning.Namn).Aggregate((x, y) => x + "/" + y);
            }

            return fiskNamn;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
