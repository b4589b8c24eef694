/*
 * Checks that KregFiskeService deletes comments together with a fiske. Remove deletes both
 * comments of the fiske. RemoveAllNonSaved deletes the Planned fiske and its comment but keeps the
 * Saved and Imported ones.
 */
using KREG.Common.Enums;
using KREG.Models;
using KREG.Services;
using KREG.Tests.Fakes;
using Xunit;

namespace KREG.Tests.Services;

public class KregFiskeServiceTests
{
    [Fact]
    public void RemoveAllNonSaved_RemovesPlannedFiskenWithTheirComments_AndKeepsTheRest()
    {
        var kommentarRepo = new FakeRepository<KregKommentar>();
        var fiskeRepo = new FakeRepository<KregFiske>();
        // The comment service shares kommentarRepo with the test, so comment removals show up in
        // its Items.
        var service = new KregFiskeService(fiskeRepo, new KregKommentarService(kommentarRepo),
            new AdwPersonService(new FakeRepository<AdwPerson>(p => p.PersId)));
        var kommentar = new KregKommentar { Id = 1 };
        var planned = new KregFiske { Id = 1, Status = PlannedUndersokningStatus.Planned };
        planned.KregKommentarer.Add(kommentar);
        kommentarRepo.Add(kommentar);
        var saved = new KregFiske { Id = 2, Status = PlannedUndersokningStatus.Saved };
        var imported = new KregFiske { Id = 3, Status = PlannedUndersokningStatus.Imported };
        fiskeRepo.AddRange(new[] { planned, saved, imported });

        service.RemoveAllNonSaved();

        // The remaining fiskes must be exactly the Saved one and then the Imported one, in the
        // order they were added.
        Assert.Equal(new[] { saved, imported }, fiskeRepo.Items);
        Assert.Empty(kommentarRepo.Items);
    }

    [Fact]
    public void Remove_RemovesEveryCommentOfTheFiske()
    {
        var kommentarRepo = new FakeRepository<KregKommentar>();
        var fiskeRepo = new FakeRepository<KregFiske>();
        // No person service is passed, so Remove is tested without one.
        var service = new KregFiskeService(fiskeRepo, new KregKommentarService(kommentarRepo), null);
        var fiske = new KregFiske { Id = 1 };
        foreach (var kommentar in new[] { new KregKommentar { Id = 1 }, new KregKommentar { Id = 2 } })
        {
            fiske.KregKommentarer.Add(kommentar);
            kommentarRepo.Add(kommentar);
        }
        fiskeRepo.Add(fiske);

        service.Remove(fiske.Id);

        Assert.Empty(fiskeRepo.Items);
        Assert.Empty(kommentarRepo.Items);
    }
}
