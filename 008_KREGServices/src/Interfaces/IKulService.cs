/*
 * Declares the KUL contract: allocating the next id, testing an Oracle connection, running insert
 * SQL, reading version parameters and about text, checking load status and exporting an
 * arsundersokning.
 */
using KREG.Models.DTO;
using System;
using System.Collections.Generic;

namespace KREG.Services.Interfaces
{
    public interface IKulService
    {
        Int32 GetNextKulId();

        Object OracleTestConnection();

        Boolean ExecuteInsertSql(IEnumerable<String> sqlInsertCommands);
        DtoParametersFromKul GetVersionParameters();
        Boolean IsUndersokningLoadedToKul(Int32 fiskeId, Boolean sammansattUndersokning);

        void ExportArsUndersokning(Int32 kulId, Int32 arsundersokningId, String arsundersokkningName, String planeringAsJson);

        String GetAboutText();
    }
}
