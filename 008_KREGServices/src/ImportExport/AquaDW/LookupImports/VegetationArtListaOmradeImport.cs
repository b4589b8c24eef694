/*
 * Reads vegetation species list areas from the mart view KUL_LOV_VEGARTLISTAOMRADE into
 * AdwVegetationslistaOmrade objects with an id, an area name and info text. All rows are taken,
 * including any with id -1, and no placeholder is added. A SqlException is logged with class and
 * method name and rethrown, so callers see the failure.
 */
using KREG.Models;
using System.Collections.Generic;
using System.Data.SqlClient;


namespace KREG.Services.ImportExport.AquaDW.LookupImports
{
    public class VegetationArtListaOmradeImport
    {
        public static List<AdwVegetationslistaOmrade> ImportArtlistaVegetationArtListaOmrade(string connectionString)
        {
            // Unlike most lookups here, there is no WHERE clause, so the result depends entirely
            // on what the view holds.
            string sql = "SELECT " +
                                "VEGARTLISTAOMR_ID, " +
                                "VEGARTLISTAOMR_OMRADE, " +
                                "VEGARTLISTAOMR_INFO " +
                          "from [mart].[KUL_LOV_VEGARTLISTAOMRADE]";
            
            var adwVegetationslistaOmrades = new List<AdwVegetationslistaOmrade>();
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
                            // Only the id is required to be an integer. Area name and info become
                            // null when blank, which also covers NULL columns, since
                            // DBNull.ToString() returns an empty string.
                            adwVegetationslistaOmrades.Add(
                                new AdwVegetationslistaOmrade
                                {
                                    Id = int.Parse(dataReader["VEGARTLISTAOMR_ID"].ToString()),
                                    Omrade = string.IsNullOrEmpty(dataReader["VEGARTLISTAOMR_OMRADE"].ToString()) ? null : dataReader["VEGARTLISTAOMR_OMRADE"].ToString(),
                                    Info = string.IsNullOrEmpty(dataReader["VEGARTLISTAOMR_INFO"].ToString())? null : dataReader["VEGARTLISTAOMR_INFO"].ToString()
                                });
                        }

                        dataReader.Close();
                        // An empty view returns an empty list rather than null.
                        return adwVegetationslistaOmrades;
                    }
                    catch (SqlException e)
                    {
                        // Reflection in the catch supplies the class and method names logged with
                        // the exception.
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
