/*
 * Checks that RemoveAllNonSaved deletes surveys with status Planerad together with their comments,
 * while a survey with status Imported stays.
 */
using KREG.Common.Enums;
using KREG.Models;
using KREG.Services;
using KREG.Tests.Fakes;
using Xunit;

namespace KREG.Tests.Services;

public class KregSammansattUndersokningServiceTests
{
    [Fact]
    public void RemoveAllNonSaved_RemovesPlannedSurveysWithTheirComments_AndKeepsImportedOnes()
    {
        var kommentarRepo = new FakeRepository<KregKommentar>();
        var repo = new FakeRepository<KregSammansattUndersokning>();
        // Only the repository and the comment service are used here, and the other dependencies
        // are null, so the removal is expected not to touch them.
        var service = new KregSammansattUndersokningService(repo, null, null, null, null, null, null, null, null, null,
            new KregKommentarService(kommentarRepo), null, null);
        var kommentar = new KregKommentar { Id = 1 };
        var planned = new KregSammansattUndersokning { Id = 1, Status = PlannedUndersokningStatus.Planerad };
        planned.KregKommentarer.Add(kommentar);
        // The comment is also stored in the comment repository, so the test can see the comment
        // service remove it.
        kommentarRepo.Add(kommentar);
        var imported = new KregSammansattUndersokning { Id = 2, Status = PlannedUndersokningStatus.Imported };
        repo.AddRange(new[] { planned, imported });

        service.RemoveAllNonSaved();

        Assert.Equal(new[] { imported }, repo.Items);
        Assert.Empty(kommentarRepo.Items);
    }
}
