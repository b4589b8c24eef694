/*
 * Builds one INSERT for kreg_bifangst for each bycatch record of a fiske and appends it to the
 * caller's list. It walks the fiske's resor, then their rese-observations, then each of those
 * rese-observations' bifangster. Nothing is executed here; the caller runs the collected list
 * later.
 */
using System.Collections.Generic;
using System.Text;
using KREG.Models;

namespace KREG.Services.ImportExport.Kul.Exports;

public class BifangstExport
{
    public static void Export(KregFiske selectedFiske, ICollection<string> sqlInsertList, int kulId)
    {
        var sb = new StringBuilder();

        foreach (var resa in selectedFiske.KregResor)
        {
            foreach (var reseObservation in resa.KregReseObservationer)
            {
                foreach (var fangst in reseObservation.KregBifangster)
                {
                    sb.Append("Insert into kreg_bifangst (BIFANGST_ID, BIFANGST_OBS_ID, ANTAL, ARTBEST_ID, BIFANGST_RESA_ID, KUL_ID) Values (");
                    KulExporterCommon.AddIntColumn(fangst.Id, sb, true, false);
                    // The observation and resa ids are read through the bifangst's own
                    // back-references rather than the loop variables. KregReseObservation and its
                    // KregResa must therefore be loaded, or this line throws.
                    KulExporterCommon.AddIntColumn(fangst.KregReseObservation.ObservationId, sb, true, false);
                    KulExporterCommon.AddIntColumn(fangst.Antal, sb, true, false);
                    KulExporterCommon.AddIntColumn(fangst.ArtbestId, sb, true, false);
                    KulExporterCommon.AddIntColumn(fangst.KregReseObservation.KregResa.Id, sb, true, false);
                    KulExporterCommon.AddIntColumn(kulId, sb, false, false);
                    sb.Append(")");

                    sqlInsertList.Add(sb.ToString());
                    sb.Clear();
                }
            }
        }
    }
}
