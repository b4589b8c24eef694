/*
 * Returns a label for a DtoProvtypForIndividProver chosen by its provtyp id: three fixed ids read
 * a name from the first individual prov, four IndividProvTyp members give null when Valideras is
 * set and the ValiderasEj text otherwise, and any other id or input type yields an empty string.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using KREG.Models.DTO;

namespace KREG.XAML.Converters
{
    public class IndividProvListToSelectedConverter : IValueConverter
    {
        private const string ValiderasEj = "Valideras ej mot Totalvikt";

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!(value is DtoProvtypForIndividProver dtoProvtypForIndividProver))
            {
                return string.Empty;
            }

            switch (dtoProvtypForIndividProver.AdwProvTyp.Id)
            {
                case 73:
                    // First() throws on an empty IndividproverForProvtyp, so these three cases
                    // need at least one prov; the ?. only covers a missing gonad status type or
                    // age structure.
                    return dtoProvtypForIndividProver.IndividproverForProvtyp.First().AdwGonadstatusTyp?.GonsTypNamn;
                case 72:
                    return dtoProvtypForIndividProver.IndividproverForProvtyp.First().AdwAldersstruktur?.AldersstrukturNamn;
                case 74:
                    // A first prov without FiskeId takes its name from KregSammansattUndersokning;
                    // otherwise the name comes from KregFiske.
                    return dtoProvtypForIndividProver.IndividproverForProvtyp.First().FiskeId == null ? dtoProvtypForIndividProver.IndividproverForProvtyp.First().KregSammansattUndersokning.Namn : dtoProvtypForIndividProver.IndividproverForProvtyp.First().KregFiske.Namn;
                case (int)Common.Enums.IndividProvTyp.Populationsstruktur:
                    // These four cases share one rule: a validated provtyp shows no text (null),
                    // an unvalidated one shows the ValiderasEj label.
                    if (dtoProvtypForIndividProver.Valideras)
                    {
                        return null;
                    }

                    return ValiderasEj;
                case (int)Common.Enums.IndividProvTyp.LasertImarkering:
                    if (dtoProvtypForIndividProver.Valideras)
                    {
                        return null;
                    }

                    return ValiderasEj;
                case (int)Common.Enums.IndividProvTyp.NationellMiljoovervakning:
                    if (dtoProvtypForIndividProver.Valideras)
                    {
                        return null;
                    }

                    return ValiderasEj;
                case (int)Common.Enums.IndividProvTyp.Fenparasiter:
                    if (dtoProvtypForIndividProver.Valideras)
                    {
                        return null;
                    }

                    return ValiderasEj;
                default:
                    return string.Empty;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
