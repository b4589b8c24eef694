/*
 * Tests the surroundings checks. A plan needs at least one list entry. An Observation point needs
 * entries at both the Laggning and the Vittjning collection opportunity. A vegetation art may
 * appear only once per coverage type.
 */
using System.Collections.Generic;
using System.Linq;
using KREG.BusinessRules.Common;
using KREG.BusinessRules.Rules;
using KREG.Common.Enums;
using KREG.Models;
using Xunit;

namespace KREG.Tests.BusinessRules;

public class BusinessRulesPlanOmgivningTests
{
    [Fact]
    public void ValidateOmgivning_PlanWithoutPointsFails()
    {
        // An empty list yields a single failing result, not an empty result set.
        var fiske = new KregFiske { KregOmgivningsLista = new List<KregOmgivningsLista>() };

        var result = Assert.Single(BusinessRulesFiskeValidation.ValidateOmgivning(fiske));

        Assert.False(result.Succeeded);
        Assert.Equal(BusinessRulesMessages.NoOmgDataParamChoosen, result.Message);
    }

    [Fact]
    public void ValidateOmgivning_ObservationPointNeedsParametersAtBothLaggningAndVittjning()
    {
        var laggning = new KregOmgivningsLista { ObservationType = ObservationType.Observation, CollectionOpportunity = CollectionOpportunity.Laggning };
        var vittjning = new KregOmgivningsLista { ObservationType = ObservationType.Observation, CollectionOpportunity = CollectionOpportunity.Vittjning };

        // A Laggning entry alone must fail with the Vittjning message. Adding the Vittjning entry
        // makes every result pass.
        var onlyLaggning = BusinessRulesFiskeValidation.ValidateOmgivning(new KregFiske { KregOmgivningsLista = new List<KregOmgivningsLista> { laggning } });
        var both = BusinessRulesFiskeValidation.ValidateOmgivning(new KregFiske { KregOmgivningsLista = new List<KregOmgivningsLista> { laggning, vittjning } });

        Assert.Equal(BusinessRulesMessages.ObsVittjningParamererVald, Assert.Single(onlyLaggning, r => !r.Succeeded).Message);
        Assert.All(both, r => Assert.True(r.Succeeded));
    }

    [Fact]
    public void CheckForDuplicateArtAndTyp_SameArtWithSameTackningsTypFails()
    {
        // The stored row and the candidates reuse the same art and type instances. So these cases
        // do not show whether matching is by reference or by name.
        var art = new AdwVegetationArt { Namn = "Vass" };
        var tat = new AdwVegetationTackningTyp { Namn = "Tät" };
        var gles = new AdwVegetationTackningTyp { Namn = "Gles" };
        var data = new KregOmgivningsData
        {
            KregOmgivningsVegetation = new List<KregOmgivningsVegetation> { new KregOmgivningsVegetation { AdwVegetationArt = art, AdwVegetationTackningTyp = tat, Tackningsgrad = 40 } }
        };

        // Tackningsgrad differs (40 against 10) but the row still counts as a duplicate, so only
        // art and type are compared.
        var duplicate = BussinesRulesRegisterOmgivning.CheckForDuplicateArtAndTyp(data, new KregOmgivningsVegetation { AdwVegetationArt = art, AdwVegetationTackningTyp = tat, Tackningsgrad = 10 });
        var otherTyp = BussinesRulesRegisterOmgivning.CheckForDuplicateArtAndTyp(data, new KregOmgivningsVegetation { AdwVegetationArt = art, AdwVegetationTackningTyp = gles, Tackningsgrad = 10 });

        Assert.False(duplicate.Succeeded);
        Assert.Equal(BusinessRulesMessages.ArtWithTypeAlreadyExists("Vass", "Tät"), duplicate.Message);
        Assert.True(otherTyp.Succeeded);
    }
}
