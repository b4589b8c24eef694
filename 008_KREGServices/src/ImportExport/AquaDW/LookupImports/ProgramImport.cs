/*
 * Reads [mart].[KUL_LOV_PROGRAM] into AdwProgram objects, leaving out the table's ID -1 row and
 * appending a placeholder with ID -1 and name "-" at the end. On success the list therefore holds
 * exactly one -1 entry.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Reflection;
using KREG.Models;
using KREG.Repository.Interfaces;

namespace KREG.Services.ImportExport.AquaDW.LookupImports
{
    public static class ProgramImport
    {
        
        public static List<AdwProgram> ImportProgram(string connectionString)
        {
            var result = new List<AdwProgram>();

            using (var cnn = new SqlConnection(connectionString))
            using (var cmd = new SqlCommand(
                @"SELECT PROG_ID, PROG_NAMN FROM[mart].[KUL_LOV_PROGRAM] WHERE PROG_ID <> -1", cnn))
            {
                try
                {
                    cnn.Open();
                    var reader = cmd.ExecuteReader();
                    while (reader.Read())
                    {
                        // PROG_ID must be a non-empty integer, or Int32.Parse throws
                        // FormatException, which the handler below does not log. An empty name
                        // becomes null.
                        result.Add(new AdwProgram
                        {
                            ProgId = Int32.Parse(reader["PROG_ID"].ToString()),
                            ProgNamn = string.IsNullOrEmpty(reader["PROG_NAMN"].ToString()) ? null : reader["PROG_NAMN"].ToString()
                        });
                    }
                    reader.Close();

                    //Add Default value
                    result.Add(new AdwProgram
                    {
                        ProgId = -1,
                        ProgNamn = "-"
                    });

                    return result;
                }
                catch (SqlException ex)
                {
                    // The class and method names are resolved through reflection at run time and
                    // logged via ErrorLogger. throw; then rethrows with the original stack trace
                    // intact.
                    string currentClass = MethodBase.GetCurrentMethod()?.DeclaringType?.Name;
                    string currentMethod = MethodBase.GetCurrentMethod()?.Name;
                    ErrorLogger.Log(ex, currentClass, currentMethod);
                    throw;
                }
            }
        }
    }
}
