/*
 * Checks KregKommentarService on a FakeRepository that xUnit creates anew for each test instance.
 * One test creates a fiske comment and finds it again by fiske and subtype, by id and by KulId,
 * then removes it. The other checks that comment detection on a trip reaches the biological
 * samples of its observations.
 */
using KREG.Common.Enums;
using KREG.Models;
using KREG.Services;
using KREG.Tests.Fakes;
using Xunit;

namespace KREG.Tests.Services;

public class KregKommentarServiceTests
{
    private readonly FakeRepository<KregKommentar> repo = new FakeRepository<KregKommentar>();
    private readonly KregKommentarService service;

    public KregKommentarServiceTests() => service = new KregKommentarService(repo);

    [Fact]
    public void CreateKregKommentar_ForAFiske_IsFoundBackByFiskeAndSubtype()
    {
        var fiske = new KregFiske { Id = 3, KulId = 123456 };
        var person = new AdwPerson { PersId = 7 };

        // The arguments are the text, the author, the KulId 123456, the owner type name, the fiske
        // id and the subtype.
        var kommentar = service.CreateKregKommentar("Hård vind", person, 123456, typeof(KregFiske).ToString(), fiske.Id, KommentarSubTyp.FiskeIntern);
        service.AddKommentar(kommentar);
        // As EF fixes up the link when the comment is added to fiske.KregKommentarer and saved.
        kommentar.Id = 1;
        kommentar.KregFisken.Add(fiske);

        Assert.Same(kommentar, service.GetFiskeKommentar(fiske.Id, KommentarSubTyp.FiskeIntern));
        // The same fiske with a different subtype must give null.
        Assert.Null(service.GetFiskeKommentar(fiske.Id, KommentarSubTyp.FiskePublic));
        Assert.True(service.KommentarExists(1));
        // The comment is found again through the KulId 123456 it was created with.
        Assert.Single(service.GetAllForUndersokning(123456));

        service.RemoveKommentar(1);
        Assert.False(service.KommentarExists(1));
    }

    [Fact]
    public void KommentarExistsUnderResa_FindsCommentsOnTheTripAndOnSamplesOfItsObservations()
    {
        var prov = new KregBiologisktProv();
        var reseObs = new KregReseObservation();
        reseObs.KregOmgivningsData.Add(new KregOmgivningsData());
        reseObs.KregBiologiskaProver.Add(prov);
        var resa = new KregResa();
        resa.KregReseObservationer.Add(reseObs);

        // A trip whose observation has environment data and a sample, none of them commented,
        // gives false. Adding one comment to the sample makes it true.
        Assert.False(service.KommentarExistsUnderResa(resa));

        prov.KregKommentarer.Add(new KregKommentar());
        Assert.True(service.KommentarExistsUnderResa(resa));
    }
}
