/*
 * Reads vegetation cover types from the mart view KUL_LOV_VEGETATIONSTACKNINGTYP into
 * AdwVegetationTackningTyp objects holding an id and a name. The -1 row is filtered out in SQL and
 * no placeholder is appended, so the list never contains id -1. A SqlException is logged with
 * class and method name and rethrown.
 */
using KREG.Models;
using System.Collections.Generic;
using System.Data.SqlClient;

namespace KREG.Services.ImportExport.AquaDW.LookupImports
{
    public class VegetationTackningTypImport
    {
        public static List<AdwVegetationTackningTyp> ImportVegTackningTyp(string connectionString)
        {
            // The closing bracket of the view name ends the identifier, so WHERE follows it
            // directly. Nothing is appended afterwards to stand in for the excluded -1 row.
            string sql = "SELECT VEGTACKTYP_ID, VEGTACKTYP_NAMN FROM  [mart].[KUL_LOV_VEGETATIONSTACKNINGTYP]" +
                         "WHERE VEGTACKTYP_ID <> -1";

            List<AdwVegetationTackningTyp> adwVegetationTackningTyps = new List<AdwVegetationTackningTyp>();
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
                            // The id is parsed as an integer without a check. The name becomes
                            // null when VEGTACKTYP_NAMN is NULL or empty.
                            adwVegetationTackningTyps.Add(
                                new AdwVegetationTackningTyp
                                {
                                    Id = int.Parse(dataReader["VEGTACKTYP_ID"].ToString()),
                                    Namn = string.IsNullOrEmpty(dataReader["VEGTACKTYP_NAMN"].ToString())
                                        ? null
                                        : dataReader["VEGTACKTYP_NAMN"].ToString()
                                });
                        }

                        dataReader.Close();
                        // An empty view yields an empty list.
                        return adwVegetationTackningTyps;
                    }
                    catch (SqlException e)
                    {
                        // ErrorLogger receives the exception with this method's class and name,
                        // taken by reflection, and the exception is then rethrown.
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
