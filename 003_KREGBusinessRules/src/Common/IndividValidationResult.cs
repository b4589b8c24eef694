/*
 * Adds the individual sample type and an optional subtype to the common validation result.
 */
using KREG.Common.Enums;

namespace KREG.BusinessRules.Common
{
    public class IndividValidationResult : ValidationResult
    {
        public IndividProvTyp IndividProvTyp { get; set; }

        public int? IndividProvSubtyp { get; set; }
    }
}
