/*
 * Reads the DisplayAttribute name of an enum value through reflection.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Reflection;

namespace GPSPrivobex.Extensions
{
    public static class EnumExtensions
    {
        public static string GetDisplayName(this Enum enumValue)
        {
            if (enumValue == null)
                return string.Empty;

            // Null or undefined values, such as an out-of-range cast, give an empty string; a
            // defined member with no Display attribute gives null.
            if (!Enum.IsDefined(enumValue.GetType(), enumValue))
                return string.Empty;

            return enumValue.GetType()
                        .GetMember(enumValue.ToString())
                        .FirstOrDefault()
                        ?.GetCustomAttribute<DisplayAttribute>()
                        ?.GetName();
        }
    }
}
