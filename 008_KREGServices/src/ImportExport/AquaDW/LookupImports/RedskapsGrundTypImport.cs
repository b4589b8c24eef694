using KREG.Models;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Reflection;

namespace KREG.Services.ImportExport.AquaDW.LookupImports
{
    /// <summary>
    /// Reads gear base types. Runs before AddGrundtypToRedskaptyp, which needs this list.
    /// </summary>
    public static class RedskapsGrundTypImport
    {

        /// <summary>
        /// Get Redskapsgrundtyp
        /// </summary>
        /// <returns></returns>
        public static List<AdwRedskapsgrundtyp> ImportRedskapsgrundTyp(string connectionString)
        {
            //Get data from AquaDW to store in lists that can be used when import data from quaDW to KREG
            //the connection strings must be cretaed from AppSettings  in KREG.Desktop
            List<AdwRedskapsgrundtyp> data = new List<AdwRedskapsgrundtyp>();

            using (SqlConnection connection = new SqlConnection(connectionString))
            {
                // The -1 row is filtered out so the placeholder added below is the only entry with
                // that id.
                using (SqlCommand command = new SqlCommand("SELECT REDGRTYP_ID, REDGRTYP_NAMN, REDGRTYP_INFO " +
                                                            "FROM  [mart].[KUL_LOV_REDSKAPSGRUNDTYP]" +
                                                            "WHERE REDGRTYP_ID <> -1", connection))
                {
                    try
                    {
                        connection.Open(); // Open the SQL Server connection.
                        SqlDataReader reader = command.ExecuteReader(); // Read the data from the AQUA DW.
                        //Save the data in a list.
                        while (reader.Read())
                        {
                            data.Add(new AdwRedskapsgrundtyp
                            {
                                RedgrtypId = int.Parse(reader["REDGRTYP_ID"].ToString()),
                                RedgrtypNamn = string.IsNullOrEmpty(reader["REDGRTYP_NAMN"].ToString()) ? null : reader["REDGRTYP_NAMN"].ToString(),
                                RedgrtypInfo = string.IsNullOrEmpty(reader["REDGRTYP_INFO"].ToString()) ? null : reader["REDGRTYP_INFO"].ToString(),
                            });
                        }
                        reader.Close();
                        // The placeholder is appended even when the table is empty, so the list is
                        // never empty.
                        data.Add(new AdwRedskapsgrundtyp() {RedgrtypId = -1, RedgrtypNamn = "-" });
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

    }
}
