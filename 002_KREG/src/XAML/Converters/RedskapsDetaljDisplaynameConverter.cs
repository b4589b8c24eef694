/*
 * Turns an AdwRedskapsdetalj into its label. It shows the capitalized ReddetNamn when
 * ReddetMsakstorlekMm is null, otherwise the ReddetMsakstorlekMm value, and "Hela redskapet" for
 * null or any other value.
 */
namespace KREG.XAML.Converters
{
    using System;
    using System.Globalization;
    using System.Windows.Data;

    using KREG.Common.Extensions;
    using KREG.Models;

    public class RedskapsDetaljDisplaynameConverter : IValueConverter
    {
        private const string HelaRedskapet = "Hela redskapet";
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is AdwRedskapsdetalj adwRedskapsdetalj)
            {
                if (adwRedskapsdetalj.ReddetMsakstorlekMm == null)
                {
                    return adwRedskapsdetalj.ReddetNamn.CapitalizeFirstLetter();
                }
            }

            // This is reached for an AdwRedskapsdetalj only when ReddetMsakstorlekMm has a value,
            // and that value is returned unformatted.
            if (value is AdwRedskapsdetalj adwRedskapsdetaljMm)
            {
                return adwRedskapsdetaljMm.ReddetMsakstorlekMm;
            }

            // Null or a value of any other type shows Hela redskapet.
            return HelaRedskapet;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
