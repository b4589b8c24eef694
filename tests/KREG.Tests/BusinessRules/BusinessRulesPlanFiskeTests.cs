/*
 * Tests plan validation on a fully filled plan that passes every rule. Each other test breaks one
 * field and expects exactly one failing result with a given message. The last test covers the
 * export file name pattern.
 */
using System.Linq;
using KREG.BusinessRules.Common;
using KREG.BusinessRules.Rules;
using KREG.Common.Enums;
using KREG.Models;
using Xunit;

namespace KREG.Tests.BusinessRules;

public class BusinessRulesPlanFiskeTests
{
    /// <summary>
    /// Every id and the AdwPerson are set, so a test that changes one field can expect only that
    /// field's rule to fail.
    /// </summary>
    private static KregFiske CompletePlan() => new KregFiske
    {
        Namn = "Ålsjön", Ar = 2024, AreaId = 1, SyfteId = 1, ProgId = 1, RedgrundtypId = 1, RedId = 1,
        RedskapsdetaljnivaId = 1, TidtypId = 1, FisketypId = 1, UplanId = 1, UpphovsrattId = 1, ArsundersokningId = 1,
        LgrstdId = 1, AdwPersonYrkesfiskareId = 1, AdwPersonYrkesfiskare = new AdwPerson(), Undersokningstyp = Undersokningstyp.Fiske
    };

    [Fact]
    public void ValidateFiske_CompletePlanPassesEveryRule()
    {
        var results = BusinessRulesFiskeValidation.ValidateFiske(CompletePlan(), new AdwFiske[0]).ToList();

        // Pins the rule count: adding or removing a plan rule changes this number.
        Assert.Equal(18, results.Count);
        Assert.All(results, r => Assert.True(r.Succeeded, r.Rule));
    }

    [Fact]
    public void ValidateIndivid_SampleWithoutMethodFailsTheMethodRule()
    {
        var fiske = CompletePlan();
        // A species is set but no AdwMetodind, and the test requires that to be the only failure
        // reported.
        fiske.KregIndividProver.Add(new KregIndividProv { AdwArtbestamning = new AdwArtbestamning { ArtbestNamn = "Gädda" } });

        var failed = Assert.Single(BusinessRulesFiskeValidation.ValidateIndivid(fiske), r => !r.Succeeded);

        Assert.Equal(BusinessRulesMessages.NoMetodikChoosen, failed.Message);
    }

    [Fact]
    public void ValidateFiske_SyfteNotChosenFailsAsError()
    {
        var fiske = CompletePlan();
        // With SyfteId at -1, the test expects the not-chosen message at Error severity.
        fiske.SyfteId = -1;

        var failed = Assert.Single(BusinessRulesFiskeValidation.ValidateFiske(fiske, new AdwFiske[0]), r => !r.Succeeded);

        Assert.Equal(BusinessRulesMessages.NoSyfteChoosen, failed.Message);
        Assert.Equal(ValidationSeverity.Error, failed.ValidationSeverity);
    }

    [Fact]
    public void ValidateFiske_NameWithInvalidCharacterFails()
    {
        var fiske = CompletePlan();
        // The slash alone must make the name invalid while the rest of the plan stays valid.
        fiske.Namn = "Ålsjön/2024";

        var failed = Assert.Single(BusinessRulesFiskeValidation.ValidateFiske(fiske, new AdwFiske[0]), r => !r.Succeeded);

        Assert.Equal(BusinessRulesMessages.InvalidName, failed.Message);
    }

    [Fact]
    public void ValidateFiske_NameTakenInSameYearAndAreaFails()
    {
        // The stored name has a trailing space, yet the clash is still expected. So while year and
        // area match, the name comparison must disregard that space.
        var existing = new[] { new AdwFiske { FiskeNamn = "Ålsjön ", FiskeAr = 2024, AreaId = 1 } };

        var failed = Assert.Single(BusinessRulesFiskeValidation.ValidateFiske(CompletePlan(), existing), r => !r.Succeeded);

        Assert.Equal(BusinessRulesMessages.UniqueName, failed.Message);
    }

    /// <summary>
    /// The upper-case JSON suffix fails, so the suffix check is case-sensitive. Month 13 fails, so
    /// the month is range-checked. A one-digit prefix or a prefix with a letter also fails.
    /// </summary>
    [Theory]
    [InlineData("123456_2024-05-01.json", true)]
    [InlineData("123456_2024-05-01.JSON", false)]
    [InlineData("12345a_2024-05-01.json", false)]
    [InlineData("123456_2024-13-01.json", false)]
    [InlineData("1_2024-05-01.json", false)]
    public void ValidateExportFileName_NeedsSixDigitsDateAndJsonSuffix(string fileName, bool valid)
    {
        Assert.Equal(valid, BusinessRulesPlanFiske.ValidateExportFileName(fileName).Succeeded);
    }
}
