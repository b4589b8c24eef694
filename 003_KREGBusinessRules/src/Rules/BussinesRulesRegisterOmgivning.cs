using KREG.BusinessRules.Common;
using KREG.Common.Enums;
using KREG.Models;
using System.Linq;
using System.Reflection;

namespace KREG.BusinessRules.Rules
{
    /// <summary>
    /// Rules for environment data entered at registration.
    /// </summary>
    public static class BussinesRulesRegisterOmgivning
    {
        /// <summary>
        /// Kontrollerar att arten inte redan finns med samma täckningstyp
        /// </summary>
        /// <param name="kregOmgivningsData">Omgivningsdata som vegetationen läggs till i</param>
        /// <param name="kregOmgivningsVegetation">Ny vegetation</param>
        [BusinessRules("B036")]
        public static ValidationResult CheckForDuplicateArtAndTyp(KregOmgivningsData kregOmgivningsData, KregOmgivningsVegetation kregOmgivningsVegetation)
        {
            var rule = GetRule(MethodBase.GetCurrentMethod());

            // The same duplicate check as B036 when planning; only a duplicate fails here.
            return BusinessRulesPlanOmgivning.CheckForDuplicateArtAndTyp(kregOmgivningsVegetation, kregOmgivningsData.KregOmgivningsVegetation, rule).FirstOrDefault()
                   ?? new ValidationResult { Title = BusinessRulesTitles.Vegetation, Succeeded = true, ValidationSeverity = ValidationSeverity.OK, Rule = rule };
        }

        private static string GetRule(MethodBase method)
        {
            return ((BusinessRulesAttribute)method.GetCustomAttributes(typeof(BusinessRulesAttribute), true)[0]).Id;
        }
    }
}
