using System;
using System.Collections.Generic;
using System.Linq;

namespace KREG.Common.Extensions
{
    public static class StringExtensions
    {
        /// <summary>
        /// Null or empty input comes back unchanged. A negative length counts as its absolute value.
        /// </summary>
        public static string Left(this string value, int maxLength)
        {
            if (string.IsNullOrEmpty(value))
                return value;
            maxLength = Math.Abs(maxLength);

            return value.Length <= maxLength ? value : value.Substring(0, maxLength);
        }

        /// <summary>
        /// Unlike Left, null comes back as an empty string, and a negative length throws from
        /// Substring.
        /// </summary>
        public static string Right(this string value, int maxLength)
        {
            if (string.IsNullOrEmpty(value))
                return string.Empty;

            return value.Length > maxLength ? value.Substring(value.Length - maxLength, maxLength) : value;
        }

        /// <summary>
        /// True only when every character is a digit; null or empty is not numeric.
        /// </summary>
        public static bool IsNumeric(this string value)
        {
            return !string.IsNullOrEmpty(value) && value.All(char.IsDigit);
        }

        /// <summary>
        /// True when the text parses as a date under the current culture.
        /// </summary>
        public static bool IsDate(this string value)
        {
            return DateTime.TryParse(value, out _);
        }

        /// <summary>
        /// True when the text holds a character other than a letter, a digit, a space or one of
        /// - . ( ), the characters BusinessRulesMessages.InvalidName lists as valid.
        /// </summary>
        public static bool CheckForInvalidCharacters(this string value)
        {
            return value.Any(c => !char.IsLetterOrDigit(c) && " -.()".IndexOf(c) < 0);
        }

        /// <summary>
        /// Cuts the text into pieces of at most chunkSize characters; only the last may be shorter.
        /// </summary>
        public static IEnumerable<string> SplitBy(this string value, int chunkSize)
        {
            for (var i = 0; i < value.Length; i += chunkSize)
                yield return value.Substring(i, Math.Min(chunkSize, value.Length - i));
        }

        /// <summary>
        /// Parses a member name (or number), ignoring case. Text that does not parse gives default(T).
        /// </summary>
        public static T ToEnum<T>(this string value) where T : struct, Enum
        {
            return value.ToEnum(default(T));
        }

        /// <summary>
        /// Parses a member name (or number), ignoring case. Text that does not parse gives defaultValue.
        /// </summary>
        public static T ToEnum<T>(this string value, T defaultValue) where T : struct, Enum
        {
            return Enum.TryParse(value, true, out T result) ? result : defaultValue;
        }

        /// <summary>
        /// Null or empty input comes back unchanged; only the first character changes.
        /// </summary>
        public static string CapitalizeFirstLetter(this string value)
        {
            if (string.IsNullOrEmpty(value))
                return value;

            return char.ToUpper(value[0]) + value.Substring(1);
        }

        /// <summary>
        /// Null comes back as null; text no longer than count comes back unchanged.
        /// </summary>
        public static string TakeFirstNCharacters(this string value, int count)
        {
            if (value == null || value.Length <= count)
                return value;

            return value.Substring(0, count);
        }
    }
}
