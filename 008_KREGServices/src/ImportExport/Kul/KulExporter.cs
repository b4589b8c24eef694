/*
 * Drives exports of a fiske or a combined survey to KUL, as data rows or as a template holding the
 * record as JSON. The public methods load the record by id and run a private export. That export
 * collects INSERT statements from the static exporters into one list and passes it to
 * IKulService.ExecuteInsertSql, after which ExportOk or ExportEjOk is pushed on the caller's
 * stack. The record is set to Exporterad and the unit of work's Complete is called before any SQL
 * runs. On a false result, the earlier status is restored and Complete is called again. Progress
 * texts share the stack, and the result is pushed last, so it ends on top.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using KREG.Common.Enums;
using KREG.Common.Settings;
using KREG.Models;
using KREG.Repository.Interfaces;
using KREG.Services.ImportExport.Kul.Exports;
using KREG.Services.ImportExport.Kul.Interfaces;
using KREG.Services.Interfaces;
using MallExport = KREG.Services.ImportExport.Kul.Exports.Mall;

namespace KREG.Services.ImportExport.Kul;

public class KulExporter : IKulExporter
{
    /// <summary>
    /// Result messages pushed once each export finishes. The error text points the user to a log
    /// file.
    /// </summary>
    private const string ExportOk = "Export till KUL är klar.";
    private const string ExportEjOk = "Något gick fel vid exporten till Kul. Se filen LoggError.log för detaljer.";

    private readonly IKregFiskeService KregFiskeService;
        private readonly IKulService KulService;
        private readonly IImportExportFiskePlaneringService ImportExportFiskePlaneringService;    
        private readonly IImportExportSammansattUndersokningPlaneringService ImportExportSammansattUndersokningPlaneringService;   
        private readonly IKregReseObservationService KregReseObservationService;
        private readonly IKregSammansattUndersokningService KregSammansattUndersokningService;
        private readonly IKregBatchService KregBatchService;
        private readonly IKregSettings KregSettings;
        /// <summary>
        /// Only Complete is needed from the unit of work, so the constructor keeps just that method
        /// as a delegate.
        /// </summary>
        private readonly Func<int> UnitOfWorkComplete;

    public KulExporter(IKregFiskeService kregFiskeService, IKulService kulService, IImportExportFiskePlaneringService importExportFiskePlaneringService, IImportExportSammansattUndersokningPlaneringService importExportSammansattUndersokningPlaneringService, IKregSammansattUndersokningService kregSammansattUndersokningService, IKregReseObservationService kregReseObservationService, IKregBatchService kregBatchService, IKregSettings kregSettings, IUnitOfWork unitOfWork)
    {
        KregFiskeService = kregFiskeService;
        KulService = kulService;
        ImportExportFiskePlaneringService = importExportFiskePlaneringService;
        ImportExportSammansattUndersokningPlaneringService = importExportSammansattUndersokningPlaneringService;
        KregSammansattUndersokningService = kregSammansattUndersokningService;
        KregReseObservationService = kregReseObservationService;
        KregBatchService = kregBatchService;
        KregSettings = kregSettings;
        UnitOfWorkComplete = unitOfWork.Complete;
    }

    public void ExportFiskeToKul(ConcurrentStack<string> loadStack, int kregFiskeId, AdwPerson adwPerson)
    {
        var kregFiske = KregFiskeService.Get(kregFiskeId);
        // ExportFiske returns false without exporting when the fiske has no KUL id, which also
        // produces the error message.
        loadStack.Push(ExportFiske(loadStack, kregFiske, adwPerson) ? ExportOk : ExportEjOk);
    }

    public void ExportSammansattUndersokningToKul(ConcurrentStack<string> loadStack, int sammansattUndersokningId)
    {
        // No KUL id check is made here; ExportSammansattUndersokning does it.
        var kregSammansattUndersokning = KregSammansattUndersokningService.Get(sammansattUndersokningId);
        loadStack.Push(ExportSammansattUndersokning(loadStack, kregSammansattUndersokning) ? ExportOk : ExportEjOk);
    }

    /// <summary>
    /// StandardUtokning is exported exactly like Fiske, as a fiske template. Any other survey type
    /// matches no case and pushes no result message.
    /// </summary>
    public void ExportToKulAsMall(ConcurrentStack<string> loadStack, int undersokningsId, AdwPerson adwPerson, Undersokningstyp undersokningstyp)
    {
        switch (undersokningstyp)
        {
            case Undersokningstyp.Fiske:
                var kregFiske = KregFiskeService.Get(undersokningsId);
                var fiskeInJsonFormat = ImportExportFiskePlaneringService.CreateFiskeInJsonFormat(kregFiske);
                loadStack.Push(ExportFiskeAsMall(loadStack, fiskeInJsonFormat, kregFiske, adwPerson) ? ExportOk : ExportEjOk);
                break;
            case Undersokningstyp.SamanasattUndersokning:
                var kregSammansattundersokning = KregSammansattUndersokningService.Get(undersokningsId);
                var sammansattundersokninInJsonFormat = ImportExportSammansattUndersokningPlaneringService.CreateSammansattUnderokningInJsonFormat(kregSammansattundersokning);
                loadStack.Push(ExportSammansattUndersokningAsMall(loadStack, sammansattundersokninInJsonFormat, kregSammansattundersokning, adwPerson) ? ExportOk : ExportEjOk);
                break;
            case Undersokningstyp.StandardUtokning:
                var kregFiskeForMall = KregFiskeService.Get(undersokningsId);
                var fiskeInJsonFormatForMall = ImportExportFiskePlaneringService.CreateFiskeInJsonFormat(kregFiskeForMall);
                loadStack.Push(ExportFiskeAsMall(loadStack, fiskeInJsonFormatForMall, kregFiskeForMall, adwPerson) ? ExportOk : ExportEjOk);
                break;
        }
    }

    private bool ExportFiskeAsMall(ConcurrentStack<string> loadStack, string fiskeInJsonFormat, KregFiske kregFiske, AdwPerson adwPerson)
    {
        var sqlInsertList = new List<string>();

        // Template exports also mark the record Exporterad, and Complete is called before the
        // insert is attempted.
        var oldUndersokningStatus = kregFiske.Status;
        kregFiske.Status = PlannedUndersokningStatus.Exporterad;
        UnitOfWorkComplete();

        loadStack.Push("Exporterar Fiske som Mall");
        MallExport.ExportFiske(fiskeInJsonFormat, kregFiske, adwPerson, sqlInsertList);
        // The bool from ExecuteInsertSql is the only success signal. On false, the old status is
        // put back.
        var isExportOk = KulService.ExecuteInsertSql(sqlInsertList);

        if (!isExportOk)
        {
            RestoreOldStatusForUndersokning(kregFiske, oldUndersokningStatus);
        }

        return isExportOk;
    }

    private bool ExportSammansattUndersokningAsMall(ConcurrentStack<string> loadStack, string sammansattundersokninInJsonFormat, KregSammansattUndersokning kregSammansattUndersokning, AdwPerson adwPerson)
    {
        var sqlInsertList = new List<string>();

        // Same status handling as the fiske template path.
        var oldUndersokningStatus = kregSammansattUndersokning.Status;
        kregSammansattUndersokning.Status = PlannedUndersokningStatus.Exporterad;
        UnitOfWorkComplete();

        loadStack.Push("Exporterar Sammansatt undersökning som Mall");
        MallExport.ExportSammansattundersokning(sammansattundersokninInJsonFormat, kregSammansattUndersokning, adwPerson, sqlInsertList);
        var isExportOk = KulService.ExecuteInsertSql(sqlInsertList);

        if (!isExportOk)
        {
            RestoreOldStatusForUndersokning(kregSammansattUndersokning, oldUndersokningStatus);
        }

        return isExportOk;
    }

    private bool ExportFiske(ConcurrentStack<string> loadStack, KregFiske selectedFiske, AdwPerson adwPerson)
    {
        // A null KulId becomes 0, so both null and 0 mean the fiske is not known to KUL. The
        // method then returns false before any status change or statement.
        var kulId = selectedFiske.KulId ?? 0;
        if (kulId == 0)
            return false;

        // The old status is kept so RestoreOldStatusForUndersokning can reinstate it if the
        // inserts fail.
        var oldUndersokningStatus = selectedFiske.Status;
        selectedFiske.Status = PlannedUndersokningStatus.Exporterad;
        UnitOfWorkComplete();

        var sqlInsertList = new List<string>();

        // The exporters run in this fixed order and all append to one list. The fiske row comes
        // first, then logs, resor, observations, rese-observations, bycatch, biological samples,
        // environment data, individual samples, the quality form and the catch types.
        // ExecuteInsertSql receives the statements in this order.
        loadStack.Push("Exporterar Fiske");
        // Unlike the other exporters, this one receives the settings and the person instead of
        // kulId.
        FiskeExport.Export(selectedFiske, sqlInsertList, KregSettings, adwPerson); 
        
        loadStack.Push("Exporterar loggar");
        LoggsExport.Export(selectedFiske, sqlInsertList, kulId);
        
        loadStack.Push("Exporterar Resor");
        ResaExport.Export(selectedFiske, sqlInsertList, kulId);
        
        loadStack.Push("Exporterar Observationer");
        ObservationerExport.Export(selectedFiske, sqlInsertList, kulId);
        
        loadStack.Push("Exporterar ReseObservationer");
        ReseObservation.Export(selectedFiske, sqlInsertList, kulId);

        loadStack.Push("Exporterar Bifansgster");
        BifangstExport.Export(selectedFiske, sqlInsertList, kulId);

        loadStack.Push("Exporterar Biologiskaprov");
        BiologisktprovExport.Export(selectedFiske, sqlInsertList, kulId);

        loadStack.Push("Exporterar Omgivningsdata");
        OmgivningsdataExport.Export(selectedFiske, sqlInsertList, kulId);

        loadStack.Push("Exporterar Individprover");
        // Individual samples also get the rese-observation and batch services, which no other
        // exporter here uses.
        IndividprovExport.Export(selectedFiske, sqlInsertList, kulId, KregReseObservationService, KregBatchService);

        loadStack.Push("Exporterar Kvalitetsblankett");
        Kvalitet.Export(selectedFiske, sqlInsertList, kulId);

        loadStack.Push("Exporterar Fangsttyper");
        Fangsttyper.Export(selectedFiske, sqlInsertList, kulId);

        var isExportOk = KulService.ExecuteInsertSql(sqlInsertList);

        if (!isExportOk)
        {
            RestoreOldStatusForUndersokning(selectedFiske, oldUndersokningStatus);
        }

        return isExportOk;
    }

    private bool ExportSammansattUndersokning(ConcurrentStack<string> loadStack, KregSammansattUndersokning selectedSammansattUndersokning)
    {
        var kulId = selectedSammansattUndersokning.KulId ?? 0;
        // Same KUL id guard as the fiske export: a null or 0 id returns false with nothing
        // changed.
        if (kulId == 0)
            return false;
            
            var oldUndersokningStatus = selectedSammansattUndersokning.Status;
            selectedSammansattUndersokning.Status = PlannedUndersokningStatus.Exporterad;
            UnitOfWorkComplete();
            
            var sqlInsertList = new List<string>();

        // A combined survey exports only its own row with fiske links and comments, individual
        // samples and the quality form. The linked fiskes' data is not exported again here.
        loadStack.Push("Exporterar Sammansattundersökning");
        SammansattUndersokningExport.Export(selectedSammansattUndersokning, sqlInsertList);

        loadStack.Push("Exporterar Individprover");
        IndividprovExport.Export(selectedSammansattUndersokning, sqlInsertList, kulId, KregReseObservationService, KregBatchService);

        loadStack.Push("Exporterar Kvalitetsblankett");
        Kvalitet.Export(selectedSammansattUndersokning, sqlInsertList, kulId);

        var isExportOk = KulService.ExecuteInsertSql(sqlInsertList);
        if (!isExportOk)
        {
            RestoreOldStatusForUndersokning(selectedSammansattUndersokning, oldUndersokningStatus);
        }

        return isExportOk;
    }

    /// <summary>
    /// The method is generic only so it can take either record type. A KregFiske or
    /// KregSammansattUndersokning gets its status reset. For any other type nothing changes, but
    /// Complete still runs.
    /// </summary>
    private void RestoreOldStatusForUndersokning<T>(T undersokning, PlannedUndersokningStatus oldUndersokningStatus)
    {
        if (undersokning is KregFiske kregFiske)
        {
            kregFiske.Status = oldUndersokningStatus;
        }
        else if (undersokning is KregSammansattUndersokning kregSammansattUndersokning)
        {
            kregSammansattUndersokning.Status = oldUndersokningStatus;
        }

        UnitOfWorkComplete();
    }
}
