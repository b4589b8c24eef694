using KREG.Models;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Reflection;

namespace KREG.Services.ImportExport.AquaDW.LookupImports
{
    /// <summary>
    /// Reads roles, which PersonImport.AddRollToPerson assigns to people.
    /// </summary>
    public static class RollImport
    {

    
        /// <summary>
        /// Get Roll
        /// </summary>
        /// <returns></returns>
        public static List<AdwRoll> ImportRoll(string connectionString)
        {
            //Get data from AquaDW to store in lists that can be used when import data from quaDW to KREG
            //the connection strings must be cretaed from AppSettings  in KREG.Desktop
            List<AdwRoll> data = new List<AdwRoll>();

            // The list is looked up by id with SingleOrDefault, so a duplicate ROLL_ID would make
            // role assignment throw.
            using (SqlConnection connection = new SqlConnection(connectionString))
            {
                using (SqlCommand command = new SqlCommand("SELECT ROLL_ID, ROLL_NAMN, ROLL_INFO " +
                                                            "FROM  [mart].[KUL_ROLL_DIM]", connection))
                {
                    try
                    {
                        connection.Open(); // Open the SQL Server connection.
                        SqlDataReader reader = command.ExecuteReader(); // Read the data from the AQUA DW.
                        //Save the data in a list.
                        while (reader.Read())
                        {
                            data.Add(new AdwRoll
                            {
                                RollId = int.Parse(reader["ROLL_ID"].ToString()),
                                RollNamn = string.IsNullOrEmpty(reader["ROLL_NAMN"].ToString()) ? null : reader["ROLL_NAMN"].ToString(),
                                RollInfo = string.IsNullOrEmpty(reader["ROLL_INFO"].ToString()) ? null : reader["ROLL_INFO"]?.ToString(),
                            });
                        }
                        reader.Close();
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
