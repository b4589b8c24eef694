/*
 * String helpers used while parsing scale output.
 */
namespace Scales.Enums
{
    public static class StringExtensions
    {
        /// <summary>
        ///     Changes all signs "." to ","
        /// </summary>
        /// <param name="stringToCheck">string to change</param>
        public static string AdjustDecimalPoint(this string stringToCheck)
        {
            return stringToCheck.Replace(".", ",");
        }

        /// <summary>
        /// Returns the last length characters; null, empty and shorter strings come back unchanged.
        /// Example: "12 g\r\n".Right(2) is "\r\n".
        /// </summary>
        public static string Right(this string stringToCheck, int length)
        {
            return string.IsNullOrEmpty(stringToCheck) || stringToCheck.Length <= length ? stringToCheck : stringToCheck.Substring(stringToCheck.Length - length, length);
        }
    }
}
