/*
 * Reads the DisplayAttribute of an enum member by reflection and returns either its Name or its
 * Order as a string.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;

namespace KREG.Common.Extensions
{
    public static class EnumExtensions
    {
        public static string GetDisplayName(this System.Enum enumValue)
        {
            // Null and undefined values, such as 0 on an enum whose members start at 1, return an
            // empty string before any reflection runs.
            if (enumValue == null)
                return string.Empty;
            if (!Enum.IsDefined(enumValue.GetType(), enumValue))
                return string.Empty;
            // The member is found through ToString, so for a value shared by aliases the attribute
            // comes from whichever name ToString returns.
            var member = enumValue.GetType().GetMember(enumValue.ToString()).FirstOrDefault();
            if (member == null)
                return null;
            var displayAttribute = member.GetCustomAttributes(typeof(DisplayAttribute), false).FirstOrDefault() as DisplayAttribute;
            // Returns null, not an empty string, when the member has no DisplayAttribute.
            return displayAttribute?.GetName();
        }

        public static string GetOrder(this System.Enum enumValue)
        {
            if (enumValue == null)
                return string.Empty;
            if (!Enum.IsDefined(enumValue.GetType(), enumValue))
                return string.Empty;
            var member = enumValue.GetType().GetMember(enumValue.ToString()).FirstOrDefault();
            if (member == null)
                return null;
            var displayAttribute = member.GetCustomAttributes(typeof(DisplayAttribute), false).FirstOrDefault() as DisplayAttribute;
            // GetOrder yields a nullable int: an unset Order gives an empty string, and Order 3
            // gives "3".
            return displayAttribute?.GetOrder().ToString();
        }
    }
}
