/*
 * Reads [mart].[KUL_LOV_TIDTYP] into AdwTidtyp objects, leaving out the table's ID -1 row and
 * appending a -1 placeholder named "-" after the data rows. Empty text becomes null, and an empty
 * sort value becomes a null TidtypSortering.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Reflection;
using KREG.Models;

namespace KREG.Services.ImportExport.AquaDW.LookupImports
{
    public static class TidTypImport
    {
        public static List<AdwTidtyp> ImportTidTyp(string connectionString)
        {
            var result = new List<AdwTidtyp>();

            using (var cnn = new SqlConnection(connectionString))
            using (var cmd = new SqlCommand(
                @"SELECT TIDTYP_ID, TIDTYP_NAMN, TIDTYP_INFO, TIDTYP_SORTERING FROM [mart].[KUL_LOV_TIDTYP] WHERE TIDTYP_ID <> -1", cnn))
            {
                try
                {
                    cnn.Open();
                    var reader = cmd.ExecuteReader();
                    while (reader.Read())
                    {
                        // TIDTYP_ID is required. An empty value makes Int32.Parse throw
                        // FormatException, which bypasses the SqlException logging below.
                        result.Add(new AdwTidtyp
                        {
                            TidtypId = Int32.Parse(reader["TIDTYP_ID"].ToString()),
                            TidtypNamn = string.IsNullOrEmpty(reader["TIDTYP_NAMN"].ToString())  ? null : reader["TIDTYP_NAMN"].ToString(),
                            TidtypInfo = string.IsNullOrEmpty(reader["TIDTYP_INFO"].ToString()) ? null : reader["TIDTYP_INFO"].ToString(),
                            TidtypSortering = string.IsNullOrEmpty(reader["TIDTYP_SORTERING"].ToString()) ? (int?)null :  Int32.Parse(reader["TIDTYP_SORTERING"].ToString())
                            
                        });
                    }
                    reader.Close();


                    //Add Default value
                    result.Add(new AdwTidtyp
                    {
                        TidtypId = -1,
                        TidtypNamn = "-"
                    });

                    return result;
                }
                catch (SqlException ex)
                {
                    // Logging followed by throw; keeps the original SqlException and stack for the
                    // caller. The using blocks close the connection as the exception leaves them.
                    string currentClass = MethodBase.GetCurrentMethod()?.DeclaringType?.Name;
                    string currentMethod = MethodBase.GetCurrentMethod()?.Name;
                    ErrorLogger.Log(ex, currentClass, currentMethod);
                    throw;
                }
            }
        }
    }
}
