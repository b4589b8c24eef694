/*
 * Checks that AboutImport takes the about text that an IKulService supplies and stores it through
 * a KregAboutService whose in-memory FakeRepository starts empty.
 */
using System;
using KREG.Models;
using KREG.Services;
using KREG.Services.ImportExport.AquaDW.LookupImports;
using KREG.Services.Interfaces;
using KREG.Tests.Fakes;
using Xunit;

namespace KREG.Tests.ImportExport;

public class AquaDwImporterTests
{
    /// <summary>
    /// Only GetAboutText answers. Every other member throws NotSupportedException, so the test
    /// fails loudly if the import calls anything else on the service.
    /// </summary>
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
    public void ImportAbout_AddsTheAboutTextFromKul_ToAnEmptyDatabase()
    {
        var repo = new FakeRepository<KregAbout>();

        new AboutImport(new AboutFromKul(), new KregAboutService(repo)).ImportAbout();

        // Assert.Single fails unless exactly one row exists, so a duplicate insert fails the test
        // as surely as a missing one.
        Assert.Equal("Om KREG", Assert.Single(repo.Items).AboutText);
    }
}
