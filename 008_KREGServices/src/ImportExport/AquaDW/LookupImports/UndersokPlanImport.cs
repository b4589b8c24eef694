/*
 * Reads every AdwUndersokplan row except id -1 from the mart dimension table and maps empty or
 * NULL text columns to null. It then appends a placeholder with id -1 whose name and subname are
 * both "-". SQL errors are logged with class and method name and rethrown.
 */
using KREG.Models;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Data.SqlClient;

namespace KREG.Services.ImportExport.AquaDW.LookupImports
{
    /// <summary>
    /// The class is declared non-static, but its only member is static, so callers use the class
    /// name without creating an instance.
    /// </summary>
    public class UndersokPlanImport
    {
        public static List<AdwUndersokplan> ImportUndersokplan(string connectionString)
        {
            //Lista med alla undersokningsplaner
            List<AdwUndersokplan> undersokningsplan = new List<AdwUndersokplan>();
            // Leaving out UPLAN_ID -1 keeps the appended placeholder as the only -1 entry.
            const string queryString = "SELECT " +
                                       "UPLAN_ID, " +
                                       "UNDERSOKNINGSPLAN, " +
                                       "UPLAN_SUBNAMN, " +
                                       "UPLAN_INFO, " +
                                       "PROJEKT " +
                                       "from " +
                                       "[mart].[KUL_UNDERSOKPLAN_DIM]" +
                                       "WHERE UPLAN_ID <> -1";

            using SqlConnection conn = new SqlConnection(connectionString);
            using SqlCommand comm = new SqlCommand(queryString, conn);
            try
            {
                conn.Open();
                SqlDataReader dataReader = comm.ExecuteReader();

                while (dataReader.Read())
                {
                    // The UNDERSOKNINGSPLAN column goes into UplanNamn. SyfteId is always set to
                    // null because the query reads no column for it. UPLAN_ID is parsed without a
                    // null check, so a NULL or non-numeric id throws FormatException, which is not
                    // logged.
                    undersokningsplan.Add(
                        new AdwUndersokplan
                        {
                            UplanId = int.Parse(dataReader["UPLAN_ID"].ToString()),
                            UplanNamn = string.IsNullOrEmpty(dataReader["UNDERSOKNINGSPLAN"].ToString()) ? null : dataReader["UNDERSOKNINGSPLAN"].ToString(),
                            UplanSubnamn = string.IsNullOrEmpty(dataReader["UPLAN_SUBNAMN"].ToString()) ? null : dataReader["UPLAN_SUBNAMN"].ToString(),
                            UplanInfo = string.IsNullOrEmpty(dataReader["UPLAN_INFO"].ToString()) ? null : dataReader["UPLAN_INFO"].ToString(),
                            SyfteId = null,
                            Projekt = string.IsNullOrEmpty(dataReader["PROJEKT"].ToString()) ? null : dataReader["PROJEKT"].ToString()
                        });
                }

                dataReader.Close();

                // The placeholder is appended after the loop, so it is always last, and an empty
                // result still yields one entry.
                undersokningsplan.Add(new AdwUndersokplan { UplanId = -1, UplanNamn = "-", UplanSubnamn = "-" });

                return undersokningsplan;
            }
            catch (SqlException ex)
            {
                // Only SqlException is caught. It is logged with the reflected class and method
                // names and rethrown with its stack trace kept.
                string className = System.Reflection.MethodBase.GetCurrentMethod()?.DeclaringType?.Name;
                string methodName = System.Reflection.MethodBase.GetCurrentMethod()?.Name;
                ErrorLogger.Log(ex, className, methodName);
                throw;
            }
        }
    }
}
