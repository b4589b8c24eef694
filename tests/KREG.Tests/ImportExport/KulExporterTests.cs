/*
 * Exercises KulExporter against a RecordingKulService that captures the SQL insert text instead of
 * sending it anywhere. The first test writes a plan to a temporary file and imports it again, so
 * the exporter gets the same object graph and FiskeJson that a real import produces. Each test
 * then checks the captured statements, the status of the exported plan and the newest message on
 * the ConcurrentStack. The shared Exporter helper builds the exporter on one FakeUnitOfWork. The
 * last test sets Result to false to drive the path where the insert is refused.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using KREG.Common.Enums;
using KREG.Common.Settings;
using KREG.Models;
using KREG.Models.DTO;
using KREG.Services;
using KREG.Services.ImportExport.Kul;
using KREG.Services.Interfaces;
using KREG.Tests.Fakes;
using Xunit;

namespace KREG.Tests.ImportExport;

public class KulExporterTests
{
    /// <summary>
    /// Stands in for KUL: keeps the statements it is given and answers with Result.
    /// </summary>
    private class RecordingKulService : IKulService
    {
        /// <summary>
        /// Statements collects the statements from every call in the order they were sent, so First
        /// and Single in the tests mean the first or the only statement the exporter sent.
        /// </summary>
        public readonly List<string> Statements = new List<string>();
        /// <summary>
        /// ExecuteInsertSql returns this value. Setting it to false makes the exporter see the
        /// insert as refused.
        /// </summary>
        public bool Result = true;

        public bool ExecuteInsertSql(IEnumerable<string> sqlInsertCommands)
        {
            Statements.AddRange(sqlInsertCommands);
            return Result;
        }

        public int GetNextKulId() => throw new NotSupportedException();
        public object OracleTestConnection() => throw new NotSupportedException();
        public DtoParametersFromKul GetVersionParameters() => throw new NotSupportedException();
        public bool IsUndersokningLoadedToKul(int fiskeId, bool sammansattUndersokning) => throw new NotSupportedException();
        public void ExportArsUndersokning(int kulId, int arsundersokningId, string arsundersokkningName, string planeringAsJson) => throw new NotSupportedException();
        public string GetAboutText() => throw new NotSupportedException();
    }

    /// <summary>
    /// The fiske and sammansatt services read the same FakeUnitOfWork as the exporter, so a plan
    /// added to uow in a test is the one the exporter finds. Every other collaborator is null, so
    /// these tests only reach paths that leave them untouched.
    /// </summary>
    private static KulExporter Exporter(FakeUnitOfWork uow, IKulService kul) =>
        new KulExporter(new KregFiskeService(uow.KregFiske, null, null), kul, new ImportExportFiskePlaneringService(new VersionService()),
            new ImportExportSammansattUndersokningPlaneringService(),
            new KregSammansattUndersokningService(uow.KregSammansattUndersokning, null, null, null, null, null, null, null, null, null, null, null, null),
            null, null, new KregSettings(), uow);

    [Fact]
    public void ExportFiskeToKul_SendsTheInsertsBuiltFromTheImportedPlan()
    {
        // The plan goes through a real temporary file so that FiskeJson holds the exact exported
        // text. The file is deleted once it has been imported.
        var file = Path.GetTempFileName();
        var planering = new ImportExportFiskePlaneringService(new VersionService());
        planering.ExportFiskePlanering(PlaneringImportExportTests.Plan(), file);
        var uow = PlaneringImportExportTests.ReferenceRows();
        var fiske = planering.ImportFiskeplanering(file, uow, "1.4.2").KregFiske;
        File.Delete(file);
        // The attached quality form names person 2 as the executing person, the same PersId as the
        // AdwPerson passed to ExportFiskeToKul.
        fiske.KregKvalitetsblankett = new KregKvalitetsblankettFiske { FiskeId = 1, AdwPersonUtforarePersId = 2 };
        uow.KregFiske.Add(fiske);
        var kul = new RecordingKulService();
        var stack = new ConcurrentStack<string>();

        Exporter(uow, kul).ExportFiskeToKul(stack, 1, new AdwPerson { PersId = 2 });

        var fiskeRow = kul.Statements.First();
        Assert.StartsWith("Insert into kreg_fiske", fiskeRow);
        Assert.Contains("'Mälaren'", fiskeRow);
        // 4711 is the KulId from Plan() and must appear as a column value in the fiske row.
        Assert.Contains(", 4711, ", fiskeRow);
        // FiskeJson is embedded as a to_clob string literal with each single quote doubled, which
        // is how SQL escapes a quote inside a literal.
        Assert.Contains("to_clob('" + fiske.FiskeJson.Replace("'", "''") + "')", fiskeRow);
        // The individual-sample row ends with 4 and 91, the MetodikId and ArtId from Plan(), and
        // then the plan's KulId 4711. NULL and empty-string values stand in the columns the plan
        // leaves unset.
        Assert.Contains(kul.Statements, s => s.StartsWith("Insert into kreg_indprov") && s.EndsWith(", 4, 91, NULL, '', 0, NULL, NULL, 4711)"));
        // A statement ending in ", )" would have an empty last value in its values list.
        Assert.DoesNotContain(kul.Statements, s => s.EndsWith(", )"));
        Assert.Equal(PlannedUndersokningStatus.Exporterad, fiske.Status);
        // TryPeek reads only the most recently pushed message, so this checks the final message
        // and not earlier progress messages.
        Assert.True(stack.TryPeek(out var message) && message == "Export till KUL är klar.");
    }

    [Fact]
    public void ExportFiskeAsMall_OfANewPlan_IsAFiskeTemplate()
    {
        var uow = PlaneringImportExportTests.ReferenceRows();
        var fiske = PlaneringImportExportTests.Plan();
        fiske.Undersokningstyp = Undersokningstyp.Provfiske;
        uow.KregFiske.Add(fiske);
        var kul = new RecordingKulService();
        var stack = new ConcurrentStack<string>();

        // With type Provfiske the exporter must send exactly one template row, whose last two
        // values are 'Fiske' and 1.
        Exporter(uow, kul).ExportToKulAsMall(stack, 1, new AdwPerson { PersId = 2 }, fiske.Undersokningstyp);

        var mallRow = kul.Statements.Single();
        Assert.StartsWith("Insert into kreg_fiskemall", mallRow);
        Assert.EndsWith(", 'Fiske', 1)", mallRow);
        Assert.True(stack.TryPeek(out var message) && message == "Export till KUL är klar.");
    }

    [Fact]
    public void ExportSammansattAsMall_UsesTheTemplateColumns_AndARefusedInsertRestoresTheStatus()
    {
        var uow = new FakeUnitOfWork();
        // Planerad is the status before export. The assertion below expects it back after the
        // refused insert.
        var sammansatt = new KregSammansattUndersokning { Id = 5, KulId = 4712, Namn = "Abborre", AdwFiskeMallId = 40, Status = PlannedUndersokningStatus.Planerad };
        uow.KregSammansattUndersokning.Add(sammansatt);
        // Result false makes the recording service refuse the insert.
        var kul = new RecordingKulService { Result = false };
        var stack = new ConcurrentStack<string>();

        Exporter(uow, kul).ExportToKulAsMall(stack, 5, new AdwPerson { PersId = 2 }, Undersokningstyp.SamanasattUndersokning);

        var mallRow = kul.Statements.Single();
        Assert.Contains("KREG_FISKEMALL_INFO, KREG_FISKEMALL_MALLTYP, KREG_FISKEMALL_MALLTYPNR) values (KREG_FISKEMALL_SEQ.nextval, 'Abborre', ", mallRow);
        // The refused insert must leave the status as it was before the export, not marked as
        // exported.
        Assert.Equal(PlannedUndersokningStatus.Planerad, sammansatt.Status);
        Assert.True(stack.TryPeek(out var message) && message.StartsWith("Något gick fel"));
    }
}
