/*
 * Chooses a background brush for an individual's provtyp cell from bound values: [0] a selection
 * flag, [2] an AdwIndProvtyp, [3] a DtoIndivid and [4] a DtoProvtypForIndividProver. An unselected
 * flag gives gray; otherwise every individual belonging to the DtoIndivid is fetched and checked,
 * and the age provtyp is coloured by the default-age check while other provtypes are coloured by
 * whether any value is set.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;
using KREG.Common.Enums;
using KREG.Common.Extensions;
using KREG.Models;
using KREG.Models.DTO;
using KREG.Services;
using KREG.XAML.Enums;

namespace KREG.XAML.Converters
{
    public class IndividParemeterToBackgroundColorConverter : IMultiValueConverter
    {
        /// <summary>
        /// Instance fields cleared and refilled on each Convert call, holding one entry per
        /// individual for the current call only, so nothing from earlier calls carries over.
        /// </summary>
        private readonly ICollection<bool> parameterSetCollection = new List<bool>();
        private readonly ICollection<bool> parameterColorCollection = new List<bool>();

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            var grayBrush = Application.Current.TryFindResource(StandardBrushes.GrayLightBrush.GetDisplayName()) as SolidColorBrush;
            var cyanLightBrush = Application.Current.TryFindResource(StandardBrushes.SelectedInfoBrush.GetDisplayName()) as SolidColorBrush;
            var successBrush = Application.Current.TryFindResource(StandardBrushes.SuccessBrush.GetDisplayName()) as SolidColorBrush;
            var warningBrush = Application.Current.TryFindResource(StandardBrushes.VarningBrush.GetDisplayName()) as SolidColorBrush;


            var malbild = values[0];
            var individ = values[3] as DtoIndivid;
            var individProvTyp = values[2] as AdwIndProvtyp;
            var individprovForProvtyp = (values[4] as DtoProvtypForIndividProver)?.IndividproverForProvtyp;
            // Anything other than a boxed true, including null or an unset binding, counts as not
            // selected.
            var malbildIsSelected = malbild is bool b && b;
            if (!malbildIsSelected)
            {
                return grayBrush;
            }

            var individs = App.Contanier.GetInstance<KregIndividService>().GetAllIndividerForIndivid(values[3] as DtoIndivid);

            parameterSetCollection.Clear();
            parameterColorCollection.Clear();

            foreach (var kregIndivid in individs)
            {
                parameterSetCollection.Add(individProvTyp != null && App.Contanier.GetInstance<KregIndividParameterService>().CheckIfProvtypValueExistsForIndivid(kregIndivid, (IndividProvTyp)individProvTyp.Id));
                parameterColorCollection.Add(AddDefaultAlderForColor(individProvTyp, kregIndivid, individprovForProvtyp));
            }

            // Example: for the age provtyp, two individuals where one accepted the default
            // combination give the warning brush; if neither did, success is shown even when no
            // value is set.
            if (individProvTyp != null && individProvTyp.Id == (int)IndividProvTyp.Alder)
            {
                return parameterColorCollection.Any(p => p) ? warningBrush : successBrush;
            }

            return parameterSetCollection.Any(p => p) ? successBrush : cyanLightBrush;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// True only when provtyp and prov list are both given, the individual has a value for that
        /// provtyp, its DefaultAldersstrukturKombinationAccepted is true (null reads as false), and
        /// its own KregIndividProv is among the provs bound for the provtyp.
        /// </summary>
        private static bool AddDefaultAlderForColor(AdwIndProvtyp provtyp, KregIndivid individ, IEnumerable<KregIndividProv> kregIndividProver)
        {
            if (provtyp != null)
            {
                if (kregIndividProver != null)
                {
                    if (App.Contanier.GetInstance<KregIndividParameterService>().CheckIfProvtypValueExistsForIndivid(individ, (IndividProvTyp)provtyp.Id))
                    {
                        if (individ.DefaultAldersstrukturKombinationAccepted.GetValueOrDefault())
                        {
                            return kregIndividProver.Contains(individ.KregIndividProv);
                        }
                    }
                }
            }

            return false;
        }
    }
}
