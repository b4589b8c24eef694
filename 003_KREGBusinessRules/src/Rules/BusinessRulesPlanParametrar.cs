/*
 * Checks the catch types (fångsttyper) chosen for a fishing event (KregFiske) and proposes a
 * default set of them. ValidateDefaultFangstTyper warns when any of four recommended types is
 * absent from the selection, and ValidateParametrar returns the single rule check that at least
 * one type is chosen. GetRecommendedFangsttyper builds the suggested list from the types on offer,
 * based on the fishing type. Rule ids come from each method's own BusinessRules attribute, read
 * through reflection by GetRule.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using KREG.BusinessRules.Common;
using KREG.Common.Enums;
using KREG.Models;
using KREG.Common.Extensions;


namespace KREG.BusinessRules.Rules
{
    public static class BusinessRulesPlanParametrar
    {
        /// <summary>
        /// Starts as a passing Info result and adds the name of each missing recommended type on
        /// its own line. Any miss clears Succeeded but only raises severity to Warning, not Error.
        /// Because All() is true on an empty sequence, an empty selection lists all four types.
        /// </summary>
        public static ValidationResult ValidateDefaultFangstTyper(KregFiske fiske)
        {
            var result = new ValidationResult();
            result.Succeeded = true;
            result.ValidationSeverity = ValidationSeverity.Info;

            var message = $"Följande rekommenderade fångsttyper har valts bort:\n\n";

            if (fiske.AdwFangsttyper.All(f => f.FangtypId != (int)RecomendedFangsttyp.Otill_lattFiske))
            {
                message += $"{RecomendedFangsttyp.Otill_lattFiske.GetDisplayName()}\n";
                result.Succeeded = false;
            }

            if (fiske.AdwFangsttyper.All(f => f.FangtypId != (int)RecomendedFangsttyp.Oslaktat))
            {
                message += $"{RecomendedFangsttyp.Oslaktat.ToString()}\n";
                result.Succeeded = false;
            }

            if (fiske.AdwFangsttyper.All(f => f.FangtypId != (int)RecomendedFangsttyp.Ej_angegivet))
            {
                message += $"{RecomendedFangsttyp.Ej_angegivet.GetDisplayName()}\n";
                result.Succeeded = false;
            }

            if (fiske.AdwFangsttyper.All(f => f.FangtypId != (int)RecomendedFangsttyp.Oskaplig_metodik))
            {
                message += $"{RecomendedFangsttyp.Oskaplig_metodik.GetDisplayName()}\n";
                result.Succeeded = false;
            }

            // The message is only set on failure, so a passing result carries no text.
            if (!result.Succeeded)
            {
                result.Message = message;
                result.ValidationSeverity = ValidationSeverity.Warning;
            }

            return result;
        }

        /// <summary>
        /// Returns a list so callers can merge it with other rule groups; it currently holds one
        /// result.
        /// </summary>
        public static IEnumerable<ValidationResult> ValidateParametrar(KregFiske fiske)
        {
            var result = new List<ValidationResult>();

            result.Add(ValidateFangsttyp(fiske));
            return result;
        }


        [BusinessRules("B026")]
        public static IEnumerable<AdwFangstyp> GetRecommendedFangsttyper(KregFiske fiske, IEnumerable<AdwFangstyp> avaliableFangsttyper)
        {
            var recommendedFangsttyper = new List<AdwFangstyp>();

            if (fiske.AdwFisketyp?.FisketypId == 1)  //Förundersökning
            {
                recommendedFangsttyper.AddRange(avaliableFangsttyper.Where(f => f.FangtypId == (int)RecomendedFangsttyp.Forsok || f.FangtypId == (int)RecomendedFangsttyp.Fritidsfiske || f.FangtypId == (int)RecomendedFangsttyp.Provfiske));
            }
            else if (fiske.AdwFisketyp?.FisketypId == 2)
            {
                recommendedFangsttyper.Add(avaliableFangsttyper.FirstOrDefault(f => f.FangtypId == (int)RecomendedFangsttyp.Kommersiell_trol));
            }

            recommendedFangsttyper.Add(avaliableFangsttyper.FirstOrDefault(f => f.FangtypId == (int)RecomendedFangsttyp.Oskaplig_metodik));
            recommendedFangsttyper.Add(avaliableFangsttyper.FirstOrDefault(f => f.FangtypId == (int)RecomendedFangsttyp.Oslaktat));
            recommendedFangsttyper.Add(avaliableFangsttyper.FirstOrDefault(f => f.FangtypId == (int)RecomendedFangsttyp.Otill_lattFiske));
            recommendedFangsttyper.Add(avaliableFangsttyper.FirstOrDefault(f => f.FangtypId == (int)RecomendedFangsttyp.Ej_angegivet));

            return recommendedFangsttyper;
        }

        [BusinessRules("B010.12")]
        private static ValidationResult ValidateFangsttyp(KregFiske fiske)
        {
            // GetCurrentMethod returns this method, so the id comes from its own B010.12
            // attribute.
            var rule = GetRule(MethodInfo.GetCurrentMethod());

            if (fiske.AdwFangsttyper.Count == 0)
            {
                return new ValidationResult
                {
                    Title = BusinessRulesTitles.Fangsttyp,
                    Message = BusinessRulesMessages.NoFangsttypChoosen,
                    Succeeded = false,
                    ValidationSeverity = ValidationSeverity.Error,
                    Rule = rule
                };

            }
            return new ValidationResult
            {
                Title = BusinessRulesTitles.Fangsttyp,
                Succeeded = true,
                ValidationSeverity = ValidationSeverity.Info,
                Rule = rule
            };

        }

        /// <summary>
        /// Takes the first BusinessRulesAttribute, inherited ones included. If the method has none,
        /// the [0] index throws.
        /// </summary>
        private static string GetRule(MethodBase method)
        {
            return ((BusinessRulesAttribute)method.GetCustomAttributes(typeof(BusinessRulesAttribute), true)[0]).Id;
        }
    }
}
