/*
 * Value converters for XAML bindings. JsonValueConverter formats Json.NET leaf values for display:
 * it replaces integer ids with names or enum values chosen by the value's JSON path, quotes
 * strings and shows nulls as Null. JsonMethodToValueConverter calls a parameterless method named
 * by the converter parameter. IndividPropertiesToColorConverter turns flags on a KregIndivid into
 * a brush colour string. All three are one-way, and ConvertBack throws.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using Newtonsoft.Json.Linq;

namespace KREG.XAML.Converters
{
    /// <summary>
    /// Works on one JValue at a time. Containers such as JObject or JArray fail the cast and pass
    /// through unchanged.
    /// </summary>
    public sealed class JsonValueConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var jval = value as JValue;

            if (jval == null)
                return value;

            // The id lookup runs before the type switch. A replaced id comes out of the final
            // return, while strings and nulls are formatted from jval itself.
            value = GetTextValueForId(value, jval);

            switch (jval.Type)
            {

                case JTokenType.String:
                    // Example: the string token abc is shown as "abc", quotes included.
                    return "\"" + jval.Value + "\"";

                case JTokenType.Null:
                    // A JSON null is shown as the literal text Null rather than as an empty field.
                    return "Null";
            }

            // Any other token type returns either the looked-up text or enum, or the original
            // JValue.
            return value;
        }


        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException(this.GetType().Name + " can only be used for one way conversion.");
        }

        /// <summary>
        /// Only Int64 values, the type Json.NET uses for JSON integers, are looked up. Every other
        /// value returns unchanged. The branches test the path with Contains, so the first key in
        /// this chain found anywhere in the path wins. Example: path Individ.ArtId with value 12
        /// gives the ArtbestNamn of AdwArtService.Get(12). Convert.ToInt32 throws OverflowException
        /// for ids outside the Int32 range.
        /// </summary>
        private static object GetTextValueForId(object value, JValue jval)
        {
            if (!(jval.Value is Int64))
            {
                return value;
            }
            // A path that matches none of the keys leaves value as the JValue passed in.
            if (jval.Path != null && jval.Path.Contains("AreaId"))
            {
                value = App.Contanier.GetInstance<KREG.Services.AdwAreaService>().Get(System.Convert.ToInt32(jval.Value)).AreaNamn;
            }
            else if (jval.Path != null && jval.Path.Contains("RedId"))
            {
                value = App.Contanier.GetInstance<KREG.Services.AdwRedskapService>().Get(System.Convert.ToInt32(jval.Value)).Redskap;
            }
            else if (jval.Path != null && jval.Path.Contains("RedgrundtypId"))
            {
                value = App.Contanier.GetInstance<KREG.Services.AdwRedskapGrundTypService>().Get(System.Convert.ToInt32(jval.Value)).RedgrtypNamn;
            }
            else if (jval.Path != null && jval.Path.Contains("RedskapsdetaljnivaId"))
            {
                value = App.Contanier.GetInstance<KREG.Services.AdwRedskapDetaljnivaService>().Get(System.Convert.ToInt32(jval.Value)).ReddetnivaNamn;
            }
            else if (jval.Path != null && jval.Path.Contains("LgrstdId"))
            {
                value = App.Contanier.GetInstance<KREG.Services.AdwLangdStandardService>().Get(System.Convert.ToInt32(jval.Value)).LgrstdNamn;
            }
            else if (jval.Path != null && jval.Path.Contains("FisketypId"))
            {
                value = App.Contanier.GetInstance<KREG.Services.AdwFiskeTypService>().Get(System.Convert.ToInt32(jval.Value)).FisketypNamn;
            }
            else if (jval.Path != null && jval.Path.Contains("TidtypId"))
            {
                value = App.Contanier.GetInstance<KREG.Services.AdwTidTypService>().Get(System.Convert.ToInt32(jval.Value)).TidtypNamn;
            }
            else if (jval.Path != null && jval.Path.Contains("UplanId"))
            {
                value = App.Contanier.GetInstance<KREG.Services.AdwUndersokPlanService>().Get(System.Convert.ToInt32(jval.Value)).UplanNamn;
            }
            else if (jval.Path != null && jval.Path.Contains("PersId"))
            {
                value = App.Contanier.GetInstance<KREG.Services.AdwPersonService>().Get(System.Convert.ToInt32(jval.Value)).FullstandigtNamn;
            }
            else if (jval.Path != null && jval.Path.Contains("FiskeId"))
            {
                value = App.Contanier.GetInstance<KREG.Services.KregFiskeService>().Get(System.Convert.ToInt32(jval.Value)).Namn;
            }
            else if (jval.Path != null && (jval.Path.Contains("FangstomradeId") || jval.Path.Contains("FangomradeId")))
            {
                value = App.Contanier.GetInstance<KREG.Services.AdwFangstomradeService>().Get(System.Convert.ToInt32(jval.Value)).FangomrNamn;
            }
            else if (jval.Path != null && jval.Path.Contains("OmgivningsDataTypId"))
            {
                value = App.Contanier.GetInstance<KREG.Services.AdwOmgivningsDefaultDataService>().Get(System.Convert.ToInt32(jval.Value)).OmgdtypNamn;
            }
            else if (jval.Path != null && jval.Path.Contains("ArtId"))
            {
                value = App.Contanier.GetInstance<KREG.Services.AdwArtService>().Get(System.Convert.ToInt32(jval.Value)).ArtbestNamn;
            }
            else if (jval.Path != null && jval.Path.Contains("AldersstrukturId"))
            {
                value = App.Contanier.GetInstance<KREG.Services.AdwAldersstrukturService>().Get(System.Convert.ToInt32(jval.Value)).AldersstrukturNamn;
            }
            else if (jval.Path != null && jval.Path.Contains("ResaId"))
            {
                value = App.Contanier.GetInstance<KREG.Services.KregResaService>().Get(System.Convert.ToInt32(jval.Value)).ResaIdentifiering;
            }
            else if (jval.Path != null && jval.Path.Contains("ReseObservationId"))
            {
                // Shows the Nr of the linked KregObservation rather than a name.
                value = App.Contanier.GetInstance<KREG.Services.KregReseObservationService>().Get(System.Convert.ToInt32(jval.Value)).KregObservation.Nr;
            }
            else if (jval.Path != null && jval.Path.Contains("RedskapDetaljId"))
            {
                var detalj = App.Contanier.GetInstance<KREG.Services.AdwRedskapDetaljService>().Get(System.Convert.ToInt32(jval.Value));
                // Joins two fields with a space. For example, ReddetNamn X with
                // ReddetMsakstorlekMm 10 gives "X 10".
                value = detalj.ReddetNamn + " " + detalj.ReddetMsakstorlekMm;
            }
            else if (jval.Path != null && jval.Path.Contains("SjukId"))
            {
                value = App.Contanier.GetInstance<KREG.Services.AdwSymptomsjukdomService>().Get(System.Convert.ToInt32(jval.Value)).SymsjukNamn;
            }
            else if (jval.Path != null && jval.Path.Contains("ObservationType"))
            {
                // The enum value is returned for display. A number with no named member still
                // casts and displays as the number.
                value = (KREG.Common.Enums.ObservationType)System.Convert.ToInt32(jval.Value);
            }
            else if (jval.Path != null && jval.Path.Contains("CollectionOpportunity"))
            {
                value = (KREG.Common.Enums.CollectionOpportunity)System.Convert.ToInt32(jval.Value);
            }
            else if (jval.Path != null && jval.Path.Contains("StnId"))
            {
                value = App.Contanier.GetInstance<KREG.Services.AdwStationService>().Get(System.Convert.ToInt32(jval.Value)).StnNamn;
            }
            else if (jval.Path != null && jval.Path.Contains("MetodikId"))
            {
                value = (KREG.Common.Enums.Metodiker)System.Convert.ToInt32(jval.Value);
            }
            else if (jval.Path != null && jval.Path.Contains("KvalitetKonfirmerad"))
            {
                value = (KREG.Common.Enums.KvalitetKonfirmerad)System.Convert.ToInt32(jval.Value);
            }
            else if (jval.Path != null && jval.Path.Contains("Individ.Kon"))
            {
                value = (KREG.Common.Enums.Kon)System.Convert.ToInt32(jval.Value);
            }
            else if (jval.Path != null && jval.Path.Contains("ParameterTypId"))
            {
                value = App.Contanier.GetInstance<KREG.Services.AdwIndividProvTypService>().Get(System.Convert.ToInt32(jval.Value)).Namn;
            }
            else if (jval.Path != null && jval.Path.Contains("AdwPersonKontrollantId"))
            {
                // Uses the same person service and FullstandigtNamn field as the PersId branch.
                value = App.Contanier.GetInstance<KREG.Services.AdwPersonService>().Get(System.Convert.ToInt32(jval.Value)).FullstandigtNamn;
            }

            return value;
        }
    }


    public sealed class JsonMethodToValueConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Returns null if there is no bound object or the parameter is not a string.
            if (value == null || !(parameter is string methodName)) return null;

            var methodInfo = value.GetType().GetMethod(methodName, Type.EmptyTypes);
            // GetMethod with Type.EmptyTypes finds only a public parameterless method. If there is
            // none the result is null; otherwise the method's return value becomes the binding
            // value.
            return methodInfo == null ? null : methodInfo.Invoke(value, null);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException(this.GetType().Name + " can only be used for one way conversion.");
        }
    }


    public class IndividPropertiesToColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A parameter of exactly the int 99 turns on the comment check. Any other int, or a
            // parameter that is not an int, skips it.
            const int Kommentar = 99;

            var KndIndivid = value as KREG.Models.KregIndivid;

            if (KndIndivid == null)
                return null;

            if (parameter is int p)
            {
                if (p == Kommentar && KndIndivid.KommentarExists == true)
                {
                    // The comment warning wins over the weight flag, but only when the parameter
                    // asks for it. The resource key is the enum member's display name. The brush's
                    // colour string is returned, or null when the resource is missing or is not a
                    // SolidColorBrush.
                    return (System.Windows.Application.Current.TryFindResource(KREG.Common.Extensions.EnumExtensions.GetDisplayName(KREG.XAML.Enums.StandardBrushes.VarningBrush)) as System.Windows.Media.SolidColorBrush)?.ToString();
                }
            }
            // Without a comment match, a true weight-deviation flag selects DangerBrush and
            // anything else selects BgBrush.
            if (KndIndivid.HasIndivdAvvikelseVikt == true)
            {
                return (System.Windows.Application.Current.TryFindResource(KREG.Common.Extensions.EnumExtensions.GetDisplayName(KREG.XAML.Enums.StandardBrushes.DangerBrush)) as System.Windows.Media.SolidColorBrush)?.ToString();
            }
            else
            {
                return (System.Windows.Application.Current.TryFindResource(KREG.Common.Extensions.EnumExtensions.GetDisplayName(KREG.XAML.Enums.StandardBrushes.BgBrush)) as System.Windows.Media.SolidColorBrush)?.ToString();
            }

        }

        /// <summary>
        /// One-way only: converting back throws.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
            => throw new NotImplementedException();
    }
}
