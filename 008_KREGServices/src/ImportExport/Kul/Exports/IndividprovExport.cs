/*
 * Turns one individual sample, or several, into SQL INSERT statements and adds each finished
 * statement to the caller's list. Each sample is written in a fixed order: the sample row and its
 * comment rows, then batch rows, then individual rows (each followed by its disease and comment
 * rows), then parameter rows. One StringBuilder is passed to every helper, and each helper builds
 * a single statement, adds it to the list and clears the builder. The builder is therefore empty
 * again before the next statement starts. Batch and observation records are loaded through the two
 * injected services.
 */
using KREG.Common.Enums;
using KREG.Models;
using KREG.Services.Interfaces;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace KREG.Services.ImportExport.Kul.Exports
{
    public class IndividprovExport
    {
        /// <summary>
        /// Walks every individual sample of the fiske and always writes batch rows with
        /// ExportBatches. Those rows include the two professional-fishery weight columns and take
        /// KUL_ID from the batch's own fiske.
        /// </summary>
        public static void Export(
            KregFiske selectedFiske,
            ICollection<string> sqlInsertList,
            int kulId,
            IKregReseObservationService kregReseObservationService,
            IKregBatchService kregBatchService)
        {
            var sb = new StringBuilder();

            foreach (var individProv in selectedFiske.KregIndividProver.ToList())
            {
                ExportIndividProv(sqlInsertList, sb, individProv, kulId);
                ExportBatches(sqlInsertList, sb, individProv, kulId, kregReseObservationService, kregBatchService);
                ExportIndivider(sqlInsertList, sb, individProv, kulId, kregReseObservationService);
                ExportIndividParametrar(sqlInsertList, sb, individProv, kulId);
            }
        }
        /// <summary>
        /// Writes the single individual sample of the investigation. Batch rows are written only
        /// when the investigation is not additive. In that case BATCH_KUL_ID on each individual row
        /// is the given kulId instead of the value looked up through the batch.
        /// </summary>
        public static void Export(
            KregSammansattUndersokning selectedSammansattUndersokning,
            ICollection<string> sqlInsertList,
            int kulId,
            IKregReseObservationService kregReseObservationService,
            IKregBatchService kregBatchService)
        {
            var sb = new StringBuilder();

            // Computed once because it decides both whether batches are written and which value
            // goes into BATCH_KUL_ID.
            bool isSammansattUndersokningEjAdditiv = IsSammansattUndersokningEjAdditiv(selectedSammansattUndersokning);

            var individProv = selectedSammansattUndersokning.KregIndividProv;
            ExportIndividProv(sqlInsertList, sb, individProv, kulId);
            if (isSammansattUndersokningEjAdditiv)
            {
                ExportBatchesSammansattUndersokningEjAdditiv(sqlInsertList, sb, individProv, kulId, kregReseObservationService, kregBatchService);
            }
            ExportIndivider(sqlInsertList, sb, individProv, kulId, kregReseObservationService, isSammansattUndersokningEjAdditiv);
            ExportIndividParametrar(sqlInsertList, sb, individProv, kulId);
        }
        /// <summary>
        /// True when no link row both points at this investigation's Id and has Additiv set. An
        /// empty link collection therefore counts as not additive; links [{matching Id,
        /// Additiv=false}] also give true.
        /// </summary>
        private static bool IsSammansattUndersokningEjAdditiv(KregSammansattUndersokning selectedSammansattUndersokning)
        {
            return !selectedSammansattUndersokning.KregFiskeSamannasattUndersokning.Any(f => f.SammansattUndersokningId == selectedSammansattUndersokning.Id && f.Additiv);
        }
        /// <summary>
        /// One KREG_INDPARA row per parameter of each individual, keyed by the parameter's own Id
        /// and the owning individual's Id.
        /// </summary>
        private static void ExportIndividParametrar(ICollection<string> sqlInsertList, StringBuilder sb, KregIndividProv individProv, int kulId)
        {
            foreach (var individ in individProv.KregIndivider.ToList())
            {
                foreach (var item in individ.KregIndividParametrar.ToList())
                {
                    sb.Append(@"Insert into KREG_INDPARA (INDPARA_ID, INDPARA_IND_ID, INDPARATYP_ID, INDPARA_VARDE, KUL_ID) Values (");

                    // In every statement in this file, all column calls pass true except the last
                    // one before the closing parenthesis, which passes false.
                    KulExporterCommon.AddIntColumn(item.Id, sb, true);
                    KulExporterCommon.AddIntColumn(individ.Id, sb, true);
                    KulExporterCommon.AddIntColumn(item.ParameterTypId, sb, true);
                    KulExporterCommon.AddNumberColumn(item.ParameterTypVarde, sb, true);
                    KulExporterCommon.AddIntColumn(kulId, sb, false);

                    sb.Append(")");
                    sqlInsertList.Add(sb.ToString());
                    sb.Clear();

                }
            }
        }

        /// <summary>
        /// Writes one kreg_ind row per individual. Each individual needs a KregBatch, because its
        /// ReseObservationId is dereferenced for the BATCH_KUL_ID lookup.
        /// </summary>
        private static void ExportIndivider(ICollection<string> sqlInsertList, StringBuilder sb, KregIndividProv individProv, int kulId, IKregReseObservationService kregReseObservationService, bool isSammansattUndersokningEjAdditiv = false)
        {
            foreach (var individ in individProv.KregIndivider.ToList())
            {
                // The nullable enum is stored as its integer value, or as null when unset.
                int? ald_id = individ.AldersstrukturKombination.HasValue ? (int)individ.AldersstrukturKombination.Value : (int?)null;
                // Follows the batch's observation to its trip and that trip's fiske. This lookup
                // runs for every individual, even when the flag below makes it unused.
                int? batchKulId = kregReseObservationService.Get(individ.KregBatch.ReseObservationId).KregResa.KregFiske.KulId;

                sb.Append(@"Insert into kreg_ind (IND_ID, LOPNUMMER_HONA, IND_INDPROV_ID, IND_BATCH_ID, ALDSTRUKT_ID, INFO, GONADSTATUSTYP_ID, KON_ID, BATCH_KUL_ID, IND_GUID, KUL_ID) Values (");

                KulExporterCommon.AddIntColumn(individ.Id, sb, true);
                KulExporterCommon.AddIntColumn(individ.LopNummer, sb, true);
                KulExporterCommon.AddIntColumn(individ.IndividprovId, sb, true);
                KulExporterCommon.AddIntColumn(individ.BatchId, sb, true);
                KulExporterCommon.AddIntColumn(ald_id, sb, true);
                // INFO gets only the text of the first comment, or null if there is none, whatever
                // that comment's KulId. Comments matching kulId are also written as separate rows
                // afterwards.
                KulExporterCommon.AddStringColumn(individ.KregKommentarer.FirstOrDefault()?.Kommentar, sb, true);
                KulExporterCommon.AddIntColumn(individ.GonadStatusId, sb, true);
                // A missing sex is written as the integer value of Kon.Okand, never as null.
                KulExporterCommon.AddIntColumn(((int?)individ.Kon) ?? (int)Kon.Okand, sb, true);
                // Not additive: uses the export's own kulId. Otherwise it uses the KulId of the
                // fiske that owns the batch.
                KulExporterCommon.AddIntColumn(isSammansattUndersokningEjAdditiv ? kulId : batchKulId, sb, true);
                KulExporterCommon.AddStringColumn(individ.Guid.ToString(), sb, true);
                KulExporterCommon.AddIntColumn(kulId, sb, false);

                sb.Append(")");
                sqlInsertList.Add(sb.ToString());
                sb.Clear();

                // Child rows come after their individual row, using the builder the individual row
                // just cleared.
                ExportSjukaIndivider(sqlInsertList, sb, individ, kulId);
                ExportIndividKommentarer(individ, sqlInsertList, kulId, sb);
            }

        }

        /// <summary>
        /// Writes only comments whose KulId equals kulId, and returns early when the collection is
        /// null or nothing matches. Each comment first gets a link row whose IND_ID is the
        /// comment's ParentId. InsertKommentar then adds the comment's own statements through the
        /// same builder.
        /// </summary>
        private static void ExportIndividKommentarer(KregIndivid selectedIndivid, ICollection<string> sqlInsertList, int kulId, StringBuilder sb)
        {
            if (selectedIndivid.KregKommentarer == null) return;

            var komms = selectedIndivid.KregKommentarer.Where(w => w.KulId == kulId).ToList();
            if (!komms.Any())
            {
                return;
            }

            foreach (var kom in komms)
            {
                sb.Append(@"Insert into KREG_INDIVIDKOMMENTAR (KOMM_ID, KUL_ID, IND_ID) values (");
                KulExporterCommon.AddIntColumn(kom.Id, sb, true);
                KulExporterCommon.AddIntColumn(kom.KulId, sb, true);
                KulExporterCommon.AddIntColumn(kom.ParentId, sb, false);
                sb.Append(")");
                sqlInsertList.Add(sb.ToString());
                sb.Clear();
                KulExporterCommon.InsertKommentar(sqlInsertList, sb, kom);
            }
        }

        /// <summary>
        /// Same pattern as ExportIndividKommentarer, but the link row goes to
        /// KREG_INDIVIDPROVKOMMENTAR with ParentId as ind_prov_id.
        /// </summary>
        private static void ExportIndividProvKommentarer(KregIndividProv selectedselectedIndividProv, ICollection<string> sqlInsertList, int kulId, StringBuilder sb)
        {
            if (selectedselectedIndividProv.KregKommentarer == null) return;

            var komms = selectedselectedIndividProv.KregKommentarer.Where(w => w.KulId == kulId).ToList();
            if (!komms.Any())
            {
                return;
            }

            foreach (var kom in komms)
            {
                sb.Append(@"Insert into KREG_INDIVIDPROVKOMMENTAR (KOMM_ID, KUL_ID, ind_prov_id) values (");
                KulExporterCommon.AddIntColumn(kom.Id, sb, true);
                KulExporterCommon.AddIntColumn(kom.KulId, sb, true);
                KulExporterCommon.AddIntColumn(kom.ParentId, sb, false);
                sb.Append(")");
                sqlInsertList.Add(sb.ToString());
                sb.Clear();
                KulExporterCommon.InsertKommentar(sqlInsertList, sb, kom);
            }
        }

        /// <summary>
        /// One kreg_indsjuk row per disease entry of the individual. The individual id comes from
        /// the entry itself rather than from the individ argument.
        /// </summary>
        private static void ExportSjukaIndivider(ICollection<string> sqlInsertList, StringBuilder sb, KregIndivid individ, int kulId)
        {
            foreach (var sjukIndivid in individ.KregIndividSjuka.ToList())
            {
                sb.Append(@"Insert into kreg_indsjuk (INDSJUK_ID, INDSJUK_IND_ID, SJUK_ID, KUL_ID) Values (");

                KulExporterCommon.AddIntColumn(sjukIndivid.Id, sb, true);
                KulExporterCommon.AddIntColumn(sjukIndivid.IndividId, sb, true);
                KulExporterCommon.AddIntColumn(sjukIndivid.SjukId, sb, true);
                KulExporterCommon.AddIntColumn(kulId, sb, false);

                sb.Append(")");
                sqlInsertList.Add(sb.ToString());
                sb.Clear();
            }
        }

        /// <summary>
        /// The loop variable holds a batch id, and the ids are de-duplicated first. Individuals in
        /// batches 5, 5 and 7 therefore give two batch rows, each loaded once through the batch
        /// service.
        /// </summary>
        private static void ExportBatches(ICollection<string> sqlInsertList, StringBuilder sb, KregIndividProv individProv, int kulid, IKregReseObservationService kregReseObservationService, IKregBatchService kregBatchService)
        {
            foreach (var individ in individProv.KregIndivider.Select(s => s.KregBatch).Select(d => d.Id).Distinct())
            {
                var b = kregBatchService.Get(individ);
                var rO = kregReseObservationService.Get(b.ReseObservationId);

                sb.Append(@"Insert into kreg_batch (BATCH_ID, RESE_DATUM, ANALYS_DATUM, BATCH_INDPROV_ID, OBS_ID, KONSERVERINGSMETOD_ID, PERS_ID, YRKESFISKADTOTALVIKT, YRKESFISKADSTICKPROVSVIKT, KUL_ID) Values (");

                KulExporterCommon.AddIntColumn(b.Id, sb, true);
                // RESE_DATUM is the trip date reached through the batch's observation, not a field
                // of the batch.
                KulExporterCommon.AddDateColumn(rO.KregResa.Datum, sb, true);
                KulExporterCommon.AddDateColumn(b.AnalysDatum, sb, true);
                KulExporterCommon.AddIntColumn(b.IndividprovId, sb, true);
                KulExporterCommon.AddIntColumn(rO.ObservationId, sb, true);
                KulExporterCommon.AddIntColumn(b.KonserveringsmetodId, sb, true);
                KulExporterCommon.AddIntColumn(b.PersId, sb, true);
                KulExporterCommon.AddNumberColumn(b.YrkesfiskadTotalvikt, sb, true);
                KulExporterCommon.AddNumberColumn(b.YrkesfiskadStickprovsvikt, sb, true);
                // KUL_ID comes from the fiske owning the trip, not from the kulid argument.
                KulExporterCommon.AddIntColumn(rO.KregResa.KregFiske.KulId, sb, false);

                sb.Append(")");
                sqlInsertList.Add(sb.ToString());
                sb.Clear();
            }
        }
        /// <summary>
        /// Differs from ExportBatches in two ways: it leaves out the two weight columns, and it
        /// writes the given kulId as KUL_ID.
        /// </summary>
        private static void ExportBatchesSammansattUndersokningEjAdditiv(ICollection<string> sqlInsertList, StringBuilder sb, KregIndividProv individProv, int kulId, IKregReseObservationService kregReseObservationService, IKregBatchService kregBatchService)
        {
            foreach (var individ in individProv.KregIndivider.Select(s => s.KregBatch).Select(d => d.Id).Distinct())
            {
                var b = kregBatchService.Get(individ);
                var rO = kregReseObservationService.Get(b.ReseObservationId);

                sb.Append(@"Insert into kreg_batch (BATCH_ID, RESE_DATUM, ANALYS_DATUM, BATCH_INDPROV_ID, OBS_ID, KONSERVERINGSMETOD_ID, PERS_ID, KUL_ID) Values (");

                KulExporterCommon.AddIntColumn(b.Id, sb, true);
                KulExporterCommon.AddDateColumn(rO.KregResa.Datum, sb, true);
                KulExporterCommon.AddDateColumn(b.AnalysDatum, sb, true);
                KulExporterCommon.AddIntColumn(b.IndividprovId, sb, true);
                KulExporterCommon.AddIntColumn(rO.ObservationId, sb, true);
                KulExporterCommon.AddIntColumn(b.KonserveringsmetodId, sb, true);
                KulExporterCommon.AddIntColumn(b.PersId, sb, true);
                KulExporterCommon.AddIntColumn(kulId, sb, false);

                sb.Append(")");
                sqlInsertList.Add(sb.ToString());
                sb.Clear();
            }
        }
        /// <summary>
        /// Writes the kreg_indprov row first, so its comment rows follow it in the list.
        /// </summary>
        private static void ExportIndividProv(ICollection<string> sqlInsertList, StringBuilder sb, KregIndividProv individProv, int kulId)
        {
            sb.Append(@"Insert into kreg_indprov (INDPROV_ID, INDPROV_FISKE_ID, METODIK_ID, ART_ID, ALDERSSTRUKTURID, INFO, INDINSAMLING, GONADSTATUSTYP_ID, FANGTYP_ID, KUL_ID) Values (");

            KulExporterCommon.AddIntColumn(individProv.Id, sb, true);
            KulExporterCommon.AddIntColumn(individProv.FiskeId, sb, true);
            KulExporterCommon.AddIntColumn(individProv.MetodikId, sb, true);
            KulExporterCommon.AddIntColumn(individProv.ArtId, sb, true);
            KulExporterCommon.AddIntColumn(individProv.AldersstrukturId, sb, true);
            // Takes the first comment's text with the same rule as the individual INFO column.
            // KregKommentarer is dereferenced here before ExportIndividProvKommentarer's null
            // check runs.
            KulExporterCommon.AddStringColumn(individProv.KregKommentarer.FirstOrDefault()?.Kommentar, sb, true);
            // Only true becomes 1; both false and null become 0.
            KulExporterCommon.AddIntColumn(individProv.IndividInsamling == true ? (int?)1 : (int?)0, sb, true);
            KulExporterCommon.AddNumberColumn(individProv.AdwGonadstatusTypId, sb, true);
            KulExporterCommon.AddNumberColumn(individProv.FangsttypId, sb, true);
            KulExporterCommon.AddIntColumn(kulId, sb, false);
            sb.Append(")");

            sqlInsertList.Add(sb.ToString());
            sb.Clear();

            // Called after the builder is cleared, so the comment statements start from an empty
            // builder.
            ExportIndividProvKommentarer(individProv, sqlInsertList, kulId, sb);
        }
    }
}
