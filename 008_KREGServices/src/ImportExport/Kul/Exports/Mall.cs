/*
 * Writes a whole undersökning as one template row in kreg_fiskemall. The caller passes the record
 * already serialised to JSON, which goes into the data column with a text/plain mime type. The row
 * also holds the template name, the export time, the uploading person's id and the survey type as
 * both display name and number. The fiske variant also writes the area id. The sammansatt variant
 * leaves that column out of its list and always tags the row as SamanasattUndersokning.
 */
using System;
using System.Collections.Generic;
using System.Text;
using KREG.Common.Enums;
using KREG.Common.Extensions;
using KREG.Models;

namespace KREG.Services.ImportExport.Kul.Exports;

public static class Mall
{
    private const string KregFiskemallSequence = "KREG_FISKEMALL_SEQ";
    
    public static void ExportFiske(string fiskeInJsonFormat, KregFiske kregFiske, AdwPerson adwPerson, ICollection<string> sqlInsertList)
    {
        var mallname = SetMallName(kregFiske.AdwFiskeMall, kregFiske.Namn);

        var sb = new StringBuilder();

        sb.Append("Insert into kreg_fiskemall (KREG_FISKEMALL_ID, KREG_FISKEMALL_NAMN, KREG_FISKEMALL_AREAET_ID, KREG_FISKEMALL_DATA, KREG_FISKEMALL_MIME_TYPE, KREG_FISKEMALL_UPDATETIME, KREG_FISKEMALL_UPUSER_ID, KREG_FISKEMALL_INFO, KREG_FISKEMALL_MALLTYP, KREG_FISKEMALL_MALLTYPNR) values (");
        // The id comes from the sequence named above, not from the model.
        KulExporterCommon.AddNextValFromSequence(KregFiskemallSequence, sb, true);
        KulExporterCommon.AddStringColumn(mallname, sb, true);
        KulExporterCommon.AddIntColumn(kregFiske.AreaId, sb, true, false);
        KulExporterCommon.AddBlobColumn(fiskeInJsonFormat, sb, true);
        KulExporterCommon.AddStringColumn("text/plain", sb, true);
        KulExporterCommon.AddDateColumn(DateTime.Now, sb, true);
        KulExporterCommon.AddIntColumn(adwPerson.PersId, sb, true, false);
        // INFO is always written as an empty string for templates.
        KulExporterCommon.AddStringColumn(string.Empty, sb, true);
        KulExporterCommon.AddStringColumn(kregFiske.Undersokningstyp.GetDisplayName(), sb, true);
        // The same enum value supplies MALLTYP as its display name and MALLTYPNR as its integer.
        KulExporterCommon.AddIntColumn((int)kregFiske.Undersokningstyp, sb, false, false);
        sb.Append(")");

        sqlInsertList.Add(sb.ToString());
        sb.Clear();
    }

    public static void ExportSammansattundersokning(string sammansattundersokningInJsonFormat, KregSammansattUndersokning kregSammansattUndersokning, AdwPerson adwPerson, ICollection<string> sqlInsertList)
    {
        var mallname = SetMallName(kregSammansattUndersokning.AdwFiskeMall, kregSammansattUndersokning.Namn);

        var sb = new StringBuilder();

        sb.Append("Insert into kreg_fiskemall (KREG_FISKEMALL_ID, KREG_FISKEMALL_NAMN,  KREG_FISKEMALL_DATA, KREG_FISKEMALL_MIME_TYPE, KREG_FISKEMALL_UPDATETIME, KREG_FISKEMALL_UPUSER_ID, KREG_FISKEMALL_INFO, KREG_FISKEMALL_MALLTYP, KREG_FISKEMALL_MALLTYPNR) values (");
        KulExporterCommon.AddNextValFromSequence(KregFiskemallSequence, sb, true);
        KulExporterCommon.AddStringColumn(mallname, sb, true);
        KulExporterCommon.AddBlobColumn(sammansattundersokningInJsonFormat, sb, true);
        KulExporterCommon.AddStringColumn("text/plain", sb, true);
        KulExporterCommon.AddDateColumn(DateTime.Now, sb, true);
        KulExporterCommon.AddIntColumn(adwPerson.PersId, sb, true, false);
        KulExporterCommon.AddStringColumn(string.Empty, sb, true);
        KulExporterCommon.AddStringColumn(Undersokningstyp.SamanasattUndersokning.GetDisplayName(), sb, true);
        KulExporterCommon.AddIntColumn((int)Undersokningstyp.SamanasattUndersokning, sb, false, false);
        sb.Append(")");

        sqlInsertList.Add(sb.ToString());
        sb.Clear();
    }

    /// <summary>
    /// Uses the undersökning's own name when no template is attached or the template's Id is -1.
    /// For example, a fiske whose AdwFiskeMall has Id -1 is stored under the fiske's Namn, while a
    /// template with Id 5 gives the template's Namn.
    /// </summary>
    private static string SetMallName(AdwFiskeMall adwFiskeMall, string undersokningsNamn)
    {
        return adwFiskeMall == null || adwFiskeMall.Id == -1 ? undersokningsNamn : adwFiskeMall.Namn;
    }
}
