/*
 * Checks the role filters of AdwPersonService over four in-memory people. Person 3 has Tillganglig
 * "N" and person 4 has a different role, so only persons 1 and 2 qualify. GetAllUsersByRole must
 * return them sorted by surname, and GetMostFrequentUsersByRole must return them in the order 2,
 * 1.
 */
using System;
using System.Linq;
using KREG.Models;
using KREG.Services;
using KREG.Tests.Fakes;
using Xunit;

namespace KREG.Tests.Services;

public class AdwPersonServiceTests
{
    [Fact]
    public void GetAllUsersByRole_OnlyAvailableUsersWithTheRole_SortedBySurname()
    {
        var registrerare = new AdwRoll { RollId = 1, RollNamn = "Registrerare" };
        AdwPerson Person(int id, string enamn, string tillganglig, params AdwRoll[] roller)
        {
            // PersSenastaktiv is today plus the id in days, so a higher id means a later
            // last-active date.
            var p = new AdwPerson { PersId = id, PersEnamn = enamn, Tillganglig = tillganglig, PersSenastaktiv = DateTime.Today.AddDays(id) };
            foreach (var roll in roller) p.AdwRolls.Add(roll);
            return p;
        }
        var service = new AdwPersonService(new FakeRepository<AdwPerson>(p => p.PersId,
            Person(1, "Öberg", "J", registrerare), Person(2, "Andersson", "J", registrerare),
            Person(3, "Berg", "N", registrerare), Person(4, "Carlsson", "J", new AdwRoll { RollId = 2, RollNamn = "Kontrollant" })));

        Assert.Equal(new[] { "Andersson", "Öberg" }, service.GetAllUsersByRole("Registrerare").Select(p => p.PersEnamn));
        // Person 2 has the later PersSenastaktiv (two days ahead against one), and the expected
        // order 2, 1 puts it first.
        Assert.Equal(new[] { 2, 1 }, service.GetMostFrequentUsersByRole("Registrerare").Select(p => p.PersId));
    }
}
