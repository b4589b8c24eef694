/*
 * Round-trips fiske and sammansatt plans through their JSON file export and import. xUnit creates
 * a new class instance for each test and disposes it afterwards, so each test writes into its own
 * temporary folder, which Dispose deletes recursively. ReferenceRows and Plan are internal static
 * so that KulExporterTests reuses the same lookup rows and plan. Import resolves each foreign id
 * in the file against the unit of work's lookup repositories, and the tests use Assert.Same to
 * prove that those very instances get attached. Import must refuse a KulId that is already stored,
 * an app version other than the planned one, and a second import of the same sammansatt plan.
 */
using System;
using System.IO;
using System.Linq;
using KREG.BusinessRules.Rules;
using KREG.Models;
using KREG.Services;
using KREG.Tests.Fakes;
using Xunit;

namespace KREG.Tests.ImportExport;

public class PlaneringImportExportTests : IDisposable
{
    private const string Version = "1.4.2";
    /// <summary>
    /// A new GUID-named folder is made for each test instance, so tests do not share files.
    /// </summary>
    private readonly string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;

    public void Dispose() => Directory.Delete(folder, true);

    /// <summary>
    /// The lookup rows a plan refers to, as every machine has them after the AquaDW import.
    /// </summary>
    internal static FakeUnitOfWork ReferenceRows()
    {
        var uow = new FakeUnitOfWork();
        // Each repository is registered with its key selector, which Get later uses to find rows
        // by id. The ids match the foreign ids used in Plan().
        uow.Repo<AdwArea>(a => a.AreaId).Add(new AdwArea { AreaId = 12, AreaNamn = "Mälaren" });
        uow.Repo<AdwRedskap>(r => r.RedId).Add(new AdwRedskap { RedId = 7 });
        uow.Repo<AdwSyfte>(s => s.SyfteId).Add(new AdwSyfte { SyfteId = 3 });
        uow.Repo<AdwFangstomrade>(f => f.FangomrId).Add(new AdwFangstomrade { FangomrId = 30 });
        uow.Repo<AdwArtbestamning>(a => a.ArtbestId).Add(new AdwArtbestamning { ArtbestId = 91 });
        // AdwMetodind is the one lookup registered without a key selector. Its Id 4 matches the
        // MetodikId in Plan().
        uow.Repo<AdwMetodind>().Add(new AdwMetodind { Id = 4 });
        uow.Repo<AdwOmgivningsdatatyp>(o => o.OmgdtypId).Add(new AdwOmgivningsdatatyp { OmgdtypId = 5 });
        uow.Repo<AdwPerson>(p => p.PersId).Add(new AdwPerson { PersId = 2 });
        return uow;
    }

    /// <summary>
    /// A minimal plan in which every foreign id has a row in ReferenceRows: area 12, gear 7, person
    /// 2, catch area 30, species 91, method 4 and environment type 5.
    /// </summary>
    internal static KregFiske Plan()
    {
        var fiske = new KregFiske { Id = 1, KulId = 4711, Namn = "Mälaren", PlaneradMedVersion = Version, AreaId = 12, RedId = 7, PlaneratAvPersonId = 2 };
        fiske.KregObservationer.Add(new KregObservation { Nr = 1, FangomradeId = 30, ReprPunkt = 1 });
        fiske.KregIndividProver.Add(new KregIndividProv { ArtId = 91, MetodikId = 4 });
        fiske.KregOmgivningsLista.Add(new KregOmgivningsLista { OmgivningsDataTypId = 5 });
        return fiske;
    }

    [Fact]
    public void FiskePlan_WrittenToFile_ImportsWithItsReferenceRowsLookedUpAgain()
    {
        var service = new ImportExportFiskePlaneringService(new VersionService());
        var plan = Plan();
        // The default file name goes through the export file-name rule, so the name the service
        // proposes is one that this rule accepts.
        var file = Path.Combine(folder, service.CreateDefaultFiskeFilename(plan));
        Assert.True(BusinessRulesPlanFiske.ValidateExportFileName(Path.GetFileName(file)).Succeeded);

        service.ExportFiskePlanering(plan, file);
        var uow = ReferenceRows();
        // A fresh unit of work means any reference in the imported graph must come from looking
        // rows up again, not from the objects that were exported.
        var result = service.ImportFiskeplanering(file, uow, Version);

        Assert.True(result.Succeeded, result.Ex?.Message);
        var fiske = result.KregFiske;
        Assert.Equal((4711, "Mälaren"), (fiske.KulId.Value, fiske.Namn));
        // Assert.Same checks reference identity, so the import must attach the unit of work's
        // existing rows rather than copies read from the file.
        Assert.Same(uow.AdwArea.Get(12), fiske.AdwArea);
        Assert.Same(uow.AdwRedskap.Get(7), fiske.AdwRedskap);
        Assert.Same(uow.AdwPerson.Get(2), fiske.AdwPlaneratAvPerson);
        Assert.Same(uow.AdwFangstomrade.Get(30), fiske.KregObservationer.Single(o => o.Nr == 1).AdwFangstomrade);
        var prov = fiske.KregIndividProver.Single();
        Assert.Same(uow.AdwArtbestamning.Get(91), prov.AdwArtbestamning);
        Assert.Same(uow.AdwMetodInd.Get(4), prov.AdwMetodind);
        Assert.Same(uow.AdwOmgivningsdatatyp.Get(5), fiske.KregOmgivningsLista.Single().Omgivningsdatatyp);
        // FiskeJson holds the file text exactly as it was written.
        Assert.Equal(File.ReadAllText(file), fiske.FiskeJson);
    }

    [Fact]
    public void FiskeImport_RefusesAKnownKulId_AndAnIncompatibleVersion()
    {
        var service = new ImportExportFiskePlaneringService(new VersionService());
        var file = Path.Combine(folder, "plan.json");
        service.ExportFiskePlanering(Plan(), file);
        var uow = ReferenceRows();
        // Another stored fiske already has KulId 4711, so importing the plan must fail and the
        // message must name that id.
        uow.KregFiske.Add(new KregFiske { Id = 9, KulId = 4711 });

        var known = service.ImportFiskeplanering(file, uow, Version);
        // Fresh reference rows with no KulId clash isolate the version check. "1.5.0" differs from
        // the 1.4.2 the plan was made with.
        var otherVersion = service.ImportFiskeplanering(file, ReferenceRows(), "1.5.0");

        Assert.False(known.Succeeded);
        Assert.Contains("4711", known.Ex.Message);
        Assert.False(otherVersion.Succeeded);
        Assert.Contains("1.5.0", otherVersion.Ex.Message);
    }

    [Fact]
    public void SammansattPlan_WrittenToFile_ImportsOnce()
    {
        var service = new ImportExportSammansattUndersokningPlaneringService();
        var plan = new KregSammansattUndersokning { KulId = 4712, Namn = "Abborre", SyfteId = 3, PlaneratAvPersonId = 2, KregIndividProv = new KregIndividProv { ArtId = 91, MetodikId = 4 } };
        var file = Path.Combine(folder, service.CreateDefaultSammansattundersokningFilename(plan));

        service.ExportSamansattUndersokning(plan, file);
        var uow = ReferenceRows();
        var result = service.ImportSammansattundersokningplanering(file, uow);

        Assert.True(result.Succeeded, result.Ex?.Message);
        var imported = result.KregSammansattUndersokning;
        Assert.Equal((4712, "Abborre"), (imported.KulId.Value, imported.Namn));
        Assert.Same(uow.AdwSyfte.Get(3), imported.AdwSyfte);
        Assert.Same(uow.AdwArtbestamning.Get(91), imported.KregIndividProv.AdwArtbestamning);
        Assert.Same(uow.AdwMetodInd.Get(4), imported.KregIndividProv.AdwMetodind);

        // Once the imported plan is stored, importing the same file again must fail.
        uow.KregSammansattUndersokning.Add(imported);
        Assert.False(service.ImportSammansattundersokningplanering(file, uow).Succeeded);
    }
}
