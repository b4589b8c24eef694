/*
 * Validates a quality form (kvalitetsblankett) and the fisken linked to a composite survey.
 * ValidateKvalitetsBlankett first checks that the form exists. Only when it exists does it pull
 * the field lead (utförare) from one of two known form types and check that person. Each rule
 * result is tagged with the id read from the calling method's BusinessRulesAttribute, and every
 * failure uses severity NotOk under the Kvalitetsblankett title.
 */
using System.Collections.Generic;
using System.Linq;
using KREG.Common.Enums;
using KREG.BusinessRules.Common;
using KREG.Models;
using System.Reflection;

namespace KREG.BusinessRules.Rules
{
    public static class BussinesRulesReport
    {
        /// <summary>
        /// A person whose first name equals this dash is counted as no field lead at all.
        /// </summary>
        private const string DefalutPersonNamn = "-";

        /// <summary>
        /// Validera Kvalitetsblanketten
        /// </summary>
        [BusinessRules("B024")]
        public static IEnumerable<ValidationResult> ValidateKvalitetsBlankett<T>(T kvalitetsblankett)
        {
            // Results are collected in order, with the form check first and the field lead check
            // second when it runs.
            var validationResultList = new List<ValidationResult>();

            var validateBlankett = ValidateBlankett<T>(kvalitetsblankett);
            validationResultList.Add(validateBlankett);

            // A missing form stops here, so the caller gets a single failed result and no field
            // lead check.
            if (!validateBlankett.Succeeded)
                return validationResultList;

            AdwPerson utforare;
            // Only the two known form types supply a field lead; any other T leaves utforare null,
            // which then fails ValidateUtforare.
            if (kvalitetsblankett is KregKvalitetsblankettFiske kregKvalitetsblankett)
                utforare = kregKvalitetsblankett.AdwPersonUtforare;
            else if (kvalitetsblankett is KregKvalitetsblankettSammansattUndersokning kregKvalitetsblankettSammansattUndersokning)
                utforare = kregKvalitetsblankettSammansattUndersokning.AdwPersonUtforare;
            else
                utforare = null;

            validationResultList.Add(ValidateUtforare(utforare));
            return validationResultList;
        }

        /// <summary>
        /// Kontrollera om Faltansvarig finns
        /// </summary>
        [BusinessRules("B024.1")]
        private static ValidationResult ValidateUtforare(AdwPerson utforare)
        {
            // Reads "B024.1" from this method's own attribute.
            var rule = GetRule(MethodInfo.GetCurrentMethod());

            // Fails when the person is null or carries the dash placeholder name.
            if (SaknasFaltansvarig(utforare))
            {
                return new ValidationResult
                {
                    Title = BusinessRulesTitles.Kvalitetsblankett,
                    Message = BusinessRulesMessages.NoUtforareChoosen,
                    Succeeded = false,
                    ValidationSeverity = ValidationSeverity.NotOk,
                    Rule = rule
                };
            }

            return new ValidationResult
            {
                Succeeded = true,
                ValidationSeverity = ValidationSeverity.Ok,
                Rule = rule
            };
        }

        /// <summary>
        /// Kontrollera om Kvalitetsblanketten finns
        /// </summary>
        [BusinessRules("B024.3")]
        private static ValidationResult ValidateBlankett<T>(T kvalitetsblankett)
        {
            // Reads "B024.3" from this method's attribute.
            var rule = GetRule(MethodInfo.GetCurrentMethod());

            // Existence here means only that the argument is not null.
            if (!BlankettExists(kvalitetsblankett))
            {
                return new ValidationResult
                {
                    Title = BusinessRulesTitles.Kvalitetsblankett,
                    Message = BusinessRulesMessages.KvalitetsBlankettIsMissing,
                    Succeeded = false,
                    ValidationSeverity = ValidationSeverity.NotOk,
                    Rule = rule
                };
            }

            return new ValidationResult
            {
                Succeeded = true,
                ValidationSeverity = ValidationSeverity.Ok,
                Rule = rule
            };
        }

        /// <summary>
        /// Kontrollera om alla fisken finns export
        /// </summary>
        [BusinessRules("B024.4")]
        public static ValidationResult ValidateLankadeFisken(IList<KregFiske> allFiskenForSammansattundersokning)
        {
            // Reads "B024.4" from this method's attribute.
            var rule = GetRule(MethodInfo.GetCurrentMethod());

            // An empty list passes this check, because Any finds nothing;
            // ValidateLankadeFiskenExists is the check that rejects an empty list. A null list
            // throws.
            if (allFiskenForSammansattundersokning.Any(f => f.Status != PlannedUndersokningStatus.Exported))
            {
                // Names are collected lazily and joined with newlines by AllFiskenNotExported.
                // Example: fisken A (Exported) and B (not exported) yield a message listing only
                // B.
                var ejExporteradefiskNamn = allFiskenForSammansattundersokning.Where(s => s.Status != PlannedUndersokningStatus.Exported).Select(n => n.Namn);
                return new ValidationResult
                {
                    Title = BusinessRulesTitles.Kvalitetsblankett,
                    Message = BusinessRulesMessages.AllFiskenNotExported(ejExporteradefiskNamn),
                    Succeeded = false,
                    ValidationSeverity = ValidationSeverity.NotOk,
                    Rule = rule
                };
            }

            return new ValidationResult
            {
                Succeeded = true,
                ValidationSeverity = ValidationSeverity.Ok,
                Rule = rule
            };
        }

        /// <summary>
        /// Kontrollera om länkade Fisken finns
        /// </summary>
        [BusinessRules("B024.5")]
        public static ValidationResult ValidateLankadeFiskenExists(IList<KregFiske> allFiskenForSammansattundersokning)
        {
            // Reads "B024.5" from this method's attribute.
            var rule = GetRule(MethodInfo.GetCurrentMethod());

            // Null and an empty list both fail with the same message.
            if (allFiskenForSammansattundersokning == null || allFiskenForSammansattundersokning.Count == 0)
            {
                return new ValidationResult
                {
                    Title = BusinessRulesTitles.Kvalitetsblankett,
                    Message = BusinessRulesMessages.NoLankadeFiskenExists,
                    Succeeded = false,
                    ValidationSeverity = ValidationSeverity.NotOk,
                    Rule = rule
                };
            }

            return new ValidationResult
            {
                Succeeded = true,
                ValidationSeverity = ValidationSeverity.Ok,
                Rule = rule
            };
        }

        /// <summary>
        /// For a non-nullable value type T this always returns true, since such a value is never
        /// null.
        /// </summary>
        private static bool BlankettExists<T>(T kvalitetsblankett)
        {
            return kvalitetsblankett != null;
        }

        private static bool SaknasFaltansvarig(AdwPerson faltansvarig)
        {
            // Checks for null first, so the name is only read from an actual person.
            return faltansvarig is null || faltansvarig.PersFnamn == DefalutPersonNamn;
        }

        private static string GetRule(MethodBase method)
        {
            // Takes the first BusinessRulesAttribute on the method and returns its Id; a method
            // without the attribute makes the [0] index throw.
            var attribute = (BusinessRulesAttribute)method.GetCustomAttributes(typeof(BusinessRulesAttribute), true)[0];
            return attribute.Id;
        }
    }
}
