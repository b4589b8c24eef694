/*
 * Validates a list of KregIndividProv. ValidateIndivid runs the species rule B009 once over the
 * whole list, then the Metodik, Gonadstatus and Aldersstruktur checks sample by sample, each
 * handing the sample to BusinessRulesPlanFiske. The result therefore starts with the B009 result
 * and then has one Metodik result per sample. Gonadstatus and Aldersstruktur results follow only
 * for samples whose method lists that sample type. Rule ids come from the BusinessRules attribute
 * of the running method, read by reflection.
 */
using KREG.BusinessRules.Common;
using KREG.Common.Enums;
using KREG.Common.Extensions;
using KREG.Models;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace KREG.BusinessRules.Rules
{
    public class BusinessRulesPlanIndivid
    {
        /// <summary>
        /// An ArtbestNamn equal to this placeholder counts the same as having no AdwArtbestamning
        /// at all.
        /// </summary>
        private const string DefaultArtName = "-";

        public static IEnumerable<ValidationResult> ValidateIndivid(IList<KregIndividProv> individProver)
        {
            var resultList = new List<ValidationResult> { CheckArtChoosen(individProver) };

            resultList.AddRange(ValidateMetodik(individProver));
            resultList.AddRange(ValidateGonadstatus(individProver));
            resultList.AddRange(ValidateAldersstruktur(individProver));

            return resultList;
        }

        [BusinessRules("B009")]
        public static ValidationResult CheckArtChoosen(IEnumerable<KregIndividProv> individProver)
        {
            // GetRule reads the attribute of this very method, so the attribute must stay on it or
            // the lookup throws.
            var rule = GetRule(MethodBase.GetCurrentMethod());

            var individValidationResult = new ValidationResult
            {
                Title = BusinessRulesTitles.Art,
                Succeeded = true,
                ValidationSeverity = ValidationSeverity.Advise,
                Rule = rule
            };

            var individProvList = individProver.ToList();

            // Fails on an empty list, and one bad sample fails the whole set: three samples with
            // one "-" give a single Error result, not one per sample.
            if (!individProvList.Any() || individProvList
                .Any(a => a.AdwArtbestamning == null || (a.AdwArtbestamning != null && a.AdwArtbestamning.ArtbestNamn == DefaultArtName)))
            {
                return new ValidationResult
                {
                    Title = BusinessRulesTitles.Art,
                    Message = BusinessRulesMessages.NoArtChoosen,
                    Succeeded = false,
                    ValidationSeverity = ValidationSeverity.Error,
                    Rule = rule
                };
            }

            return individValidationResult;
        }

        private static IEnumerable<ValidationResult> ValidateMetodik(IEnumerable<KregIndividProv> individProver)
        {
            var validationList = new List<ValidationResult>();

            foreach (KregIndividProv individprov in individProver)
            {
                // Every sample adds a result, even one whose AdwMetodind is null; that value goes
                // on as it is.
                validationList.Add(BusinessRulesPlanFiske.ValidateMetodik(individprov.AdwMetodind));
            }

            return validationList;
        }

        private static IEnumerable<ValidationResult> ValidateGonadstatus(IEnumerable<KregIndividProv> individProver)
        {
            var validationList = new List<ValidationResult>();

            foreach (KregIndividProv individprov in individProver)
            {
                // Matches on the display name of IndividProvTyp.Gonadstatus, so renaming that
                // display name silently skips this check. Samples without AdwMetodind are skipped here.
                if (individprov.AdwMetodind != null && individprov.AdwMetodind.AdwIndProvtyper.Any(ip => ip.Namn == IndividProvTyp.Gonadstatus.GetDisplayName()))
                {
                    validationList.Add(BusinessRulesPlanFiske.ValidateGonadstatustyp(individprov.AdwGonadstatusTyp, individprov.AdwMetodind));
                }
            }

            return validationList;
        }

        private static IEnumerable<ValidationResult> ValidateAldersstruktur(IEnumerable<KregIndividProv> individProver)
        {
            var validationList = new List<ValidationResult>();

            foreach (KregIndividProv individprov in individProver)
            {
                // Uses the same display-name match as the Gonadstatus check, here on
                // IndividProvTyp.Aldersstruktur.
                if (individprov.AdwMetodind != null && individprov.AdwMetodind.AdwIndProvtyper.Any(ip => ip.Namn == IndividProvTyp.Aldersstruktur.GetDisplayName()))
                {
                    validationList.Add(BusinessRulesPlanFiske.ValidateAldersstrukturSkala(individprov.AdwAldersstruktur, individprov.AdwMetodind));
                }
            }

            return validationList;
        }

        private static string GetRule(MethodBase method)
        {
            // Takes the first BusinessRulesAttribute, inherited ones included, and throws
            // IndexOutOfRangeException when the method carries none.
            return ((BusinessRulesAttribute)method.GetCustomAttributes(typeof(BusinessRulesAttribute), true)[0]).Id;
        }

    }
}
