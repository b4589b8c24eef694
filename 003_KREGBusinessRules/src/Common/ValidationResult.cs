/*
 * Carries the outcome of one rule check: pass flag, severity, message, title and the rule id.
 */
using KREG.Common.Enums;

namespace KREG.BusinessRules.Common
{
    public class ValidationResult
    {
        public bool Succeeded { get; set; }

        public string Message { get; set; }

        /// <summary>
        /// Holds the id from the BusinessRulesAttribute on the rule that produced this result.
        /// </summary>
        public string Rule { get; set; }

        public ValidationSeverity ValidationSeverity { get; set; }

        public string Title { get; set; }
    }
}
