/*
 * Covers three biological-sample services, each built by its test over an in-memory repository.
 * Length-class rows are counted up and down per sample and class, damage counts are set directly
 * with UpdateSkada, and one test checks which samples of a fiske are listed as validated with
 * anomaly.
 */
using KREG.Common.Enums;
using KREG.Models;
using KREG.Services;
using KREG.Tests.Fakes;
using Xunit;

namespace KREG.Tests.Services;

public class KregBiologisktLangdklassServiceTests
{
    [Fact]
    public void LengthClassCounts_StepUpAndDown_AndTheRowGoesAtZero()
    {
        var repo = new FakeRepository<KregBiologiskLangdklass>();
        var service = new KregBiologisktLangdklassService(repo);

        // The first flag counts the fish as sick and the second as set aside. After these calls,
        // sample 1 at class 250 has Antal 2, AntalSjuk 1 and AntalUndanlagda 1, while sample 2
        // gets its own separate row.
        service.IncrementLangdklass(1, 250, false, false);
        service.IncrementLangdklass(1, 250, true, true);
        service.IncrementLangdklass(2, 250, false, false);
        var row = service.GetByLangdklassForBiologisktProv(1, 250);
        Assert.Equal((2, 1, 1), (row.Antal, row.AntalSjuk, row.AntalUndanlagda));

        // With the first flag true, AntalSjuk drops together with Antal, which leaves (1, 0, 1).
        service.DecrementLangdklass(1, 250, true, false);
        Assert.Equal((1, 0, 1), (row.Antal, row.AntalSjuk, row.AntalUndanlagda));

        // When Antal reaches zero the row is removed. The extra decrement on the missing row must
        // then pass without throwing.
        service.DecrementLangdklass(1, 250, false, false);
        Assert.Null(service.GetByLangdklassForBiologisktProv(1, 250));
        service.DecrementLangdklass(1, 250, false, false);

        // Only sample 2's row is left, so clearing that sample empties the repository.
        service.ClearAllForBiologisktProv(2);
        Assert.Empty(repo.Items);
    }

    [Fact]
    public void UpdateSkada_SetsTheCount_AndZeroRemovesTheRow()
    {
        var service = new KregBiologisktSkadaService(new FakeRepository<KregBiologiskSkada>());
        var fangstyp = new AdwFangstyp { FangtypId = 3 };

        service.IncrementSkada(1, 3);
        // UpdateSkada puts the count at 5 on the single row, not 3 + 5. Calling it with 0 then
        // removes the row.
        service.UpdateSkada(1, 5, fangstyp);
        Assert.Equal(5, Assert.Single(service.GetAllFromBioProv(1)).Antal);

        service.UpdateSkada(1, 0, fangstyp);
        Assert.Empty(service.GetAllFromBioProv(1));
    }

    [Fact]
    public void GetAllForFiskeValidatedWithAnomaly_ListsEverySampleButRegistreradAndNyskapad()
    {
        var obs = new KregReseObservation { KregObservation = new KregObservation { FiskeId = 1 } };
        var repo = new FakeRepository<KregBiologisktProv>(null,
            new KregBiologisktProv { Id = 1, Status = ProvStatus.Registrerad, KregReseObservation = obs },
            new KregBiologisktProv { Id = 2, Status = ProvStatus.ValidatedWithAnomaly, KregReseObservation = obs });
        // Both samples belong to fiske 1 through their observation, but only sample 2, with status
        // ValidatedWithAnomaly, is listed. The Registrerad sample 1 is left out.
        var service = new KregBiologisktProvService(repo, null, null, null, null, null);

        Assert.Equal(2, Assert.Single(service.GetAllForFiskeValidatedWithAnomaly(1)).Id);
    }
}
