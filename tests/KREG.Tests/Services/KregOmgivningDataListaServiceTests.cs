/*
 * Tests KregOmgivningDataListaService, which keeps parameters keyed by fishing, type id,
 * collection opportunity and observation type. Also tests KregOmgivningsDataParameterService,
 * which reports parameters with an anomaly.
 */
using System.Linq;
using KREG.Common.Enums;
using KREG.Models;
using KREG.Services;
using KREG.Tests.Fakes;
using Xunit;

namespace KREG.Tests.Services;

public class KregOmgivningDataListaServiceTests
{
    [Fact]
    public void Parameters_AreKeptPerFiskeOpportunityAndObservationType()
    {
        var repo = new FakeRepository<KregOmgivningsLista>();
        var service = new KregOmgivningDataListaService(repo);
        // Type ids are added as 30 then 10, so the later assertion shows that GetParameters
        // returns them ordered by type id, not in the order they were added.
        foreach (var typId in new[] { 30, 10 })
        {
            var parameter = service.CreateParameter(typId, CollectionOpportunity.Vittjning, ObservationType.Observation);
            // CreateParameter takes no fishing id, so it is set here before the parameter goes
            // straight into the repository.
            parameter.FiskeId = 1;
            repo.Add(parameter);
        }

        Assert.Equal(new[] { 10, 30 }, service.GetParameters(1, CollectionOpportunity.Vittjning, ObservationType.Observation).Select(p => p.OmgivningsDataTypId));
        // The fishing and type id match, but a different collection opportunity makes it a
        // separate key, so nothing is found.
        Assert.False(service.ParameterExists(1, 10, CollectionOpportunity.Laggning, ObservationType.Observation));

        // Deleting type 10 must leave type 30 under the same key in place.
        service.DeleteParameter(1, 10, CollectionOpportunity.Vittjning, ObservationType.Observation);
        Assert.False(service.ParameterExists(1, 10, CollectionOpportunity.Vittjning, ObservationType.Observation));
        Assert.True(service.ParameterExists(1, 30, CollectionOpportunity.Vittjning, ObservationType.Observation));
    }

    [Fact]
    public void ParametersWithAnomaly_AreThoseNotSavedAsValid()
    {
        var fiske = new KregFiske { Id = 1 };
        var data = new KregOmgivningsData();
        // One parameter is saved as VALID and one as FORCE_VALID, and only the FORCE_VALID one is
        // expected in the anomaly list.
        data.KregOmgivningsDataParametrar.Add(new KregOmgivningsDataParameter { Id = 1, Status = ProvStatus.VALID });
        data.KregOmgivningsDataParametrar.Add(new KregOmgivningsDataParameter { Id = 2, Status = ProvStatus.FORCE_VALID });
        var obs = new KregReseObservation { KregResa = new KregResa { KregFiske = fiske }, KregObservation = new KregObservation { Nr = 1 } };
        obs.KregOmgivningsData.Add(data);
        // The observation service is given obs, whose trip links back to fiske, so parameters can
        // be reached from the fishing.
        var service = new KregOmgivningsDataParameterService(new FakeRepository<KregOmgivningsDataParameter>(),
            new KregReseObservationService(new FakeRepository<KregReseObservation>(null, obs)));

        Assert.Equal(2, Assert.Single(service.GetAllForFiskeValidatedWithAnomaly(fiske)).Id);
    }
}
