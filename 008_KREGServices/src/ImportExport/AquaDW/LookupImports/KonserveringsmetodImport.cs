/*
 * Loads the preservation-method dimension, each method with a name and free-text info, into
 * AdwKonserveringsmetod objects. It skips id -1 and then adds its own "-" entry under that id at
 * the end.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Reflection;
using KREG.Models;

namespace KREG.Services.ImportExport.AquaDW.LookupImports
{
    public static class KonserveringsmetodImport
    {
        /// <summary>
        /// One connection is opened per call and closed by the using block on return or on an
        /// exception. A SqlException is logged with the class and method name, then rethrown so the
        /// caller decides what to do.
        /// </summary>
        public static List<AdwKonserveringsmetod> ImportKonserveringsmetod(string connectionString)
        {
            List<AdwKonserveringsmetod> results = new List<AdwKonserveringsmetod>();

            using (SqlConnection con = new SqlConnection(connectionString))
            {
                using (SqlCommand cmd = new SqlCommand("SELECT " +
                                                       "KONSERVERINGSMETOD_ID, " +
                                                       "KONSERVERINGSMETOD, " + 
                                                       "INFO " +
                                                       "FROM [mart].[KUL_KONSERVERINGSMETOD_DIM]" +
                                                       "WHERE KONSERVERINGSMETOD_ID <> -1", con))
                {
                    try
                    {
                        con.Open();
                        SqlDataReader reader = cmd.ExecuteReader();
                        while (reader.Read())
                        {
                            // KONSERVERINGSMETOD and INFO end up null both when NULL, which reads
                            // back as DBNull with empty text, and when they hold an empty string.
                            // The id is parsed with no such check.
                            results.Add(new AdwKonserveringsmetod
                            {
                                KonsmetId = int.Parse(reader["KONSERVERINGSMETOD_ID"].ToString()),
                                KonsmetNamn = String.IsNullOrEmpty(reader["KONSERVERINGSMETOD"].ToString()) 
                                        ? null : reader["KONSERVERINGSMETOD"].ToString(),
                                KonsmetInfo = String.IsNullOrEmpty(reader["INFO"].ToString())
                                        ? null : reader["INFO"].ToString()
                            });
                        }

                        reader.Close();
                        // Add a custom for not choice option
                        results.Add(new AdwKonserveringsmetod { KonsmetId = -1, KonsmetNamn = "-" });
                        // The caller gets the rows in the order the reader returns them, which the
                        // query does not fix, followed by the -1 entry.
                        return results;
                    }
                    catch (SqlException e)
                    {
                        var className = MethodBase.GetCurrentMethod()?.DeclaringType?.Name;
                        var method = MethodBase.GetCurrentMethod()?.Name;
                        ErrorLogger.Log(e, className, method);
                        throw;
                    }
                }
            }
        }
    }
}
