/*
 * Checks target-picture handling for one species with stop length 30. One test matches set-aside
 * length classes to a target class in cm or mm mode. The other builds a total target per target
 * picture for a fiske. The Malbild helper builds a target picture with just enough related rows
 * for these services.
 */
using System.Linq;
using KREG.Common.Enums;
using KREG.Models;
using KREG.Services;
using KREG.Tests.Fakes;
using Xunit;

namespace KREG.Tests.Services;

public class KregMalbildServiceTests
{
    private static readonly AdwArtbestamning Art = new AdwArtbestamning { ArtbestId = 40, ArtbestStopplangd = 30 };

    /// <summary>
    /// Intervall is "N" when max is null, meaning a single class, and "J" when min to max is an
    /// interval.
    /// </summary>
    private static KregMalbild Malbild(KregIndividProv prov, int min, int? max, int antal) => new KregMalbild
    {
        KregIndividProv = prov,
        Uppfyllbar = true,
        MinKlass = min,
        MaxKlass = max,
        AdwIndProvMalbild = new AdwIndProvMalbild
        {
            AntalIndivider = antal,
            Intervall = max == null ? "N" : "J",
            AdwKon = new AdwKon { KonNamn = "-" },
            AdwIndProvtyp = new AdwIndProvtyp { Namn = "Ålder" }
        }
    };

    [Fact]
    public void AddUndanlagdaToMalbilder_ConvertsSetAsideMmClassesToTheTargetsCmOnlyWhenGivenCm()
    {
        var prov = new KregIndividProv { ArtId = Art.ArtbestId, AdwMetodind = new AdwMetodind { MetodNamn = "M" } };
        var undanlagda = new FakeRepository<KregUndanlagdaLangdklasser>(null,
            new KregUndanlagdaLangdklasser { ResaId = 5, ArtId = Art.ArtbestId, Langdklass = 234, Antal = 2 });
        var service = new KregMalbildService(null, null, new KregUndanlagdaLangdklasserService(undanlagda), null, null);
        var malbilder = new[] { Malbild(prov, 23, null, 4) };

        // In Cm mode the set-aside class 234 counts toward target class 23, which is 234 mm shown
        // as whole centimetres, so both set-aside fish are added.
        Assert.Equal(2, Assert.Single(service.AddUndanlagdaToMalbilder(malbilder, 1, LangdstandardUnit.Cm, 5)).Undanlagda);

        // In Mm mode the set-aside class must equal the target class itself, so it is changed to
        // 23 to match.
        undanlagda.Items[0].Langdklass = 23;
        Assert.Equal(2, Assert.Single(service.AddUndanlagdaToMalbilder(malbilder, 1, LangdstandardUnit.Mm, 5)).Undanlagda);
    }

    [Fact]
    public void TotalmalbildInit_MakesATotalPerSingleClassAndPerIntervalRun()
    {
        var fiske = new KregFiske { Id = 1 };
        var prov = new KregIndividProv { FiskeId = fiske.Id, ArtId = Art.ArtbestId, AdwArtbestamning = Art };
        fiske.KregIndividProver.Add(prov);
        var malbilder = new FakeRepository<KregMalbild>(null, Malbild(prov, 20, null, 4), Malbild(prov, 10, 12, 3), Malbild(prov, 28, 30, 2));
        var service = new KregTotalmalbildService(new FakeRepository<KregTotalmalbild>(),
            new KregMalbildService(malbilder, null, null, null, null), null);

        service.Init(fiske);

        // One total is built per target picture, in order, copying the min class, max class and
        // count. The single class keeps a null MaxKlass.
        Assert.Equal(new (int, int?, int)[] { (20, null, 4), (10, 12, 3), (28, 30, 2) },
            fiske.KregTotalmalbilder.Select(t => (t.MinKlass, t.MaxKlass, t.Antal)));
        // Each total carries the very species instance of the fiske's individual sample.
        Assert.All(fiske.KregTotalmalbilder, t => Assert.Same(Art, t.AdwArtbestamning));
    }
}
