/*
 * Reads vegetation survey methods from the mart view KUL_LOV_VEGETATIONINVENTERINGSMETOD into
 * AdwVegetationInventeringsmetod objects with a name and info text. After the rows, one entry with
 * id -1 and name "-" is appended. A SqlException is logged through ErrorLogger with class and
 * method name and then rethrown.
 */
using KREG.Models;
using System.Collections.Generic;
using System.Data.SqlClient;

namespace KREG.Services.ImportExport.AquaDW.LookupImports
{
    public static class VegetationInventeringsmetodImport
    {
        public static List<AdwVegetationInventeringsmetod> ImportVegetationInventeringsmetod(string connectionString)
        {
            // The -1 row is filtered out so that the placeholder below is the only one.
            string sql = "SELECT VEGINVMET_ID," +
                                " VEGINVMET_NAMN," +
                                " VEGINVMET_INFO" +
                         " FROM" +
                            "[mart].[KUL_LOV_VEGETATIONINVENTERINGSMETOD] " +
                         "WHERE VEGINVMET_ID <> -1";

            List<AdwVegetationInventeringsmetod> adwVegetationInventeringsmetod = new List<AdwVegetationInventeringsmetod>();
            using (SqlConnection con = new SqlConnection(connectionString))
            {
                using (SqlCommand cmd = new SqlCommand(sql, con))
                {
                    try
                    {
                        con.Open();
                        SqlDataReader dataReader = cmd.ExecuteReader();
                        while (dataReader.Read())
                        {
                            // The id is parsed as an integer without a NULL check. Name and info
                            // become null when the column is NULL or empty.
                            adwVegetationInventeringsmetod.Add(
                                new AdwVegetationInventeringsmetod
                                {
                                    Id = int.Parse(dataReader["VEGINVMET_ID"].ToString()),
                                    Namn = string.IsNullOrEmpty(dataReader["VEGINVMET_NAMN"].ToString()) ? null : dataReader["VEGINVMET_NAMN"].ToString(),
                                    Info = string.IsNullOrEmpty(dataReader["VEGINVMET_INFO"].ToString()) ? null : dataReader["VEGINVMET_INFO"].ToString(),
                                });
                        }

                        dataReader.Close();
                        // Added after the reader closes, so two methods in the view give a
                        // three-item list whose last item has id -1, name "-" and null info.
                        adwVegetationInventeringsmetod.Add(new AdwVegetationInventeringsmetod {Id = -1, Namn = "-"});
                        return adwVegetationInventeringsmetod;
                    }
                    catch (SqlException e)
                    {
                        // GetCurrentMethod inside the catch names this method and its class for
                        // the log entry, and the bare throw below keeps the original stack trace.
                        string callerclassname = System.Reflection.MethodBase.GetCurrentMethod()?.DeclaringType?.Name;
                        string callingmethodname = System.Reflection.MethodBase.GetCurrentMethod()?.Name;
                        ErrorLogger.Log(e, callerclassname, callingmethodname);
                        throw;
                    }
                }
            }
        }
    }
}
