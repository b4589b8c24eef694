/*
 * Checks SavedFishSatisfiesTotalTarget at 4 of 5 saved (not met) and at 5 of 5 (met). The
 * gender-distribution flag changes together with the count, so these cases do not isolate the
 * flag's effect.
 */
using KREG.BusinessRules.Rules;
using Xunit;

namespace KREG.Tests.BusinessRules;

public class BusinessRulesMalbilderTests
{
    [Theory]
    [InlineData(4, 5, false, false)]
    [InlineData(5, 5, true, true)]
    public void SavedFishSatisfiesTotalTarget_WhenSavedReachesTarget(int saved, int target, bool genderDistribution, bool satisfied)
    {
        Assert.Equal(satisfied, BusinessRulesMalbilder.SavedFishSatisfiesTotalTarget(saved, target, genderDistribution));
    }
}
