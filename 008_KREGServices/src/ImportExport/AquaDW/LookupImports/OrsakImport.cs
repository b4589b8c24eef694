using KREG.Models;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Reflection;

namespace KREG.Services.ImportExport.AquaDW.LookupImports
{
    /// <summary>
    /// Reads reasons from the warehouse and adds a "-" placeholder so records can reference an
    /// empty reason.
    /// </summary>
    public static class OrsakImport
    {
        /// <summary>
        /// Returns every reason except id -1, followed by one placeholder with id -1 and name "-".
        /// </summary>
        public static List<AdwOrsak> ImportOrsak(string connectionString)
        {
            //Get data from AquaDW to store in lists that can be used when import data from quaDW to KREG
            //the connection strings must be cretaed from AppSettings  in KREG.Desktop
            List<AdwOrsak> data = new List<AdwOrsak>();

            using (SqlConnection connection = new SqlConnection(connectionString))
            {
                // The -1 row is filtered out so the placeholder added below is the only entry with
                // that id.
                using (SqlCommand command = new SqlCommand("SELECT ORS_ID, ORS_NAMN, ORS_INFO " +
                                                            "FROM [mart].[KUL_LOV_ORSAK]" +
                                                            "WHERE ORS_ID <> -1", connection))
                {
                    try
                    {
                        connection.Open(); // Open the SQL Server connection.
                        SqlDataReader reader = command.ExecuteReader(); // Read the data from the AQUA DW.
                        //Save the data in a list.
                        while (reader.Read())
                        {
                            data.Add(new AdwOrsak
                            {
                                OrsId = int.Parse(reader["ORS_ID"].ToString()),
                                OrsNamn = string.IsNullOrEmpty(reader["ORS_NAMN"].ToString()) ? null : reader["ORS_NAMN"].ToString(),
                                OrsInfo = string.IsNullOrEmpty(reader["ORS_INFO"].ToString()) ? null : reader["ORS_INFO"].ToString(),
                            });
                        }
                        reader.Close();
                        // The placeholder goes in last, after the reader is closed, and is present
                        // even when no rows were read.
                        data.Add(new AdwOrsak() { OrsId = -1, OrsNamn = "-" });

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
