using System.Collections.Generic;
using KREG.BusinessRules.Common;

namespace KREG.View.UserControls
{
    /// <summary>
    /// One group of ValidationControl: a title (Fiske, Observation, ...) and its rule results.
    /// </summary>
    public class ValidationControlDto
    {
        public string GroupTitle { get; }
        public List<ValidationResult> ValidationResults { get; }

        public ValidationControlDto(string groupTitle, List<ValidationResult> validationResults)
        {
            GroupTitle = groupTitle;
            ValidationResults = validationResults;
        }
    }
}
