/*
 * Checks that an observation made from a station is flagged as a representative point only when
 * the station number is 951. It also checks that the lookup by fishing, trip and catch area leaves
 * flagged observations out unless its last argument is true. The fishing is stored in the
 * repository behind the fishing service, which the observation service is given.
 */
using System.Linq;
using KREG.Models;
using KREG.Services;
using KREG.Tests.Fakes;
using Xunit;

namespace KREG.Tests.Services;

public class KregObservationServiceTests
{
    [Fact]
    public void ObservationsFromStations_RepresentativePointsAreLeftOutUnlessAsked()
    {
        var fiskeRepo = new FakeRepository<KregFiske>();
        var fiskeService = new KregFiskeService(fiskeRepo, new KregKommentarService(new FakeRepository<KregKommentar>()),
            new AdwPersonService(new FakeRepository<AdwPerson>(p => p.PersId)));
        var service = new KregObservationService(new FakeRepository<KregObservation>(), fiskeService);
        var fiske = new KregFiske { Id = 1 };
        fiskeRepo.Add(fiske);

        var vanlig = service.CreateObservationFromStation(new AdwStation { StnNr = 12, StnNamn = "Udden" }, fiske);
        var repr = service.CreateObservationFromStation(new AdwStation { StnNr = 951 }, fiske);
        var utanNr = service.CreateObservationFromStation(new AdwStation(), fiske);
        // Station 951 is expected to get 1, while a named station 12 and a station with no number
        // both get 0.
        Assert.Equal(new[] { 0, 1, 0 }, new[] { vanlig.ReprPunkt, repr.ReprPunkt, utanNr.ReprPunkt });

        var resa = new KregResa { Id = 4, FangstomradeId = 8 };
        resa.KregReseObservationer.Add(new KregReseObservation { KregObservation = vanlig });
        resa.KregReseObservationer.Add(new KregReseObservation { KregObservation = repr });
        fiske.KregResor.Add(resa);

        // The arguments are the fishing, trip and catch-area ids set above, and with the flag left
        // at its default only the ordinary observation comes back.
        Assert.Equal(new[] { vanlig }, service.GetAllAssociatedWithResaAndFangstomrade(1, 4, 8).ToList());
        Assert.Equal(2, service.GetAllAssociatedWithResaAndFangstomrade(1, 4, 8, true).Count());
        // Catch area 9 does not match the trip's 8, so nothing is returned.
        Assert.Empty(service.GetAllAssociatedWithResaAndFangstomrade(1, 4, 9));
    }
}
