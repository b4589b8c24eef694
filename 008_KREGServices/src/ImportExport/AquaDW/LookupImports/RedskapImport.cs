using KREG.Models;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Reflection;

namespace KREG.Services.ImportExport.AquaDW.LookupImports
{
    /// <summary>
    /// Reads gear from the warehouse. Its base type is attached afterwards through
    /// AddGrundtypToRedskap.
    /// </summary>
    public static class RedskapImport
    {
      
        /// <summary>
        /// Get Redskap
        /// </summary>
        /// <returns></returns>
        public static List<AdwRedskap> ImportRedskap(string connectionString)
        {
            //Get data from AquaDW to store in lists that can be used when import data from quaDW to KREG
            //the connection strings must be cretaed from AppSettings  in KREG.Desktop
            List<AdwRedskap> data = new List<AdwRedskap>();

            // The list always ends with a placeholder with id -1 and name "-".
            using (SqlConnection connection = new SqlConnection(connectionString))
            {
                using (SqlCommand command = new SqlCommand("SELECT RED_ID, RED_INFO, RED_REDTYP_ID, REDSKAP, RED_KOD " +
                                                            "FROM [mart].[KUL_REDSKAP_DIM]" +
                                                            "WHERE RED_ID <> -1",connection))
                {
                    try
                    {
                        connection.Open(); // Open the SQL Server connection.
                        SqlDataReader reader = command.ExecuteReader(); // Read the data from the AQUA DW.
                        //Save the data in a list.
                        while (reader.Read())
                        {
                            data.Add(new AdwRedskap
                            {
                                RedId = int.Parse(reader["RED_ID"].ToString()),
                                RedInfo = string.IsNullOrEmpty(reader["RED_INFO"].ToString()) ? null : reader["RED_INFO"].ToString(),
                                RedtypId = string.IsNullOrEmpty(reader["RED_REDTYP_ID"].ToString()) ? default(int?) : int.Parse(reader["RED_REDTYP_ID"].ToString()),
                                Redskap = string.IsNullOrEmpty(reader["REDSKAP"].ToString()) ? null : reader["REDSKAP"]?.ToString(),
                                RedKod = string.IsNullOrEmpty(reader["RED_KOD"].ToString()) ? null : reader["RED_KOD"]?.ToString(),
                                
                            });
                        }
                        reader.Close();
                        data.Add(new AdwRedskap() { RedId = -1, Redskap = "-"});

                        return data;
                    }
                    catch (SqlException ex)
                    {
                        string className = MethodBase.GetCurrentMethod()?.DeclaringType?.Name;
                        string methodName = MethodBase.GetCurrentMethod()?.Name;
                        ErrorLogger.Log(ex, className, methodName);
                        throw;
                    }
                }
            }

        }

        /// <summary>
        /// Adds Grundtyp to Redskap well according to the description in the interface documentation
        /// </summary>
        /// <param name="redskap"></param>
        /// <param name="redskaptyp"></param>
        public static void AddGrundtypToRedskap(List<AdwRedskap> redskap, List<AdwRedskaptyp> redskaptyp)
        {
            foreach (var r in redskap)
            {
                r.AdwRedskapsgrundtyp = redskaptyp.SingleOrDefault(g => g.RedtypId == r.RedtypId)?.AdwRedskapsgrundtyp;
            }
        }
    }

}
