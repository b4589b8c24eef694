/*
 * Checks KregIndividProvService over an in-memory repository. The tests cover listing and removing
 * the planned samples of one fiske, which sub-type id each sample type maps to, and choosing a
 * sample's individuals either all for a table or only males for a sex-distributed chart.
 */
using System.Collections.Generic;
using System.Linq;
using KREG.Common.Enums;
using KREG.Models;
using KREG.Services;
using KREG.Tests.Fakes;
using Xunit;

namespace KREG.Tests.Services;

public class KregIndividProvServiceTests
{
    [Fact]
    public void PlannedIndividProver_AreListedAndRemovedPerFiske()
    {
        var repo = new FakeRepository<KregIndividProv>();
        var service = new KregIndividProvService(repo);
        var fiske = new KregFiske { Id = 1 };
        var other = new KregFiske { Id = 2 };
        var art = new AdwArtbestamning { ArtbestId = 40 };

        // FiskeId is set by hand and the sample added to the repository, so the queries below can
        // find it by fiske id.
        var prov = service.CreateIndividProv(fiske, art, null, null, null, null);
        prov.FiskeId = fiske.Id;
        repo.Add(prov);
        // A sample of a different fiske is added so that both listing and removal must leave it
        // alone.
        repo.Add(new KregIndividProv { FiskeId = other.Id, KregFiske = other });

        Assert.Equal(new[] { prov }, service.GetAllPlannedIndividprovForFiske(fiske.Id));

        service.RemoveAllFromFiske(fiske.Id);
        Assert.Empty(service.GetAllIndividProverForFiske(fiske.Id));
        // The other fiske's sample is the only row left.
        Assert.Single(repo.Items);
    }

    [Fact]
    public void GetParameterSubTypId_OnlyAgeAndMaturityHaveASubtype()
    {
        var service = new KregIndividProvService(new FakeRepository<KregIndividProv>());
        var prov = new KregIndividProv { AldersstrukturId = 5, AdwGonadstatusTypId = 9 };

        // Ålder maps to AldersstrukturId 5 and Könsmognad to AdwGonadstatusTypId 9. Any other
        // type, such as Totalvikt, gives null.
        Assert.Equal(5, service.GetParameterSubTypId(new AdwIndProvtyp { Id = (int)IndividProvTyp.Ålder }, prov));
        Assert.Equal(9, service.GetParameterSubTypId(new AdwIndProvtyp { Id = (int)IndividProvTyp.Könsmognad }, prov));
        Assert.Null(service.GetParameterSubTypId(new AdwIndProvtyp { Id = (int)IndividProvTyp.Totalvikt }, prov));
    }

    [Fact]
    public void IndividerOfASample_AllForTheTable_OnlyMalesForASexDistributedChart()
    {
        var repo = new FakeRepository<KregIndividProv>();
        var service = new KregIndividProvService(repo);
        var hona = new KregIndivid { Id = 1, Kon = Kon.Hona };
        var hane = new KregIndivid { Id = 2, Kon = Kon.Hane };
        var obestamd = new KregIndivid { Id = 3, Kon = Kon.Obestämd };
        var prov = new KregIndividProv { Id = 7, KregIndivider = new List<KregIndivid> { hona, hane, obestamd } };
        repo.Add(prov);
        repo.Add(new KregIndividProv { Id = 8, KregIndivider = new List<KregIndivid> { new KregIndivid { Id = 4, Kon = Kon.Hane } } });

        // With false the sample's individuals come back in their stored order. Sample 8's male is
        // never included, because only the given sample is read.
        Assert.Equal(new[] { hona, hane, obestamd }, service.GetAllIndivderForUndersokningAndIndividProv(prov, false));
        // With true only the Hane individual remains, and Hona and Obestämd are dropped.
        Assert.Equal(new[] { hane }, service.GetAllIndivderForUndersokningAndIndividProv(prov, true));
    }
}
