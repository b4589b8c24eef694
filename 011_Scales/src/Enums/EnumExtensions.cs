/*
 * Reads the Display attribute name of an enum value.
 */
namespace Scales.Enums
{
    #region Using Directives
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.Linq;
    using System.Reflection;
    #endregion

    public static class EnumExtensions
    {
        /// <summary>
        /// Null and values not defined in the enum give an empty string; a defined member without a
        /// Display attribute gives null.
        /// </summary>
        public static string GetDisplayName(this Enum enumValue)
        {
            if (enumValue == null)
            {
                return string.Empty;
            }

            return !Enum.IsDefined(enumValue.GetType(), enumValue)
                ? string.Empty
                : enumValue.GetType().GetMember(enumValue.ToString())
                    .FirstOrDefault()?.GetCustomAttribute<DisplayAttribute>()?.GetName();
        }
    }
}
