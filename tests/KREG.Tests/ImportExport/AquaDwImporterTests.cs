using System;
using System.Collections.Concurrent;
using KREG.Models;
using KREG.Services;
using KREG.Services.ImportExport.AquaDW;
using KREG.Services.ImportExport.AquaDW.LookupImports;
using KREG.Services.Interfaces;
using KREG.Tests.Fakes;
using Xunit;

namespace KREG.Tests.ImportExport;

public class AquaDwImporterTests
{
    private class FailingBackup : IKregBackupDatabaseService
    {
        public string Backup(string fullFilename, string kregConnectionString) => "Disken är full";
        public string GetFilenameExtension() => ".bak";
        public string GetFileNameFilter() => "";
        public string CreateDefaultFilename() => "KREG.bak";
        public string Restore(string fullFilename, string kregConnectionString, string localMasterConnectionString) => "";
    }

    private class AboutFromKul : IKulService
    {
        public string GetAboutText() => "Om KREG";
        public int GetNextKulId() => throw new NotSupportedException();
        public object OracleTestConnection() => throw new NotSupportedException();
        public bool ExecuteInsertSql(System.Collections.Generic.IEnumerable<string> sqlInsertCommands) => throw new NotSupportedException();
        public KREG.Models.DTO.DtoParametersFromKul GetVersionParameters() => throw new NotSupportedException();
        public bool IsUndersokningLoadedToKul(int fiskeId, bool sammansattUndersokning) => throw new NotSupportedException();
        public void ExportArsUndersokning(int kulId, int arsundersokningId, string arsundersokkningName, string planeringAsJson) => throw new NotSupportedException();
    }

    [Fact]
    public void Update_StopsBeforeEmptyingTheLocalTables_WhenTheBackupFails()
    {
        var uow = new FakeUnitOfWork();
        uow.KregFiske.Add(new KregFiske { Id = 1 });
        var stack = new ConcurrentStack<string>();
        var importer = new AquaDwImporter(uow, null, null, null, new FailingBackup(), null, null, "Server=localhost");

        var ex = Assert.Throws<Exception>(() => importer.Update(stack));

        Assert.Contains("Disken är full", ex.Message);
        Assert.Single(uow.KregFiske.GetAll());
        Assert.DoesNotContain("Säkerhetskopiering klar!", stack);
    }

    [Fact]
    public void ImportAbout_AddsTheAboutTextFromKul_ToAnEmptyDatabase()
    {
        var repo = new FakeRepository<KregAbout>();

        new AboutImport(new AboutFromKul(), new KregAboutService(repo)).ImportAbout();

        Assert.Equal("Om KREG", Assert.Single(repo.Items).AboutText);
    }
}
