/*
 * Splits the validation of a KregFiske into four parts: the KregFiske itself, its
 * KregOmgivningsLista, its KregIndividProver and its KregObservationer. Each method hands its part
 * to the matching plan-rule class and copies the results into a new list. No method here adds a
 * rule of its own.
 */
using KREG.BusinessRules.Common;
using KREG.Models;
using System.Collections.Generic;
using System.Linq;

namespace KREG.BusinessRules.Rules
{
    public static class BusinessRulesFiskeValidation
    {
        public static IEnumerable<ValidationResult> ValidateFiske(KregFiske fiske, IEnumerable<AdwFiske> existingNames)
        {
            var resultList = new List<ValidationResult>();
            resultList.AddRange(BusinessRulesPlanFiske.ValidateFiske(fiske, existingNames));
            return resultList;
        }

        public static IEnumerable<ValidationResult> ValidateOmgivning(KregFiske fiske)
        {
            var resultList = new List<ValidationResult>();
            resultList.AddRange(BusinessRulesPlanOmgivning.ValidateOmgivning(fiske.KregOmgivningsLista));
            return resultList;
        }

        public static IEnumerable<ValidationResult> ValidateIndivid(KregFiske fiske)
        {
            var resultList = new List<ValidationResult>();

            // When InsamlingsFiske is set, the list comes back empty, so not even the species rule
            // B009 is reported.
            if (fiske.InsamlingsFiske)
            {
                return resultList;
            }

            resultList.AddRange(BusinessRulesPlanIndivid.ValidateIndivid(fiske.KregIndividProver.ToList()));
            return resultList;
        }

        public static IEnumerable<ValidationResult> ValidateObservation(KregFiske fiske)
        {
            var resultList = new List<ValidationResult>();
            resultList.AddRange(BusinessRulesPlanObservation.ValidateObservation(fiske.KregObservationer));
            return resultList;
        }
    }
}
