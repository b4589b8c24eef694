/*
 * Loads every AdwSyfte row except id -1 from the mart lookup table, storing empty or NULL name and
 * info as null. It then appends a placeholder with id -1 and name "-". SQL errors are logged with
 * class and method name and rethrown.
 */
using KREG.Models;
using System.Collections.Generic;
using System.Data.SqlClient;

namespace KREG.Services.ImportExport.AquaDW.LookupImports
{
    public static class SyfteImport
    {
        public static List<AdwSyfte> ImportSyfte(string connectionString)
        {
            List<AdwSyfte> syfte = new List<AdwSyfte>();
            // Filtering out id -1 here keeps the appended placeholder as the only -1 entry.
            string queryString = "SELECT " +
                                    "SYFTE_ID, " +
                                    "SYFTE_NAMN, " +
                                    "SYFTE_INFO " +
                                    "FROM " +
                                    "[mart].[KUL_LOV_SYFTE]" +
                                    "WHERE SYFTE_ID <> -1";
            using SqlConnection conn = new SqlConnection(connectionString);
            using SqlCommand comm = new SqlCommand(queryString, conn);
            try
            {
                conn.Open();
                SqlDataReader dataReader = comm.ExecuteReader();

                while (dataReader.Read())
                {

                    // SYFTE_ID is parsed directly, so a NULL or non-numeric id throws
                    // FormatException and is not logged. The text columns fall back to null when
                    // they are empty.
                    syfte.Add(new AdwSyfte
                    {
                        SyfteId = int.Parse(dataReader["SYFTE_ID"].ToString()),
                        SyfteNamn = string.IsNullOrEmpty(dataReader["SYFTE_NAMN"].ToString()) ? null : dataReader["SYFTE_NAMN"].ToString(),
                        SyfteInfo = string.IsNullOrEmpty(dataReader["SYFTE_INFO"].ToString()) ? null : dataReader["SYFTE_INFO"].ToString()
                    });
                }

                dataReader.Close();

                // The placeholder is always appended last, so a result set with no rows still
                // returns one entry.
                syfte.Add(new AdwSyfte { SyfteId = -1, SyfteNamn = "-" });

                return syfte;
            }
            catch (SqlException ex)
            {
                string className = System.Reflection.MethodBase.GetCurrentMethod()?.DeclaringType?.Name;
                string methodName = System.Reflection.MethodBase.GetCurrentMethod()?.Name;
                ErrorLogger.Log(ex, className, methodName);
                throw;
            }
        }
    }
}
