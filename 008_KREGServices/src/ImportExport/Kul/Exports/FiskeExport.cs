/*
 * Turns one KregFiske into SQL insert text appended to a caller-supplied list. It writes one
 * kreg_fiske row first, then handles each of the fiske's comments whose KulId matches the fiske's
 * own KulId: a KREG_FISKEKOMMENTAR link row, followed by whatever
 * KulExporterCommon.InsertKommentar adds. A single StringBuilder is created in Export and passed
 * on to ExportKommentarer, so each statement is cleared from it once it is added to the list. Each
 * column value is written by a KulExporterCommon helper chosen for its type. Run details (program
 * and database version from the settings, the machine name and the uploading person) are written
 * next to the fiske's own fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using KREG.Common.Enums;
using KREG.Common.Settings;
using KREG.Models;

namespace KREG.Services.ImportExport.Kul.Exports
{
    public static class FiskeExport
    {
        public static void Export(KregFiske selectedFiske, ICollection<string> sqlInsertList, IKregSettings kregSettings, AdwPerson adwPerson)
        {
            var sb = new StringBuilder();
            // The column list names 36 columns and the 36 Add calls below fill them by position,
            // so a column added or moved here needs its call at the matching place. Every call but
            // the last passes true as its third argument; keep that pattern when reordering.
            sb.Append("Insert into kreg_fiske (FISKE_ID, NAMN, REDSKAPSDETALJNIVA_ID, INDATUM, FISKERESENR, SJUKKONTROLL, REDSKAPSSKADA, STORNING, FANGSTUTANVIKT, FANGSTVIKTIGRAM, KUL_ID, STATUS, AR, AREA_ID, SYFTE_ID, RED_ID, REDGRUNDTYP_ID, LGRSTD_ID, PROG_ID, FISKETYP_ID, TIDTYP_ID, UPPHOVSRATT_ID, INFO, KONTROLLANT_ID, PLANERATAVPERSON_ID, "
                            + "FISKEMALL_ID, KREG_VERSION, KREG_DBVERSION, KREG_DATORNAMN, KREG_UPPLADDAT_PERS_ID, YRKESFISKARE_ID, INTERNKOMMENTAR, PUBLIKKOMMENTAR, FISKEJSON, INSAMLINGSFISKE, UPLAN_ID) values (");
            KulExporterCommon.AddIntColumn(selectedFiske.Id, sb, true, false);
            KulExporterCommon.AddStringColumn(selectedFiske.Namn, sb, true);
            KulExporterCommon.AddIntColumn(selectedFiske.RedskapsdetaljnivaId, sb, true, false);
            // INDATUM gets the local time of this export run, not a date stored on the fiske.
            KulExporterCommon.AddDateColumn(DateTime.Now, sb, true);
            // FISKERESENR is derived rather than stored: it is yes exactly when
            // AdwPersonYrkesfiskare is set. The same object's PersId fills YRKESFISKARE_ID further
            // down, so the two columns agree.
            KulExporterCommon.AddYesNoColumn(selectedFiske.AdwPersonYrkesfiskare != null, sb, true);
            KulExporterCommon.AddYesNoColumn(selectedFiske.Sjukkontroll, sb, true);
            KulExporterCommon.AddYesNoColumn(selectedFiske.Redskapsskada, sb, true);
            KulExporterCommon.AddYesNoColumn(selectedFiske.Storning, sb, true);
            KulExporterCommon.AddYesNoColumn(selectedFiske.FangstUtanVikt, sb, true);
            KulExporterCommon.AddYesNoColumn(selectedFiske.FangstviktIGram, sb, true);
            KulExporterCommon.AddIntColumn(selectedFiske.KulId, sb, true, false);
            KulExporterCommon.AddIntColumn((int)selectedFiske.Status, sb, true, false);
            KulExporterCommon.AddIntColumn(selectedFiske.Ar, sb, true, false);
            KulExporterCommon.AddIntColumn(selectedFiske.AreaId, sb, true, false);
            KulExporterCommon.AddIntColumn(selectedFiske.SyfteId, sb, true, false);
            KulExporterCommon.AddIntColumn(selectedFiske.RedId, sb, true, false);
            KulExporterCommon.AddIntColumn(selectedFiske.RedgrundtypId, sb, true, false);
            KulExporterCommon.AddIntColumn(selectedFiske.LgrstdId, sb, true, false);
            KulExporterCommon.AddIntColumn(selectedFiske.ProgId, sb, true, false);
            KulExporterCommon.AddIntColumn(selectedFiske.FisketypId, sb, true, false);
            KulExporterCommon.AddIntColumn(selectedFiske.TidtypId, sb, true, false);
            KulExporterCommon.AddIntColumn(selectedFiske.UpphovsrattId, sb, true, false);
            // INFO holds the text of the first comment with subtype Foretagskod, or null when
            // there is none. INTERNKOMMENTAR and PUBLIKKOMMENTAR below pick their comment the same
            // way, by subtype.
            KulExporterCommon.AddStringColumn(selectedFiske.KregKommentarer.FirstOrDefault(w => w.KonKommentarSubTyp == KommentarSubTyp.Foretagskod)?.Kommentar, sb, true);
            KulExporterCommon.AddIntColumn(selectedFiske.AdwPersonKontrollantId, sb, true, false);
            KulExporterCommon.AddIntColumn(selectedFiske.PlaneratAvPersonId, sb, true, false);
            KulExporterCommon.AddIntColumn(selectedFiske.AdwFiskeMallId, sb, true, false);
            KulExporterCommon.AddStringColumn(kregSettings.KregVersion, sb, true);
            KulExporterCommon.AddStringColumn(kregSettings.CompatibleDbVersion, sb, true);
            KulExporterCommon.AddStringColumn(GetComputerName(), sb, true);
            // KREG_UPPLADDAT_PERS_ID comes from the adwPerson argument, not from the fiske.
            KulExporterCommon.AddIntColumn(adwPerson.PersId, sb, true, false);
            KulExporterCommon.AddIntColumn(selectedFiske.AdwPersonYrkesfiskare?.PersId, sb, true, false);
            KulExporterCommon.AddStringColumn(selectedFiske.KregKommentarer.FirstOrDefault(w => w.KonKommentarSubTyp == KommentarSubTyp.InterntKommentar)?.Kommentar, sb, true);
            KulExporterCommon.AddStringColumn(selectedFiske.KregKommentarer.FirstOrDefault(w => w.KonKommentarSubTyp == KommentarSubTyp.PubliktKommentar)?.Kommentar, sb, true);
            KulExporterCommon.AddClobColumn(selectedFiske.FiskeJson, sb, true);
            KulExporterCommon.AddYesNoColumn(selectedFiske.InsamlingsFiske, sb, true);
            KulExporterCommon.AddIntColumn(selectedFiske.UplanId, sb, false, false);
            sb.Append(")");
            sqlInsertList.Add(sb.ToString());
            // Clearing leaves the builder empty for ExportKommentarer, which appends to this same
            // instance.
            sb.Clear();

            ExportKommentarer(selectedFiske, sqlInsertList, sb);
        }

        /// <summary>
        /// Writes nothing when the fiske has no comment collection, or when none of its comments
        /// carries the fiske's own KulId. Each link row holds the comment's Id, KulId and ParentId
        /// (as FISKE_ID). It is added before InsertKommentar is called for that comment, so the
        /// link statement comes first in the list.
        /// </summary>
        private static void ExportKommentarer(KregFiske selectedFiske, ICollection<string> sqlInsertList, StringBuilder sb)
        {
            if (selectedFiske.KregKommentarer == null) return;

            var kregKommentarer = selectedFiske.KregKommentarer.Where(w => w.KulId == selectedFiske.KulId).ToList();
            if (!kregKommentarer.Any()) return;

            foreach (var selectedVatskeTemperatur in kregKommentarer)
            {
                sb.Append("Insert into KREG_FISKEKOMMENTAR (KOMM_ID, KUL_ID, FISKE_ID) values (");
                KulExporterCommon.AddIntColumn(selectedVatskeTemperatur.Id, sb, true, false);
                KulExporterCommon.AddIntColumn(selectedVatskeTemperatur.KulId, sb, true, false);
                KulExporterCommon.AddIntColumn(selectedVatskeTemperatur.ParentId, sb, false, false);
                sb.Append(")");
                sqlInsertList.Add(sb.ToString());
                sb.Clear();

                KulExporterCommon.InsertKommentar(sqlInsertList, sb, selectedVatskeTemperatur);
            }
        }

        /// <summary>
        /// Falls back to an empty string when reading Environment.MachineName throws, so
        /// KREG_DATORNAMN gets that empty string and the export goes on instead of failing.
        /// </summary>
        private static string GetComputerName()
        {
            try
            {
                return Environment.MachineName;
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }
    }
}
