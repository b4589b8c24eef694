/*
 * Turns each log entry of a fiske into an INSERT for KREG_EVENT and appends it to the caller's
 * list. One StringBuilder is shared by all rows and cleared after each one. The stored role name
 * is converted to its SessionRole number before it is written.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using KREG.Common.Enums;
using KREG.Common.Extensions;
using KREG.Models;

namespace KREG.Services.ImportExport.Kul.Exports;

public class LoggsExport
{
    public static void Export(KregFiske selectedFiske, ICollection<string> sqlInsertList, int kulId)
    {
        var sb = new StringBuilder();

        var loggsToExport = selectedFiske.KregLog.ToList();

        foreach (var logg in loggsToExport)
        {
            ExportLoggs(sqlInsertList, sb, logg, kulId);
        }
    }

    private static void ExportLoggs(ICollection<string> sqlInsertList, StringBuilder sb, KregLog logg, int kulId)
    {
        sb.Append("Insert into KREG_EVENT (EVENT_ID, EVENT_FISKE_ID, EVENT_ROLL_ID, EVENT_PERS_ID, EVENT_LOGEVENT, KUL_ID, EVENT_TIDPUNKT) Values (");
        KulExporterCommon.AddIntColumn(logg.Id, sb, true, false);
        KulExporterCommon.AddIntColumn(logg.FiskeId, sb, true, false);
        KulExporterCommon.AddIntColumn(GetUserRoleId(logg.Roll), sb, true, false);
        KulExporterCommon.AddIntColumn(logg.PersonId, sb, true, false);
        KulExporterCommon.AddStringColumn(logg.LogEvent, sb, true);
        KulExporterCommon.AddIntColumn(kulId, sb, true, false);
        KulExporterCommon.AddDateTimeColumn(logg.DateTime, sb, false);
        sb.Append(")");

        sqlInsertList.Add(sb.ToString());
        sb.Clear();
    }

    private static int GetUserRoleId(string roleName)
    {
        // Maps the role text onto the SessionRole enum with the ToEnum extension and returns the
        // enum's integer. EVENT_ROLL_ID therefore holds a number, not the name.
        return (int)roleName.ToEnum<SessionRole>();
    }
}
