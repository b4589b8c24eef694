/*
 * Reads [mart].[KUL_LOV_FISKETYP] into AdwFisketyp objects, leaving out the table's ID -1 row and
 * appending its own -1 entry named "-" after the data rows. Empty name or info text is stored as
 * null.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Reflection;
using KREG.Models;

namespace KREG.Services.ImportExport.AquaDW.LookupImports
{
    public static class FisketypImport
    {
        public static List<AdwFisketyp> ImportFisketyp(string connectionString)
        {
            var result = new List<AdwFisketyp>();

            using (var cnn = new SqlConnection(connectionString))
            using (var cmd = new SqlCommand(
                @"SELECT FISKETYP_ID, FISKETYP_NAMN, FISKETYP_INFO FROM[mart].[KUL_LOV_FISKETYP] WHERE FISKETYP_ID <> -1", cnn))
            {
                try
                {
                    // Any SqlException is logged through ErrorLogger with this class and method
                    // name and then rethrown unchanged. The using blocks dispose the command and
                    // connection either way.
                    cnn.Open();
                    var reader = cmd.ExecuteReader();
                    while (reader.Read())
                    {
                        // FISKETYP_ID must be a non-empty integer. Otherwise Int32.Parse throws
                        // FormatException, which the handler below does not catch.
                        result.Add(new AdwFisketyp
                        {
                            FisketypId = Int32.Parse(reader["FISKETYP_ID"].ToString()),
                            FisketypNamn = string.IsNullOrEmpty(reader["FISKETYP_NAMN"].ToString()) ? null : reader["FISKETYP_NAMN"].ToString(),
                            FisketypInfo = string.IsNullOrEmpty(reader["FISKETYP_INFO"].ToString()) ? null : reader["FISKETYP_INFO"].ToString()
                        });
                    }
                    reader.Close();

                    //Add Default value
                    result.Add(new AdwFisketyp
                    {
                        FisketypId = -1,
                        FisketypNamn = "-"
                    });

                    return result;
                }
                catch (SqlException ex)
                {
                    string currentClass = MethodBase.GetCurrentMethod()?.DeclaringType?.Name;
                    string currentMethod = MethodBase.GetCurrentMethod()?.Name;
                    ErrorLogger.Log(ex, currentClass, currentMethod);
                    throw;
                }
            }
        }
    }
}
