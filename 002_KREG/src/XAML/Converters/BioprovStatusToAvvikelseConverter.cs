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

            // Validation reruns on every binding update and reads the length standard, weightless
            // catch and weight unit for the sample's fiske.
            var kregFiskeService = App.Contanier.GetInstance<Services.KregFiskeService>();
            var fiskeId = kregBiologisktProv.KregReseObservation.KregResa.KregFiske.Id;
            // As RegisterBiologiskL_ngdklasserVm.ValideraBioProv: classes stored in mm (Mm, FL mm)
            // are passed as Cm, which the rule converts to cm; a missing gram flag reads as kg.
            var unit = kregFiskeService.GetLangdstandard(fiskeId).MmStandard ? LangdstandardUnit.Cm : LangdstandardUnit.Mm;
            var resultat = BusinessRulesRegisterFiske.ValidateBiologisktProv(kregBiologisktProv, unit, kregFiskeService.GetFangstUtanVikt(fiskeId), kregFiskeService.Get(fiskeId).FangstviktIGram == true);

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
