/*
 * Adds helpers that keep the leftmost or rightmost characters of a string and tolerate null input.
 */
using System;

namespace GPSPrivobex.Extensions
{
    public static class StringExtensions
    {
        public static string Left(this string value, int maxLength)
        {
            if (string.IsNullOrEmpty(value))
                return value;
            // A negative length counts as its absolute value, so "abcdef".Left(-3) returns "abc".
            maxLength = Math.Abs(maxLength);

            return value.Length <= maxLength
                ? value
                : value.Substring(0, maxLength);
        }

        public static string Right(this string sValue, int iMaxLength)
        {
            // Null becomes an empty string here, while Left returns null unchanged;
            // "abcdef".Right(2) gives "ef".
            if (String.IsNullOrEmpty(sValue))
                sValue = String.Empty;
            else if (sValue.Length > iMaxLength)
                sValue = sValue.Substring(sValue.Length - iMaxLength, iMaxLength);

            return sValue;
        }
    }
}
