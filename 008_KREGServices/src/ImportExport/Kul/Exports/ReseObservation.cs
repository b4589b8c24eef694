/*
 * Emits one KREG_RESAOBSERVATION insert for every rese-observation reachable from the fiske's
 * observations and adds each to the caller's list. Coordinates are written twice, as degree-minute
 * text and as decimal numbers. The two flags go through the yes/no column helper.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using KREG.Models;

namespace KREG.Services.ImportExport.Kul.Exports;

public class ReseObservation
{
    public static void Export(KregFiske selectedFiske, ICollection<string> sqlInsertList, int kulId)
    {
        var sb = new StringBuilder();

        // Rows are gathered through KregObservationer with SelectMany, not through resor as the
        // bifangst export does. A rese-observation is written only if it hangs under one of the
        // fiske's observations.
        var reseObservationToExport = selectedFiske.KregObservationer.SelectMany(s => s.KregReseObservation);

        foreach (var reseObservation in reseObservationToExport)
        {
            sb.Append("Insert into KREG_RESAOBSERVATION (RESAOBS_ID, RESAOBS_RESA_ID, RESAOBS_OBS_ID, AVSLUTAD, OMDEFINERARKOORDINAT, LONGITUD_GRAD_MINUT, LATITUD_GRAD_MINUT, LATITUD_DECIMAL_GRADER, LONGITUD_DECIMAL_GRADER, KUL_ID) Values (");
            KulExporterCommon.AddIntColumn(reseObservation.Id, sb, true, false);
            KulExporterCommon.AddIntColumn(reseObservation.ResaId, sb, true, false);
            KulExporterCommon.AddIntColumn(reseObservation.ObservationId, sb, true, false);
            KulExporterCommon.AddYesNoColumn(reseObservation.Avslutad, sb, true);
            KulExporterCommon.AddYesNoColumn(reseObservation.OmdefinieradKoordinat, sb, true);
            KulExporterCommon.AddStringColumn(reseObservation.LongitudGradMinut, sb, true);
            KulExporterCommon.AddStringColumn(reseObservation.LatitudGradMinut, sb, true);
            KulExporterCommon.AddNumberColumn(reseObservation.LatitudDecimalGrader, sb, true);
            KulExporterCommon.AddNumberColumn(reseObservation.LongitudDecimalGrader, sb, true);
            KulExporterCommon.AddIntColumn(kulId, sb, false, false);
            sb.Append(")");

            sqlInsertList.Add(sb.ToString());
            sb.Clear();
        }
    }
}
