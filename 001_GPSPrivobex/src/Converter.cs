/*
 * Converts NMEA coordinate text into decimal degrees, and then decimal degrees into a string of
 * whole degrees and decimal minutes. ConvertNmeaCoordinatesToDecimal returns invariant-culture
 * strings from ConvertToDecimal. Callers parse these back to decimals before passing them to
 * ConvertDecimalCoordinatesToDms, which formats each axis through DecimalToDegMinSec.
 */
using System;
using System.Globalization;
using System.Linq;

namespace GPSPrivobex
{
    public static class Converter
    {
        public static Coordinates ConvertNmeaCoordinatesToDecimal(string latitude, string longitude)
        {
            // If either input is null or empty, both properties of the returned Coordinates stay
            // null.
            if (string.IsNullOrEmpty(latitude) | string.IsNullOrEmpty(longitude))
                return new Coordinates();

            return new Coordinates
            {
                Latitude = ConvertToDecimal(latitude).ToString(CultureInfo.InvariantCulture),
                Longitude = ConvertToDecimal(longitude).ToString(CultureInfo.InvariantCulture)
            };
        }

        public static Coordinates ConvertDecimalCoordinatesToDms(decimal latitude, decimal longitude)
        {
            // A zero on either axis also gives a Coordinates with null properties, so a position
            // exactly on the equator or the prime meridian produces no text.
            if (latitude == 0 | longitude == 0)
                return new Coordinates();

            return new Coordinates
            {
                Latitude = DecimalToDegMinSec(latitude).DmsString,
                Longitude = DecimalToDegMinSec(longitude).DmsString
            };
        }

        private static decimal ConvertToDecimal(string coordinate)
        {
            bool convertSuccessful = decimal.TryParse(coordinate, NumberStyles.Any, CultureInfo.InvariantCulture.NumberFormat, out decimal decimalCoordinate);
            if (!convertSuccessful)
                return 0;
            // The value is read as ddmm.mmmm with an optional sign: for -4807.038, degrees are 48,
            // minutes 7.038, and the result is -(48 + 7.038/60) = -48.1173. Text that fails to
            // parse yields 0.
            decimal firstPart = Math.Floor(Math.Abs(decimalCoordinate) / 100);
            decimal secondPart = Math.Abs(decimalCoordinate) - firstPart * 100;
            return Math.Sign(decimalCoordinate) * (firstPart + (secondPart / 60));
        }

        private static CoordinateDms DecimalToDegMinSec(decimal decimalCoordinate)
        {
            CoordinateDms dms = new CoordinateDms { Degrees = Convert.ToInt32(Math.Truncate(decimalCoordinate)) };
            // Seconds holds the leftover fraction of a minute. For 48.1173 this gives Degrees 48,
            // Minutes 7, Seconds 0.038 and the string "48 7.038", with minutes rounded to three
            // places.
            dms.Minutes = Convert.ToInt32(Math.Truncate((decimalCoordinate - dms.Degrees) * 60));
            dms.Seconds = ((decimalCoordinate - dms.Degrees) * 60) - dms.Minutes;

            dms.DmsString = dms.Degrees.ToString(CultureInfo.InvariantCulture) + " " + Math.Round(dms.Minutes + dms.Seconds, 3).ToString(CultureInfo.InvariantCulture);

            return dms;
        }
    }

    public class CoordinateDms
    {
        public decimal Degrees { get; set; }
        public decimal Minutes { get; set; }
        public decimal Seconds { get; set; }
        public string DmsString { get; set; }
    }

    public class Coordinates
    {
        public string Latitude { get; set; }
        public string Longitude { get; set; }
    }
}
