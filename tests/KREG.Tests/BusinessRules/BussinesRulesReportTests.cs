/*
 * Tests the report checks on a KregKvalitetsblankettFiske and on lists of linked KregFiske: a
 * missing form, a placeholder person, a complete form, and which entries are not exported.
 */
using System.Collections.Generic;
using System.Linq;
using KREG.BusinessRules.Common;
using KREG.BusinessRules.Rules;
using KREG.Common.Enums;
using KREG.Models;
using Xunit;

namespace KREG.Tests.BusinessRules;

public class BussinesRulesReportTests
{
    [Fact]
    public void ValidateKvalitetsBlankett_NeedsABlankettWithAFaltansvarig()
    {
        // A null form yields exactly one result, the missing message, and no person check follows
        // it.
        var missing = BussinesRulesReport.ValidateKvalitetsBlankett<KregKvalitetsblankettFiske>(null).ToList();
        // A first name of "-" counts as no person chosen.
        var defaultPerson = BussinesRulesReport.ValidateKvalitetsBlankett(new KregKvalitetsblankettFiske { AdwPersonUtforare = new AdwPerson { PersFnamn = "-" } }).ToList();
        var complete = BussinesRulesReport.ValidateKvalitetsBlankett(new KregKvalitetsblankettFiske { AdwPersonUtforare = new AdwPerson { PersFnamn = "Anna" } }).ToList();

        Assert.Equal(BusinessRulesMessages.KvalitetsBlankettIsMissing, Assert.Single(missing).Message);
        Assert.Equal(BusinessRulesMessages.NoUtforareChoosen, Assert.Single(defaultPerson, r => !r.Succeeded).Message);
        // A complete form gives two results, both passing.
        Assert.Equal(2, complete.Count);
        Assert.All(complete, r => Assert.True(r.Succeeded));
    }

    [Fact]
    public void ValidateLankadeFisken_NamesTheFiskenNotExported()
    {
        var fisken = new List<KregFiske>
        {
            new KregFiske { Namn = "A", Status = PlannedUndersokningStatus.Exported },
            new KregFiske { Namn = "B", Status = PlannedUndersokningStatus.Saved },
            new KregFiske { Namn = "C", Status = PlannedUndersokningStatus.NonSaved }
        };

        var result = BussinesRulesReport.ValidateLankadeFisken(fisken);

        Assert.False(result.Succeeded);
        // Both Saved and NonSaved count as not exported. The names are listed in input order, B
        // then C.
        Assert.Equal(BusinessRulesMessages.AllFiskenNotExported(new[] { "B", "C" }), result.Message);
        Assert.True(BussinesRulesReport.ValidateLankadeFisken(fisken.Take(1).ToList()).Succeeded);
        // An empty list fails the existence check.
        Assert.False(BussinesRulesReport.ValidateLankadeFiskenExists(new List<KregFiske>()).Succeeded);
    }
}
