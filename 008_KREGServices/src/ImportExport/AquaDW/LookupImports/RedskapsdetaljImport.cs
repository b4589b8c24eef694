/*
 * Loads gear details from the AquaDW mart into AdwRedskapsdetalj objects and then attaches each
 * detail to the gear item it belongs to. ImportRedskapsdetalj returns every row except id -1, plus
 * a trailing placeholder with id -1 and name "-". AddRedskapToRedskapsDetalj then looks up each
 * detail's RedId in a gear list such as the one RedskapImport.ImportRedskap returns, so that list
 * has to be loaded first.
 */
using KREG.Models;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Reflection;

namespace KREG.Services.ImportExport.AquaDW.LookupImports
{
    public static class RedskapsdetaljImport
    {
      
        /// <summary>
        /// Get Redskapsdetalj
        /// </summary>
        /// <returns></returns>
        public static List<AdwRedskapsdetalj> ImportRedskapsdetalj(string connectionString)
        {
            //Get data from AquaDW to store in lists that can be used when import data from quaDW to KREG
            //the connection strings must be cretaed from AppSettings  in KREG.Desktop
            List<AdwRedskapsdetalj> data = new List<AdwRedskapsdetalj>();

            using (SqlConnection connection = new SqlConnection(connectionString))
            {
                using (SqlCommand command = new SqlCommand("SELECT REDDET_ID, REDDET_NAMN, REDDET_MASKSTORLEK_MM, RED_ID, REDDET_ORDNING " +
                                                            "FROM [mart].[KUL_REDSKAPSDETALJ_DIM]" +
                                                            "WHERE REDDET_ID <> -1", connection))
                {
                    try
                    {
                        connection.Open(); // Open the SQL Server connection.
                        SqlDataReader reader = command.ExecuteReader(); // Read the data from the AQUA DW.
                        //Save the data in a list.
                        while (reader.Read())
                        {
                            // Mesh size, gear id and order can be DBNull; ToString turns that into
                            // an empty string, which maps to null here. REDDET_ID is parsed
                            // without that check.
                            data.Add(new AdwRedskapsdetalj
                            {
                                RedetId = int.Parse(reader["REDDET_ID"].ToString()),
                                ReddetNamn = string.IsNullOrEmpty(reader["REDDET_NAMN"].ToString()) ? null : reader["REDDET_NAMN"].ToString(),
                                ReddetMsakstorlekMm = string.IsNullOrEmpty(reader["REDDET_MASKSTORLEK_MM"].ToString()) ? default(decimal?) : decimal.Parse(reader["REDDET_MASKSTORLEK_MM"].ToString()),
                                RedId = string.IsNullOrEmpty(reader["RED_ID"].ToString()) ? default(int?) : int.Parse(reader["RED_ID"].ToString()),
                                RedDetOrdning = string.IsNullOrEmpty(reader["REDDET_ORDNING"].ToString()) ? default(int?) : int.Parse(reader["REDDET_ORDNING"].ToString()),
                            });
                        }
                        reader.Close();
                        // The placeholder's RedId stays null, so it is linked to no gear item.
                        data.Add(new AdwRedskapsdetalj() { RedetId = -1, ReddetNamn = "-" });

                        return data;
                    }
                    catch (SqlException ex)
                    {
                        string className = MethodBase.GetCurrentMethod()?.DeclaringType?.Name;
                        string methodName = MethodBase.GetCurrentMethod()?.Name;
                        // Only SqlException is logged and rethrown; a parse failure on a row
                        // leaves the method unlogged.
                        ErrorLogger.Log(ex, className, methodName);
                        throw;
                    }
                }
            }

        }
        public static void AddRedskapToRedskapsDetalj(List<AdwRedskapsdetalj> redskapsdetalj, List<AdwRedskap> redskap)
        {
            foreach (var rd in redskapsdetalj)
            {
                // SingleOrDefault yields null when no gear item has the id and throws
                // InvalidOperationException on duplicates. With ImportRedskap's list, a detail
                // with RedId 12 gets the gear item with RedId 12, a RedId of -1 gets the gear
                // placeholder, and a null RedId gets null.
                rd.AdwRedskap = redskap.SingleOrDefault(r => r.RedId == rd.RedId);
            }
        }
    }

}
