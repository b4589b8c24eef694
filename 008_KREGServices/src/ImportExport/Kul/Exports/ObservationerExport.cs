/*
 * Builds one kreg_observation INSERT string for every trip observation of the fiske, visiting
 * trips and their observations in collection order, and adds each string to the caller's list. One
 * StringBuilder is reused and cleared after each statement.
 */
using KREG.Models;
using System.Collections.Generic;
using System.Text;

namespace KREG.Services.ImportExport.Kul.Exports
{
    public class ObservationerExport
    {
        public static void Export(KregFiske selectedFiske, ICollection<string> sqlInsertList, int kulId)
        {
            var sb = new StringBuilder();
            foreach (var resa in selectedFiske.KregResor)
            {
                foreach (var reseObs in resa.KregReseObservationer)
                {

                    // Most columns come from the linked KregObservation. OBS_FISKE_ID and
                    // OBS_RESA_ID come from the enclosing fiske and trip.
                    sb.Append(@"Insert into kreg_observation (OBS_ID, OBS_FISKE_ID, STN_ID, FANGOMRADE_ID, NR, LONGITUD_GRAD_MINUT, LATITUD_GRAD_MINUT, LATITUD_DECIMAL_GRADER, LONGITUD_DECIMAL_GRADER, REPR_PUNKT, OBS_RESA_ID, KUL_ID) Values (");

                    KulExporterCommon.AddIntColumn(reseObs.KregObservation.Id, sb, true);
                    KulExporterCommon.AddIntColumn(selectedFiske.Id, sb, true);
                    KulExporterCommon.AddIntColumn(reseObs.KregObservation.StnId, sb, true);
                    KulExporterCommon.AddIntColumn(reseObs.KregObservation.FangomradeId, sb, true);
                    KulExporterCommon.AddIntColumn(reseObs.KregObservation.Nr, sb, true);
                    KulExporterCommon.AddStringColumn(reseObs.KregObservation.LongitudGradMinut, sb, true);
                    KulExporterCommon.AddStringColumn(reseObs.KregObservation.LatitudGradMinut, sb, true);
                    KulExporterCommon.AddNumberColumn(reseObs.KregObservation.LatitudDecimalGrader, sb, true);
                    KulExporterCommon.AddNumberColumn(reseObs.KregObservation.LongitudDecimalGrader, sb, true);
                    KulExporterCommon.AddIntColumn(reseObs.KregObservation.ReprPunkt, sb, true);
                    // The trip id comes from the loop, so an observation reached through two trips
                    // would give two rows with different OBS_RESA_ID values.
                    KulExporterCommon.AddIntColumn(resa.Id, sb, true);
                    // The last column passes false and is followed by the closing parenthesis.
                    KulExporterCommon.AddIntColumn(kulId, sb, false);

                    sb.Append(")");
                    sqlInsertList.Add(sb.ToString());
                    sb.Clear();
                }
            }
        }


    }
}
