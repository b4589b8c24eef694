/*
 * Exports a combined survey as inserts appended in a fixed order. First comes one kreg_sammansatt
 * row for the survey itself, then one KREG_SAMMANSATTFISKE row per linked fiske. Last, for each
 * comment with the survey's KUL id, a KREG_SAMSATTUSOKKOMMENTAR link row is added, followed by
 * whatever KulExporterCommon.InsertKommentar adds for that comment. A single StringBuilder is
 * passed down and cleared after every statement, so each helper starts with it empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using KREG.Models;

namespace KREG.Services.ImportExport.Kul.Exports;

public class SammansattUndersokningExport
{
    public static void Export(KregSammansattUndersokning selectedSammansattUndersokning, ICollection<string> sqlInsertList)
    {
        var sb = new StringBuilder();

        sb.Append("Insert into kreg_sammansatt (SAMMANSATT_ID, KUL_ID, NAMN, PRIORITET, STATUS, UNDERSOKNINGSTYP_ID, AR, FISKEMALL_ID, SYFTE_ID, UPPHOVSRATT_ID, KONTROLLANT_ID, PROG_ID, PLANERATAVPERSON_ID, INDATUM, INFO) values (");
        KulExporterCommon.AddIntColumn(selectedSammansattUndersokning.Id, sb, true, false);
        KulExporterCommon.AddIntColumn(selectedSammansattUndersokning.KulId, sb, true, false);
        KulExporterCommon.AddStringColumn(selectedSammansattUndersokning.Namn, sb, true);
        KulExporterCommon.AddIntColumn(selectedSammansattUndersokning.Prioritet, sb, true, false);
        KulExporterCommon.AddIntColumn((int)selectedSammansattUndersokning.Status, sb, true, false);
        KulExporterCommon.AddIntColumn((int)selectedSammansattUndersokning.Undersokningstyp, sb, true, false);
        KulExporterCommon.AddIntColumn(selectedSammansattUndersokning.Ar, sb, true, false);
        KulExporterCommon.AddIntColumn(selectedSammansattUndersokning.AdwFiskeMallId, sb, true, false);
        KulExporterCommon.AddIntColumn(selectedSammansattUndersokning.SyfteId, sb, true, false);
        KulExporterCommon.AddIntColumn(selectedSammansattUndersokning.UpphovsrattId, sb, true, false);
        KulExporterCommon.AddIntColumn(selectedSammansattUndersokning.AdwPersonKontrollantId, sb, true, false);
        KulExporterCommon.AddIntColumn(selectedSammansattUndersokning.ProgId, sb, true, false);
        KulExporterCommon.AddIntColumn(selectedSammansattUndersokning.PlaneratAvPersonId, sb, true, false);
        // INDATUM is the local time of the export, not a date stored on the survey.
        KulExporterCommon.AddDateColumn(DateTime.Now, sb, true);
        // INFO takes only the first comment's text. With a null or empty comment list, the
        // null-conditional chain passes null.
        KulExporterCommon.AddStringColumn(selectedSammansattUndersokning.KregKommentarer?.FirstOrDefault()?.Kommentar, sb, false);
        sb.Append(")");

        sqlInsertList.Add(sb.ToString());
        sb.Clear();

        ExportSammansatta(selectedSammansattUndersokning, sqlInsertList, sb);
        ExportKommentarer(selectedSammansattUndersokning, sqlInsertList, sb);
    }

    private static void ExportSammansatta(KregSammansattUndersokning selectedSammansattUndersokning, ICollection<string> sqlInsertList, StringBuilder sb)
    {
        foreach (var fiskeSammansattUndersokninng in selectedSammansattUndersokning.KregFiskeSamannasattUndersokning)
        {
            sb.Append("Insert into KREG_SAMMANSATTFISKE (FISKE_ID, SAMMANSATT_ID) values (");
            // Both values are KUL-side ids, not local primary keys: the linked fiske's KulId and
            // the survey's KUL id as held on the link.
            KulExporterCommon.AddIntColumn(fiskeSammansattUndersokninng.KregFiske.KulId, sb, true, false);
            KulExporterCommon.AddIntColumn(fiskeSammansattUndersokninng.SammansattUndersokningKulId, sb, false, false);
            sb.Append(")");

            sqlInsertList.Add(sb.ToString());
            sb.Clear();
        }
    }

    private static void ExportKommentarer(KregSammansattUndersokning selectedSammansattUndersokning, ICollection<string> sqlInsertList, StringBuilder sb)
    {
        // A null comment list ends the export here, after the survey row and its fiske links have
        // already been added.
        if (selectedSammansattUndersokning.KregKommentarer == null)
            return;

        // Only comments whose KulId equals the survey's KulId are exported. For a survey with
        // KulId 12, a comment carrying KulId 7 or null is skipped.
        var kommentarer = selectedSammansattUndersokning.KregKommentarer.Where(w => w.KulId == selectedSammansattUndersokning.KulId)
                                                            .ToList();

        if (!kommentarer.Any())
            return;

        foreach (var kommentar in kommentarer)
        {
            sb.Append("Insert into KREG_SAMSATTUSOKKOMMENTAR (KOMM_ID, KUL_ID, SAMMANSATT_ID) values (");
            KulExporterCommon.AddIntColumn(kommentar.Id, sb, true, false);
            KulExporterCommon.AddIntColumn(kommentar.KulId, sb, true, false);
            KulExporterCommon.AddIntColumn(kommentar.ParentId, sb, false, false);
            sb.Append(")");

            sqlInsertList.Add(sb.ToString());
            sb.Clear();
            
            // The link row is added before the comment's own statements, so they appear in that
            // order in the list.
            KulExporterCommon.InsertKommentar(sqlInsertList, sb, kommentar);
        }
    }
}
