using System;
using System.Globalization;
using System.Windows.Data;
using GPSPrivobex.Extensions;
using KREG.BusinessRules.Rules;
using KREG.Common.Enums;
using KREG.Models;

namespace KREG.XAML.Converters
{
    public class BioprovStatusToAvvikelseConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!(value is KregBiologisktProv kregBiologisktProv))
            {
                return null;
            }

            // Validation reruns on every binding update and reads the length standard, catch
            // weight and weightless catch for the sample's fiske.
            var kregFiskeService = App.Contanier.GetInstance<Services.KregFiskeService>();
            var fiskeId = kregBiologisktProv.KregReseObservation.KregResa.KregFiske.Id;
            // A missing catch weight is passed as 0.
            var resultat = BusinessRulesRegisterFiske.ValidateBiologisktProv(kregBiologisktProv, (LangdstandardUnit)kregFiskeService.GetLangdstandard(fiskeId).LgrstdId, kregFiskeService.Get(fiskeId).FangstviktIGram.GetValueOrDefault(), kregFiskeService.GetFangstUtanVikt(fiskeId));

            // Only non-approved statuses carry the validation message, as "<status>: <message>";
            // GODKAND shows the status name alone.
            return kregBiologisktProv.Status != ProvStatus.GODKAND
                ? kregBiologisktProv.Status.GetDisplayName() + ": " + resultat.Message
                : kregBiologisktProv.Status.GetDisplayName();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
