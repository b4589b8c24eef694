using KREG.Models;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Reflection;

namespace KREG.Services.ImportExport.AquaDW.LookupImports
{
    /// <summary>
    /// Reads damage types so records can reference them, with "-" for none.
    /// </summary>
    public static class SkadetypImport
    {
        /// <summary>
        /// Returns every damage type except id -1, followed by one placeholder with id -1 and name
        /// "-".
        /// </summary>
        public static List<AdwSkadetyp> ImportSkadetyp(string connectionString)
        {
            //Get data from AquaDW to store in lists that can be used when import data from quaDW to KREG
            //the connection strings must be cretaed from AppSettings  in KREG.Desktop
            List<AdwSkadetyp> data = new List<AdwSkadetyp>();

            using (SqlConnection connection = new SqlConnection(connectionString))
            {
                // The -1 row is filtered out so the placeholder added below is the only entry with
                // that id.
                using (SqlCommand command = new SqlCommand("SELECT SKTYP_ID, SKTYP_NAMN, SKTYP_INFO " +
                                                            "FROM [mart].[KUL_LOV_SKADETYP]" +
                                                            "WHERE SKTYP_ID <> -1", connection))
                {
                    try
                    {
                        connection.Open(); // Open the SQL Server connection.
                        SqlDataReader reader = command.ExecuteReader(); // Read the data from the AQUA DW.
                                                                        //Save the data in a list.
                        while (reader.Read())
                        {
                            data.Add(new AdwSkadetyp
                            {
                                SktypId = int.Parse(reader["SKTYP_ID"].ToString()),
                                SktypNamn = string.IsNullOrEmpty(reader["SKTYP_NAMN"].ToString()) ? null : reader["SKTYP_NAMN"].ToString(),
                                SktypInfo = string.IsNullOrEmpty(reader["SKTYP_INFO"].ToString()) ? null : reader["SKTYP_INFO"].ToString()
                            });
                        }
                        reader.Close();
                        // The placeholder is appended last, even when the query returns no rows.
                        data.Add(new AdwSkadetyp() { SktypId = -1, SktypNamn = "-" });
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
