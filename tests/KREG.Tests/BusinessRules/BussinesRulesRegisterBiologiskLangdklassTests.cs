/*
 * Tests the min and max length-class checks and the filter that keeps only biological catch types.
 */
using System.Linq;
using KREG.BusinessRules.Common;
using KREG.BusinessRules.Rules;
using KREG.Common.Enums;
using KREG.Models;
using Xunit;

namespace KREG.Tests.BusinessRules;

public class BussinesRulesRegisterBiologiskLangdklassTests
{
    /// <summary>
    /// 999 fails as a minimum and 0 passes. The max check below has the opposite pair: 0 fails and
    /// 999 passes.
    /// </summary>
    [Theory]
    [InlineData(999, false)]
    [InlineData(0, true)]
    public void ValidateMinLangdklass_999OrNothingIsNoMinimum(int? minLangd, bool valid)
    {
        var result = BussinesRulesRegisterBiologiskLängdklass.ValidateMinLangdklass(minLangd);

        Assert.Equal(valid, result.Succeeded);
        if (!valid)
            Assert.Equal(BusinessRulesMessages.MinLangd, result.Message);
    }

    [Theory]
    [InlineData(0, false)]
    [InlineData(999, true)]
    public void ValidateMaxLangdklass_ZeroOrNothingIsNoMaximum(int? maxLangd, bool valid)
    {
        var result = BussinesRulesRegisterBiologiskLängdklass.ValidateMaxLangdklass(maxLangd);

        Assert.Equal(valid, result.Succeeded);
        if (!valid)
            Assert.Equal(BusinessRulesMessages.MaxLangd, result.Message);
    }

    [Fact]
    public void GetFangsttyperForBioProv_KeepsOnlyBiologicalFangsttyper()
    {
        var biologisk = new AdwFangstyp { FangtypId = 1, FangsttypTypNr = (int)FangsttypTyp.Biologiskt };
        // A catch type whose type number is one past Biologiskt must be filtered out.
        var other = new AdwFangstyp { FangtypId = 2, FangsttypTypNr = (int)FangsttypTyp.Biologiskt + 1 };

        // Assert.Same demands the very instance passed in, so the filter returns the input
        // objects, not copies.
        Assert.Same(biologisk, Assert.Single(BussinesRulesRegisterBiologiskLängdklass.GetFangsttyperForBioProv(new[] { other, biologisk })));
    }
}
