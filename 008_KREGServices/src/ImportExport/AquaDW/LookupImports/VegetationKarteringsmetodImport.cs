/*
 * Reads vegetation mapping methods from the mart view KUL_LOV_VEGETATIONKARTERINGSMETOD into
 * AdwVegetationKarteringsmetod objects with a name and info text. The -1 row is excluded in SQL,
 * and one placeholder with id -1 and name "-" is appended once all rows are read. A SqlException
 * is logged with class and method name and rethrown.
 */
using KREG.Models;
using System.Collections.Generic;
using System.Data.SqlClient;

namespace KREG.Services.ImportExport.AquaDW.LookupImports
{
    public static class VegetationKarteringsmetodImport
    {
        public static List<AdwVegetationKarteringsmetod> ImportVegetationKarteringsmetod(string connectionString)
        {
            // Excluding -1 in the query keeps the placeholder added after reading as the only
            // entry with that id.
            string sql = "SELECT VEGKARTMET_ID," +
                               " VEGKARTMET_NAMN," +
                               " VEGKARTMET_INFO" +
                         " FROM" +
                            "[mart].[KUL_LOV_VEGETATIONKARTERINGSMETOD] " +
                         "WHERE VEGKARTMET_ID <> -1";

            List<AdwVegetationKarteringsmetod> adwVegetationKarteringsmetod = new List<AdwVegetationKarteringsmetod>();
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
                            // The id must be an integer on every row. Name and info map NULL or
                            // empty values to null.
                            adwVegetationKarteringsmetod.Add(
                                new AdwVegetationKarteringsmetod
                                {
                                    Id = int.Parse(dataReader["VEGKARTMET_ID"].ToString()),
                                    Namn = string.IsNullOrEmpty(dataReader["VEGKARTMET_NAMN"].ToString()) ? null : dataReader["VEGKARTMET_NAMN"].ToString(),
                                    Info = string.IsNullOrEmpty(dataReader["VEGKARTMET_INFO"].ToString()) ? null : dataReader["VEGKARTMET_INFO"].ToString(),
                                });
                        }

                        dataReader.Close();
                        // With an empty view the result still holds exactly this placeholder,
                        // whose info is null.
                        adwVegetationKarteringsmetod.Add(new AdwVegetationKarteringsmetod {Id = -1, Namn = "-"});
                        return adwVegetationKarteringsmetod;
                    }
                    catch (SqlException e)
                    {
                        // Class and method names for the log come from reflection inside the
                        // catch, before the exception is rethrown unchanged.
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
