/*
 * Writes SQL insert text for every resa of a fiske and keeps each resa's statements together.
 * First comes its kreg_resa row, then one KREG_SparadeProv row per KregUndanlagdaLangdklasser
 * entry. Last come its comments: for each one whose KulId equals kulId, a KREG_RESAKOMMENTAR link
 * row and whatever KulExporterCommon.InsertKommentar adds. A single StringBuilder serves the whole
 * call and is cleared after every statement.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using KREG.Models;

namespace KREG.Services.ImportExport.Kul.Exports
{
    public static class ResaExport
    {
        public static void Export(KregFiske selectedFiske, ICollection<string> sqlInsertList, int kulId)
        {
            var sb = new StringBuilder();
            foreach (KregResa selectedFiskeResa in selectedFiske.KregResor.ToList())
            {
                sb.Append("Insert into kreg_resa (RESA_ID, RESA_FISKE_ID, FANGSTOMRADE_ID, PERS_ID, RED_ID, DATUM, INFO, KUL_ID) Values (");
                KulExporterCommon.AddIntColumn(selectedFiskeResa.Id, sb, true, false);
                KulExporterCommon.AddIntColumn(selectedFiskeResa.FiskeId, sb, true, false);
                KulExporterCommon.AddIntColumn(selectedFiskeResa.FangstomradeId, sb, true, false);
                KulExporterCommon.AddIntColumn(selectedFiskeResa.PersId, sb, true, false);
                KulExporterCommon.AddIntColumn(selectedFiskeResa.RedId, sb, true, false);
                KulExporterCommon.AddDateColumn(selectedFiskeResa.Datum, sb, true);
                // INFO takes the first comment's text. A null or empty comment collection yields
                // null through the null-conditional operators.
                KulExporterCommon.AddStringColumn(selectedFiskeResa.KregKommentarer?.FirstOrDefault()?.Kommentar, sb, true);
                KulExporterCommon.AddIntColumn(kulId, sb, false, false);
                sb.Append(")");
                sqlInsertList.Add(sb.ToString());
                sb.Clear();

                // Every entry of this resa becomes a row with no KulId filter, and KUL_ID is
                // always the kulId argument.
                foreach (KregUndanlagdaLangdklasser undanlagdaLangdklasser in selectedFiskeResa.KregUndanlagdaLangdklasser)
                {
                    sb.Append("Insert into KREG_SparadeProv (RESA_ID, Obs_ID, Art_id, Antal, Langdklass, Enhet, KUL_ID) Values (");
                    KulExporterCommon.AddIntColumn(undanlagdaLangdklasser.ResaId, sb, true, false);
                    KulExporterCommon.AddIntColumn(undanlagdaLangdklasser.ObservationId, sb, true, false);
                    KulExporterCommon.AddIntColumn(undanlagdaLangdklasser.ArtId, sb, true, false);
                    KulExporterCommon.AddIntColumn(undanlagdaLangdklasser.Antal, sb, true, false);
                    KulExporterCommon.AddIntColumn(undanlagdaLangdklasser.Langdklass, sb, true, false);
                    // The unit enum is stored as its underlying integer value.
                    KulExporterCommon.AddIntColumn((int)undanlagdaLangdklasser.UndanlagdaLangdklasserEnhet, sb, true, false);
                    KulExporterCommon.AddIntColumn(kulId, sb, false, false);
                    sb.Append(")");
                    sqlInsertList.Add(sb.ToString());
                    sb.Clear();
                }

                // Comment rows come after the resa's saved-sample rows and before the next resa's
                // kreg_resa row.
                ExportKommentarer(selectedFiskeResa, sqlInsertList, kulId, sb);
            }
        }

        /// <summary>
        /// A resa with no comment collection, or no comment matching kulId, adds nothing. Otherwise
        /// each link row (Id, KulId, ParentId as RESA_ID) comes before InsertKommentar's output for
        /// the same comment.
        /// </summary>
        private static void ExportKommentarer(KregResa selectedResa, ICollection<string> sqlInsertList, int kulId, StringBuilder sb)
        {
            if (selectedResa.KregKommentarer == null) return;

            var kregKommentarer = selectedResa.KregKommentarer.Where(w => w.KulId == kulId).ToList();
            if (!kregKommentarer.Any()) return;

            foreach (var selectedResaKommentar in kregKommentarer)
            {
                sb.Append("Insert into KREG_RESAKOMMENTAR (KOMM_ID, KUL_ID, RESA_ID) values (");
                KulExporterCommon.AddIntColumn(selectedResaKommentar.Id, sb, true, false);
                KulExporterCommon.AddIntColumn(selectedResaKommentar.KulId, sb, true, false);
                KulExporterCommon.AddIntColumn(selectedResaKommentar.ParentId, sb, false, false);

                sb.Append(")");
                sqlInsertList.Add(sb.ToString());
                sb.Clear();

                KulExporterCommon.InsertKommentar(sqlInsertList, sb, selectedResaKommentar);
            }
        }
    }
}
