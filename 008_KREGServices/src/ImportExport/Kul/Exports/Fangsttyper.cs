/*
 * Adds one KREG_FISKEFANGTYP insert per catch type on the fiske to the caller's list, pairing the
 * fiske's local Id with the type's FangtypId and the given KUL id.
 */
using System.Collections.Generic;
using System.Text;
using KREG.Models;

namespace KREG.Services.ImportExport.Kul.Exports;

public class Fangsttyper
{
    public static void Export(KregFiske selectedFiske, ICollection<string> sqlInsertList, int kulId)
    {
        var sb = new StringBuilder();

        foreach (var fiskeFangsttyp in selectedFiske.AdwFangsttyper)
        {
            sb.Append("Insert into KREG_FISKEFANGTYP (FISKE_ID, FANGTYP_ID, KUL_ID) Values (");
            KulExporterCommon.AddIntColumn(selectedFiske.Id, sb, true, false);
            KulExporterCommon.AddIntColumn(fiskeFangsttyp.FangtypId, sb, true, false);
            KulExporterCommon.AddIntColumn(kulId, sb, false, false);
            sb.Append(")");

            sqlInsertList.Add(sb.ToString());
            sb.Clear();
        }
        
    }
}
