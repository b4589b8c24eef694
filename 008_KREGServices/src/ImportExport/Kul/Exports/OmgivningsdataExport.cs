/*
 * Writes SQL insert text for every KregOmgivningsData reachable from a fiske, meaning every record
 * under every observation of every resa. For each record it appends, in order, the kreg_omgdata
 * row and its comment rows, then rows for its parameters, gear damages, disturbances, vegetation
 * and substrate. One StringBuilder is shared by all helpers for a whole Export call; each helper
 * adds a finished statement to the list and then clears the builder. The KUL_ID column of the
 * kreg_omgdata row and its child-table rows comes from the kulId argument rather than from the
 * entity. One parameter value is rewritten on the way out.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using KREG.Models;

namespace KREG.Services.ImportExport.Kul.Exports
{
    public class OmgivningsdataExport
    {
        /// <summary>
        /// These three fields drive the rewrite in BottensikSelected and
        /// ExportOmgivningsdataParametrar: a parameter whose type id is 8 and whose value is
        /// exactly -9999 is exported with the value -1.
        /// </summary>
        private static readonly decimal Bottensikt = -9999;
        private static readonly decimal BottensiktKulVarde = -1;
        private const int SiktdjupParameter = 8;

        /// <summary>
        /// The SelectMany chain flattens resor, then their observations, then each observation's
        /// KregOmgivningsData into one sequence. Records from different resor are therefore written
        /// one after another in collection order. A resa without observations, or an observation
        /// without data, adds nothing.
        /// </summary>
        public static void Export(KregFiske selectedFiske, ICollection<string> sqlInsertList, int kulId)
        {
            var sb = new StringBuilder();

            foreach (KregOmgivningsData resaObservationData in selectedFiske.KregResor.SelectMany(resa => resa.KregReseObservationer.SelectMany(rObs => rObs.KregOmgivningsData).ToList()))
            {
                // Call order sets statement order in the list: the kreg_omgdata row and its
                // comments come first, then the five child tables in the order of these calls.
                ExportOmgivningsdata(sqlInsertList, sb, resaObservationData, kulId);
                ExportOmgivningsdataParametrar(sqlInsertList, sb, resaObservationData, kulId);
                ExportOmgivningsdataRedskapsskador(sqlInsertList, sb, resaObservationData, kulId);
                ExportOmgivningsdataStorningar(sqlInsertList, sb, resaObservationData, kulId);
                ExportOmgivningsdataVegetation(sqlInsertList, sb, resaObservationData, kulId);
                ExportOmgivningsdataSubstrat(sqlInsertList, sb, resaObservationData, kulId);
            }
        }

        /// <summary>
        /// Writes one kreg_omgdatasub row per substrate entry. The parent id is taken from the
        /// entry's own OmgDataId, not from omgivningsData.Id.
        /// </summary>
        private static void ExportOmgivningsdataSubstrat(ICollection<string> sqlInsertList, StringBuilder sb, KregOmgivningsData omgivningsData, int kulId)
        {
            foreach (KregOmgivningsSubstrat selectedOmgivningsSubstrat in omgivningsData.KregOmgivningsSubstrat.ToList())
            {
                sb.Append("Insert into kreg_omgdatasub (OMGDATASUB_ID, OMGDATASUB_OMGDATA_ID, SUBSTRAT_ID, TACKNINGSGRAD, KUL_ID) Values (");
                KulExporterCommon.AddIntColumn(selectedOmgivningsSubstrat.Id, sb, true, false);
                KulExporterCommon.AddIntColumn(selectedOmgivningsSubstrat.OmgDataId, sb, true, false);
                KulExporterCommon.AddIntColumn(selectedOmgivningsSubstrat.SubstratTypId, sb, true, false);
                KulExporterCommon.AddIntColumn(selectedOmgivningsSubstrat.Tackningsgrad, sb, true, false);
                KulExporterCommon.AddIntColumn(kulId, sb, false, false);
                sb.Append(")");
                sqlInsertList.Add(sb.ToString());
                sb.Clear();
            }
        }

        /// <summary>
        /// Writes one kreg_omgdataveg row per vegetation entry, with its art, coverage and
        /// coverage-type ids. The parent id again comes from the entry's OmgDataId.
        /// </summary>
        private static void ExportOmgivningsdataVegetation(ICollection<string> sqlInsertList, StringBuilder sb, KregOmgivningsData omgivningsData, int kulId)
        {
            foreach (KregOmgivningsVegetation selectedOmgivningsVegetation in omgivningsData.KregOmgivningsVegetation.ToList())
            {
                sb.Append("Insert into kreg_omgdataveg (OMGDATAVEG_ID, OMGDATAVEG_OMGDATA_ID, VEGART_ID, TACKNINGSGRAD, OMGDATAVEG_VEGTACKTYP_ID, KUL_ID) Values (");
                KulExporterCommon.AddIntColumn(selectedOmgivningsVegetation.Id, sb, true, false);
                KulExporterCommon.AddIntColumn(selectedOmgivningsVegetation.OmgDataId, sb, true, false);
                KulExporterCommon.AddIntColumn(selectedOmgivningsVegetation.ArtId, sb, true, false);
                KulExporterCommon.AddIntColumn(selectedOmgivningsVegetation.Tackningsgrad, sb, true, false);
                KulExporterCommon.AddIntColumn(selectedOmgivningsVegetation.VegTackningTypId, sb, true, false);
                KulExporterCommon.AddIntColumn(kulId, sb, false, false);
                sb.Append(")");
                sqlInsertList.Add(sb.ToString());
                sb.Clear();
            }
        }

        /// <summary>
        /// Writes one kreg_omgdatastorning row per disturbance, with the gear detail and
        /// disturbance ids taken from the entry.
        /// </summary>
        private static void ExportOmgivningsdataStorningar(ICollection<string> sqlInsertList, StringBuilder sb, KregOmgivningsData omgivningsData, int kulId)
        {
            foreach (KregOmgivningsStorning redskapsStorning in omgivningsData.KregOmgivningsStorningar.ToList())
            {
                sb.Append("Insert into kreg_omgdatastorning (OMGDATASTORNING_ID, OMGDATASTORNING_OMGDATA_ID, REDDET_ID, STORNING_ID, HELAREDSKAPET, KUL_ID) Values (");
                KulExporterCommon.AddIntColumn(redskapsStorning.Id, sb, true, false);
                KulExporterCommon.AddIntColumn(redskapsStorning.OmgivningsdataId, sb, true, false);
                KulExporterCommon.AddIntColumn(redskapsStorning.RedskapsdetaljId, sb, true, false);
                KulExporterCommon.AddIntColumn(redskapsStorning.StorningId, sb, true, false);
                // HelaRedskapet goes through AddIntColumn after Convert.ToInt32 rather than
                // through AddYesNoColumn; for a bool this gives 1 for true and 0 for false.
                KulExporterCommon.AddIntColumn(Convert.ToInt32(redskapsStorning.HelaRedskapet), sb, true, false);
                KulExporterCommon.AddIntColumn(kulId, sb, false, false);
                sb.Append(")");
                sqlInsertList.Add(sb.ToString());
                sb.Clear();
            }
        }

        /// <summary>
        /// Writes one kreg_omgdataredskada row per gear damage, with detail, damage type and cause
        /// ids.
        /// </summary>
        private static void ExportOmgivningsdataRedskapsskador(ICollection<string> sqlInsertList, StringBuilder sb, KregOmgivningsData omgivningsData, int kulId)
        {
            foreach (KregOmgivningsRedskapSkada selectedOmgivningsRedskapsSkada in omgivningsData.KregOmgivningsRedskapSkador.ToList())
            {
                sb.Append("Insert into kreg_omgdataredskada (OMGDATAREDSKADA_ID, OMGDATAREDSKADA_OMGDATA_ID, REDDET_ID, SKADE_ID, ORSAK_ID, HELAREDSKAPET, KUL_ID) Values (");
                KulExporterCommon.AddIntColumn(selectedOmgivningsRedskapsSkada.Id, sb, true, false);
                KulExporterCommon.AddIntColumn(selectedOmgivningsRedskapsSkada.OmgivningsdataId, sb, true, false);
                KulExporterCommon.AddIntColumn(selectedOmgivningsRedskapsSkada.RedskapsdetaljId, sb, true, false);
                KulExporterCommon.AddIntColumn(selectedOmgivningsRedskapsSkada.SkadetypId, sb, true, false);
                KulExporterCommon.AddIntColumn(selectedOmgivningsRedskapsSkada.OrsakId, sb, true, false);
                // HelaRedskapet uses the same integer conversion as in
                // ExportOmgivningsdataStorningar.
                KulExporterCommon.AddIntColumn(Convert.ToInt32(selectedOmgivningsRedskapsSkada.HelaRedskapet), sb, true, false);
                KulExporterCommon.AddIntColumn(kulId, sb, false, false);
                sb.Append(")");
                sqlInsertList.Add(sb.ToString());
                sb.Clear();
            }
        }

        /// <summary>
        /// Writes one kreg_omgdatapara row per parameter. The value goes through
        /// AddNumberColumnForOmgDataValue rather than the AddNumberColumn used for the parent row.
        /// </summary>
        private static void ExportOmgivningsdataParametrar(ICollection<string> sqlInsertList, StringBuilder sb, KregOmgivningsData omgivningsData, int kulId)
        {
            foreach (KregOmgivningsDataParameter dataParameter in omgivningsData.KregOmgivningsDataParametrar.ToList())
            {
                sb.Append("Insert into kreg_omgdatapara (OMGDATAPARA_ID, OMGDATAPARA_OMGDATA_ID, OMGDTYP_ID, VARDE, KUL_ID) Values (");
                KulExporterCommon.AddIntColumn(dataParameter.Id, sb, true, false);
                KulExporterCommon.AddIntColumn(dataParameter.OmgivningsdataId, sb, true, false);
                KulExporterCommon.AddIntColumn(dataParameter.OmgdtypId, sb, true, false);
                // Worked cases: type 8 with value -9999 is written as -1; type 8 with value 3.5
                // stays 3.5; any other type with value -9999 stays -9999. The test reads
                // AdwOmgivningsdatatyp.OmgdtypId, while the OMGDTYP_ID column uses
                // dataParameter.OmgdtypId.
                KulExporterCommon.AddNumberColumnForOmgDataValue(BottensikSelected(dataParameter) ? BottensiktKulVarde : dataParameter.Varde, sb, true);
                KulExporterCommon.AddIntColumn(kulId, sb, false, false);
                sb.Append(")");
                sqlInsertList.Add(sb.ToString());
                sb.Clear();
            }
        }

        /// <summary>
        /// DATUM and OMGDATA_RESA_ID come from the owning resa through
        /// KregReseObservation.KregResa, so both navigation properties must be loaded.
        /// OMGDATA_OBS_ID is the observation's ObservationId.
        /// </summary>
        private static void ExportOmgivningsdata(ICollection<string> sqlInsertList, StringBuilder sb, KregOmgivningsData omgivningsData, int kulId)
        {
            sb.Append("Insert into kreg_omgdata (OMGDATA_ID, OMGDATA_OBS_ID, DATUM, INSAMLINGSTILLFALLE, ADW_TIDTYP_ID, FISKETID, FISKETIDKLOCKSLAG, INFO, OMGDATA_RESA_ID, ANTALREDSKAP,  VEGKARTERINGSMETOD_ID, SKATTADVEGETATION, TACKNINGSGRAD, PAVAXTTYP_ID, OMGDATA_VEGINVMET_ID, KUL_ID) Values (");
            KulExporterCommon.AddIntColumn(omgivningsData.Id, sb, true, false);
            KulExporterCommon.AddIntColumn(omgivningsData.KregReseObservation.ObservationId, sb, true, false);
            KulExporterCommon.AddDateColumn(omgivningsData.KregReseObservation.KregResa.Datum, sb, true);
            // InsamlingsTillfalle is cast, so the column receives the enum's underlying integer.
            KulExporterCommon.AddIntColumn((int)omgivningsData.InsamlingsTillfalle, sb, true, false);
            KulExporterCommon.AddIntColumn(omgivningsData.AdwTidtyp_Id, sb, true, false);
            KulExporterCommon.AddIntColumn(omgivningsData.FiskeTid, sb, true, false);
            // The time of day uses AddDateTimeColumn, while DATUM above uses AddDateColumn.
            KulExporterCommon.AddDateTimeColumn(omgivningsData.FiskeTidKlockslag, sb, true);
            // INFO takes the first comment in the collection whatever its KulId or subtype, and
            // null when the collection is empty.
            KulExporterCommon.AddStringColumn(omgivningsData.KregKommentarer.FirstOrDefault() != null ? omgivningsData.KregKommentarer.FirstOrDefault().Kommentar : null, sb, true);
            KulExporterCommon.AddIntColumn(omgivningsData.KregReseObservation.KregResa.Id, sb, true, false);
            KulExporterCommon.AddIntColumn(omgivningsData.AntalRedskap, sb, true, false);
            KulExporterCommon.AddIntColumn(omgivningsData.AdwVegetationKarteringsmetodId, sb, true, false);
            // The nullable values are widened to decimal? so that a missing value reaches
            // AddNumberColumn as null rather than as a number.
            KulExporterCommon.AddNumberColumn(omgivningsData.SkattadVegetation != null ? (decimal?)(omgivningsData.SkattadVegetation.Value) : null, sb, true);
            KulExporterCommon.AddNumberColumn(omgivningsData.Tackningsgrad != null ? (decimal?)(omgivningsData.Tackningsgrad.Value) : null, sb, true);
            KulExporterCommon.AddIntColumn(omgivningsData.AdwPavextAlgtypId, sb, true, false);
            KulExporterCommon.AddIntColumn(omgivningsData.AdwVegetationInventeringsmetodId, sb, true, false);
            KulExporterCommon.AddIntColumn(kulId, sb, false, false);
            sb.Append(")");
            sqlInsertList.Add(sb.ToString());
            sb.Clear();

            // Comment rows follow the kreg_omgdata row directly, ahead of the child-table rows
            // that Export asks for next.
            ExportKommentarer(omgivningsData, sqlInsertList, kulId, sb);
        }
        
        /// <summary>
        /// True only when both conditions hold. It needs parameter.AdwOmgivningsdatatyp to be
        /// non-null, since its OmgdtypId is read directly.
        /// </summary>
        private static bool BottensikSelected(KregOmgivningsDataParameter parameter)
        {
            return parameter.AdwOmgivningsdatatyp.OmgdtypId == SiktdjupParameter &&  parameter.Varde == Bottensikt;
        }

        /// <summary>
        /// Exports only comments whose KulId equals the kulId argument; with no collection or no
        /// match nothing is added. Each link row (Id, KulId, ParentId as OMGD_ID) is followed by
        /// InsertKommentar for the same comment, using the emptied builder.
        /// </summary>
        private static void ExportKommentarer(KregOmgivningsData selectedOmgivningsData, ICollection<string> sqlInsertList, int kulId, StringBuilder sb)
        {
            if (selectedOmgivningsData.KregKommentarer == null) return;

            var kregKommentarer = selectedOmgivningsData.KregKommentarer.Where(w => w.KulId == kulId).ToList();
            if (!kregKommentarer.Any()) return;

            foreach (var selectedOmgivningsDataKommentar in kregKommentarer)
            {
                sb.Append("Insert into KREG_OMGDATAKOMMENTAR (KOMM_ID, KUL_ID, OMGD_ID) values (");
                KulExporterCommon.AddIntColumn(selectedOmgivningsDataKommentar.Id, sb, true, false);
                KulExporterCommon.AddIntColumn(selectedOmgivningsDataKommentar.KulId, sb, true, false);
                KulExporterCommon.AddIntColumn(selectedOmgivningsDataKommentar.ParentId, sb, false, false);

                sb.Append(")");
                sqlInsertList.Add(sb.ToString());
                sb.Clear();

                KulExporterCommon.InsertKommentar(sqlInsertList, sb, selectedOmgivningsDataKommentar);
            }
        }
    }
}
