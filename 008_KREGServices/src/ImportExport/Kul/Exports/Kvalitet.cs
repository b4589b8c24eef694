/*
 * Builds SQL insert statements for a quality form, either one attached to a fishing or one
 * attached to a composite survey, and adds them to the caller's list with the given KUL id. Each
 * Export overload writes the form's header row first. It then hands the form's quality items to
 * the shared ExportKvalitetItems and finally writes the comments whose KulId matches kulId. A
 * single StringBuilder per call is passed to every helper and cleared after each statement, so
 * every helper starts from an empty builder.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using KREG.Models;

namespace KREG.Services.ImportExport.Kul.Exports
{
    public class Kvalitet
    {
        public static void Export(KregFiske selectedFiske, ICollection<string> sqlInsertList, int kulId)
        {
            var sb = new StringBuilder();
            // Both the id column and the fishing link column are filled from the form's FiskeId,
            // so the quality row is keyed by its fishing id. KregKvalitetsblankett is read without
            // a null check and must be present.
            sb.Append("Insert into kreg_kvalitet (KVALITET_ID, KVALITET_FISKE_ID, ADWPERSONUTFORAREPERSID, KUL_ID) Values (");
            KulExporterCommon.AddIntColumn(selectedFiske.KregKvalitetsblankett.FiskeId, sb);
            KulExporterCommon.AddIntColumn(selectedFiske.KregKvalitetsblankett.FiskeId, sb);
            KulExporterCommon.AddIntColumn(selectedFiske.KregKvalitetsblankett.AdwPersonUtforarePersId, sb);
            KulExporterCommon.AddIntColumn(kulId, sb, addColon: false);
            sb.Append(")");
            sqlInsertList.Add(sb.ToString());
            sb.Clear();

            // Items are written after the header row, so they follow the form they refer to in the
            // list.
            ExportKvalitetItems(selectedFiske.KregKvalitetsblankett.KregKvalitetItems, sqlInsertList, sb, kulId);

            ExportKommentarer(selectedFiske, sqlInsertList, kulId,sb);
        }

        public static void Export(KregSammansattUndersokning selectedSammansattUndersokning, ICollection<string> sqlInsertList, int kulId)
        {
            var sb = new StringBuilder();

            // Unlike the fishing form, the id column here comes from the survey's own Id, and the
            // link column comes from the form's SammansattUndersokningId.
            sb.Append("Insert into kreg_sammansattkvalitet (SAMMANSATTKVALITET_ID, SAMMANSATTKVALITET_SAMMANSATT_ID, UTFORAREPERS_ID, KUL_ID) Values (");

            KulExporterCommon.AddIntColumn(selectedSammansattUndersokning.Id, sb);
            KulExporterCommon.AddIntColumn(selectedSammansattUndersokning.KregKvalitetsblankettSammansattUndersokning.SammansattUndersokningId, sb);
            KulExporterCommon.AddIntColumn(selectedSammansattUndersokning.KregKvalitetsblankettSammansattUndersokning.AdwPersonUtforarePersId, sb);
            KulExporterCommon.AddIntColumn(kulId, sb, addColon: false);
            sb.Append(")");
            sqlInsertList.Add(sb.ToString());
            sb.Clear();

            ExportKvalitetItems(selectedSammansattUndersokning.KregKvalitetsblankettSammansattUndersokning.KregKvalitetItems, sqlInsertList, sb, kulId);

            // Comments for a composite survey are read from the survey itself, not from its
            // quality form.
            ExportSammansattaKommentarer(selectedSammansattUndersokning, sqlInsertList, kulId, sb);
        }

        private static void ExportKommentarer(KregFiske selectedFiske, ICollection<string> sqlInsertList, int kulId,StringBuilder sb)
        {
            // Comments for a fishing are read from its quality form, not from the fishing; a null
            // collection yields no rows.
            if (selectedFiske.KregKvalitetsblankett.KregKommentarer == null) return;

            // Keeps only the comments tagged with the KUL id being exported.
            var fisklist = selectedFiske.KregKvalitetsblankett.KregKommentarer.Where(w => w.KulId == kulId).ToList();

            if (!fisklist.Any()) return;

            foreach (var e in fisklist)
            {
                // ParentId goes into FISKE_ID, and the link row is added before the comment row
                // written by InsertKommentar.
                sb.Append("Insert into KREG_KVALBLANKFISKEKOMMENTAR (KOMM_ID, KUL_ID, FISKE_ID) values (");
                KulExporterCommon.AddIntColumn(e.Id, sb);
                KulExporterCommon.AddIntColumn(e.KulId, sb);
                KulExporterCommon.AddIntColumn(e.ParentId, sb, addColon: false);
                sb.Append(")");

                sqlInsertList.Add(sb.ToString());
                sb.Clear();

                KulExporterCommon.InsertKommentar(sqlInsertList, sb, e);
            }
        }

        private static void ExportSammansattaKommentarer(KregSammansattUndersokning selectedSammansattUndersokning, ICollection<string> sqlInsertList, int kulId,StringBuilder sb)
        {
            if (selectedSammansattUndersokning.KregKommentarer == null) return;

            var fisklist = selectedSammansattUndersokning.KregKommentarer.Where(w => w.KulId == kulId).ToList();

            if (!fisklist.Any()) return;

            foreach (var e in fisklist)
            {
                // ParentId fills SAMMANSATT_ID; as with fishing comments, the link row comes
                // before the row from InsertKommentar.
                sb.Append("Insert into KREG_KVALBLANKSAMSATTKOMMENTAR (KOMM_ID, KUL_ID, SAMMANSATT_ID) values (");
                KulExporterCommon.AddIntColumn(e.Id, sb);
                KulExporterCommon.AddIntColumn(e.KulId, sb);
                KulExporterCommon.AddIntColumn(e.ParentId, sb, addColon: false);
                sb.Append(")");

                sqlInsertList.Add(sb.ToString());
                sb.Clear();

                KulExporterCommon.InsertKommentar(sqlInsertList, sb, e);
            }
        }

        /// <summary>
        /// Shared by both overloads. Each item writes both its form id and its composite-survey
        /// form id as they are stored, so one statement shape serves either kind of form.
        /// </summary>
        private static void ExportKvalitetItems(IEnumerable<KregKvalitetItem> kvalitetItems, ICollection<string> sqlInsertList, StringBuilder sb, int kulId)
        {
            foreach (var kvalitetItem in kvalitetItems.ToList())
            {
                sb.Append("Insert into kreg_kvalitetitem (KVALITETITEM_ID, KVALITETITEM_KVALITET_ID, KVALITETITEM_KVALITET_SAMMANSATT_ID, ADW_KVALITET_ID, KVALITET_ITEM_KONFIRMERAD, KUL_ID) Values (");
                KulExporterCommon.AddIntColumn(kvalitetItem.KavalitetItemId, sb);
                KulExporterCommon.AddIntColumn(kvalitetItem.KregKvalitetsBlankettId, sb);
                KulExporterCommon.AddIntColumn(kvalitetItem.KregKvalitetsBlankettSammansattUndersokningId, sb);
                KulExporterCommon.AddIntColumn(kvalitetItem.AdwKvalitetId, sb);
                // The confirmation value is written as its integer value.
                KulExporterCommon.AddIntColumn((int)kvalitetItem.KvalitetKonfirmerad, sb);
                KulExporterCommon.AddIntColumn(kulId, sb, addColon: false);
                sb.Append(")");
                sqlInsertList.Add(sb.ToString());
                sb.Clear();
            }
        }
    }


}
