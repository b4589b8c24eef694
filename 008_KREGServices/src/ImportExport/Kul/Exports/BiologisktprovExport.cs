/*
 * Turns the biological samples of one fishing into SQL insert statements tagged with a KUL id and
 * appends them to the caller's list. Export walks every trip, every observation on that trip and
 * every sample on that observation. For each sample it writes the sample row and its comment rows
 * first, then the sample's length-class, disease and damage rows, so the sample's own row is added
 * before the rows that point at it. One StringBuilder is shared by all helpers, and each helper
 * clears it after adding a statement, so every helper expects to receive it empty.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using KREG.Models;


namespace KREG.Services.ImportExport.Kul.Exports
{
    public class BiologisktprovExport
    {
        /// <summary>
        /// kulId is written into the KUL_ID column of every row and also decides which comments are
        /// exported. Nothing is returned; the statements build up in sqlInsertList in the order
        /// they are added.
        /// </summary>
        public static void Export(KregFiske selectedFiske, ICollection<string> sqlInsertList, int kulId)
        {
            // Created once per call and reused for every statement below, which is why each helper
            // clears it after every Add.
            var sb = new StringBuilder();

            foreach (var resa in selectedFiske.KregResor)
            {
                foreach (var obs in resa.KregReseObservationer)
                {
                    foreach (var biologisktprov in obs.KregBiologiskaProver)
                    {
                        // Called first so the sample row and its comment links come before the
                        // child rows that carry this sample's id.
                        ExportBiologisktProv(sqlInsertList, sb, biologisktprov, kulId);

                        ExportLangdklass(sqlInsertList, sb, biologisktprov, kulId);

                        ExportSjuka(sqlInsertList, sb, biologisktprov, kulId);

                        ExportSkador(sqlInsertList, sb, biologisktprov, kulId);
                    }
                }
            }
        }

        private static void ExportBiologisktProv(ICollection<string> sqlInsertList, StringBuilder sb, KregBiologisktProv biologisktprov, int kulId)
        {
            // Values are appended in the same order as this column list; changing one without the
            // other shifts every later value into the wrong column.
            sb.Append("Insert into KREG_BIOLOGISKTPROV (BIOPROV_ID, BIOPROV_OBS_ID, REDDET_ID, ART_ID, PROVVIKT, STICKPROVNUMBER, TOTALVIKT, TOTALANTAL, STATUS, INFO, BIOPROV_RESA_ID, BERAKNADVIKT, FANGSTTYP_ID, KUL_ID) Values (");
            KulExporterCommon.AddIntColumn(biologisktprov.Id, sb);
            // The observation and trip ids are read through the sample's navigation properties, so
            // KregReseObservation and its KregResa must not be null.
            KulExporterCommon.AddIntColumn(biologisktprov.KregReseObservation.ObservationId, sb);
            KulExporterCommon.AddIntColumn(biologisktprov.RedskapDetaljId, sb);
            KulExporterCommon.AddIntColumn(biologisktprov.ArtId, sb);
            KulExporterCommon.AddNumberColumn(biologisktprov.Provvikt, sb);
            KulExporterCommon.AddIntColumn(biologisktprov.Stickprov, sb);
            KulExporterCommon.AddNumberColumn(biologisktprov.Totalvikt, sb);
            KulExporterCommon.AddNumberColumn(biologisktprov.Totalantal, sb);
            // Status is written as its integer value.
            KulExporterCommon.AddIntColumn((int)biologisktprov.Status, sb);
            // INFO holds only the text of the first comment, or null when the sample has no
            // comments; the full set of comments is written separately by ExportKommentarer.
            KulExporterCommon.AddStringColumn(biologisktprov.KregKommentarer.FirstOrDefault()?.Kommentar, sb);
            KulExporterCommon.AddIntColumn(biologisktprov.KregReseObservation.KregResa.Id, sb);
            KulExporterCommon.AddYesNoColumn(biologisktprov.ViktArberaknad, sb);
            KulExporterCommon.AddIntColumn(biologisktprov.FangsttypId, sb);
            // The last column is passed with addColon set to false because the closing parenthesis
            // follows it.
            KulExporterCommon.AddIntColumn(kulId, sb, addColon:false);
            sb.Append(")");
            sqlInsertList.Add(sb.ToString());
            sb.Clear();

            // Runs after the sample row has been cleared from sb, so the comment statements start
            // from an empty builder.
            ExportKommentarer(biologisktprov, sqlInsertList, kulId,sb);
        }

        private static void ExportSkador(ICollection<string> sqlInsertList, StringBuilder sb, KregBiologisktProv biologisktprov, int kulId)
        {
            // ToList copies the collection before the loop runs; a sample with no damage entries
            // adds no statements.
            foreach (var bioprovskada in biologisktprov.KregBiologisktSkada.ToList())
            {
                sb.Append("Insert into KREG_BIOPROVSKADA (BIOPROVSKADA_ID, BIOPROVSKADA_BIOPROV_ID, ANTAL, FANGTYP_ID, KUL_ID) Values (");
                KulExporterCommon.AddIntColumn(bioprovskada.Id, sb);
                KulExporterCommon.AddIntColumn(bioprovskada.BiologisktProvId, sb);
                KulExporterCommon.AddIntColumn(bioprovskada.Antal, sb);
                KulExporterCommon.AddIntColumn(bioprovskada.FangtypId, sb);
                KulExporterCommon.AddIntColumn(kulId, sb, addColon: false);
                sb.Append(")");
                sqlInsertList.Add(sb.ToString());
                sb.Clear();
            }
        }

        private static void ExportSjuka(ICollection<string> sqlInsertList, StringBuilder sb, KregBiologisktProv biologisktprov, int kulId)
        {
            foreach (var biosjuk in biologisktprov.KregBiologisktSjuka.ToList())
            {
                sb.Append("Insert into KREG_BIOPROVSJUK (BIOPROVSJUK_ID, BIOPROVSJUK_BIOPROV_ID, SJUK_ID, LANGDKLASS, ANTAL, KUL_ID) Values (");
                KulExporterCommon.AddIntColumn(biosjuk.Id, sb);
                KulExporterCommon.AddIntColumn(biosjuk.BiologisktProvId, sb);
                KulExporterCommon.AddIntColumn(biosjuk.SjukId, sb);
                // The length class is written as a number column here, while the count is written
                // as an integer.
                KulExporterCommon.AddNumberColumn(biosjuk.Langdklass, sb);
                KulExporterCommon.AddIntColumn(biosjuk.Antal,sb);
                KulExporterCommon.AddIntColumn(kulId, sb, addColon: false);
                sb.Append(")");
                sqlInsertList.Add(sb.ToString());
                sb.Clear();
            }
        }

        private static void ExportLangdklass(ICollection<string> sqlInsertList, StringBuilder sb, KregBiologisktProv biologisktprov, int kulId)
        {
            foreach (var langdklass in biologisktprov.KregBiologiskLangdklass.ToList())
            {
                sb.Append("Insert into KREG_BIOPROVLANGDKLASS (BIOPROVLANGD_ID, LANGDKLASS, BIOPROVLANGD_BIOPROV_ID, ANTAL, ANTAL_UNDANLAGDA, ANTAL_SJUK, KUL_ID) Values (");
                KulExporterCommon.AddIntColumn(langdklass.Id, sb);
                // The length class is converted to decimal before it is written as a number
                // column.
                KulExporterCommon.AddNumberColumn((decimal)langdklass.Langdklass, sb);
                KulExporterCommon.AddIntColumn(langdklass.BiologisktProvId, sb);
                KulExporterCommon.AddIntColumn(langdklass.Antal, sb);
                KulExporterCommon.AddIntColumn(langdklass.AntalUndanlagda, sb);
                KulExporterCommon.AddIntColumn(langdklass.AntalSjuk, sb);
                KulExporterCommon.AddIntColumn(kulId, sb, addColon: false);
                sb.Append(")");
                sqlInsertList.Add(sb.ToString());
                sb.Clear();
            }
        }

        private static void ExportKommentarer(KregBiologisktProv selectedBiologisktProv, ICollection<string> sqlInsertList, int kulId, StringBuilder sb)
        {
            // A null comment collection ends the method with no rows; this check has to stay ahead
            // of the Where call, which would otherwise dereference null.
            if (selectedBiologisktProv.KregKommentarer == null) return;

            // Only comments whose KulId equals the exported kulId are written; with kulId 7, a
            // comment tagged 7 is kept and one tagged 3 is skipped.
            var fisklist = selectedBiologisktProv.KregKommentarer.Where(w => w.KulId == kulId).ToList();

            if (!fisklist.Any()) return;

            foreach (var e in fisklist)
            {
                // Each comment produces two statements: this link row, which ties the comment id
                // to the sample through ParentId, and then the comment row itself.
                sb.Append("Insert into KREG_BIOPROVKOMMENTAR (KOMM_ID, KUL_ID, BIOPROV_ID) values (");
                KulExporterCommon.AddIntColumn(e.Id, sb);
                KulExporterCommon.AddIntColumn(e.KulId, sb);
                KulExporterCommon.AddIntColumn(e.ParentId, sb, addColon: false);
                sb.Append(")");

                sqlInsertList.Add(sb.ToString());
                sb.Clear();

                // Receives the builder already cleared, so the comment row comes right after its
                // link row in the list.
                KulExporterCommon.InsertKommentar(sqlInsertList, sb, e);
            }
        }
    }
}
