/*
 * Checks the bounds of a biological length class and picks out catch types. Each check builds a
 * ValidationResult tagged with the id read from its own BusinessRulesAttribute. A missing or
 * placeholder bound gives a Warning rather than a hard failure. A usable bound gives an Ok result
 * that has no title or message.
 */
using KREG.BusinessRules.Common;
using KREG.Common.Enums;
using KREG.Models;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace KREG.BusinessRules.Rules
{
    public static class BussinesRulesRegisterBiologiskLängdklass
    {
        /// <summary>
        /// Kontrollera längdklassen Min
        /// </summary>
        /// <param name="minLangd">min längd</param>
        /// <returns>poster med fel</returns>
        [BusinessRules("B020.1")]
        public static ValidationResult ValidateMinLangdklass(decimal? minLangd)
        {
            // A minimum of 999 is handled exactly like a missing minimum.
            const int Unknown = 999;

            // Reads the "B020.1" id from this method's attribute so the result names the rule that
            // produced it.
            var rule = GetRule(MethodInfo.GetCurrentMethod());

            // Example: minLangd 999 or null gives Succeeded false with severity Warning; 50
            // passes.
            if (minLangd == null || minLangd == Unknown)
            {
                return new ValidationResult
                {
                    Title = BusinessRulesTitles.LangdklassVärden,
                    Succeeded = false,
                    Message = BusinessRulesMessages.MinLangd,
                    Rule = rule,
                    ValidationSeverity = ValidationSeverity.Warning
                };
            }

            // A passing result carries no Title or Message, only the rule id and Ok.
            return new ValidationResult
            {
                Succeeded = true,
                ValidationSeverity = ValidationSeverity.Ok,
                Rule = rule,
            };
        }

        /// <summary>
        /// Kontrollera längdklassen Max
        /// </summary>
        /// <returns>poster med fel</returns>
        [BusinessRules("B020.2")]
        public static ValidationResult ValidateMaxLangdklass(decimal? maxLangd)
        {
            var rule = GetRule(MethodInfo.GetCurrentMethod());

            // For the maximum, zero is the placeholder value, where the minimum uses 999; null or
            // 0 gives the warning.
            if (maxLangd == null || maxLangd == 0)
            {
                return new ValidationResult
                {
                    Title = BusinessRulesTitles.LangdklassVärden,
                    Succeeded = false,
                    Message = BusinessRulesMessages.MaxLangd,
                    Rule = rule,
                    ValidationSeverity = ValidationSeverity.Warning
                };
            }

            return new ValidationResult
            {
                Succeeded = true,
                ValidationSeverity = ValidationSeverity.Ok,
                Rule = rule,
            };
        }

        /// <summary>
        /// Kolla vilka fångsttyper som hör till ett bioprov
        /// </summary>
        /// <param name="adwFangstyper">fångsttyper</param>
        /// <returns>Fångsttyper som hör till ett bioprov</returns>
        [BusinessRules("B051")]
        public static IEnumerable<AdwFangstyp> GetFangsttyperForBioProv(IEnumerable<AdwFangstyp> adwFangstyper)
        {
            // Keeps only the entries whose FangsttypTypNr equals the integer value of
            // FangsttypTyp.Biologiskt. The filter is lazy and runs when the result is enumerated,
            // and a null sequence throws ArgumentNullException.
            return adwFangstyper.Where(w =>  w.FangsttypTypNr == (int)FangsttypTyp.Biologiskt);
        }

        private static string GetRule(MethodBase method)
        {
            // Takes the first BusinessRulesAttribute on the method; a method without one makes the
            // [0] index throw.
            var attribute = (BusinessRulesAttribute)method.GetCustomAttributes(typeof(BusinessRulesAttribute), true)[0];
            return attribute.Id;
        }
    }
}
