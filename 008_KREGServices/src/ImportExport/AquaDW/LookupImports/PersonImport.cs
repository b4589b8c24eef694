using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Reflection;
using KREG.Models;

namespace KREG.Services.ImportExport.AquaDW.LookupImports
{
    /// <summary>
    /// Reads people from the warehouse and links each one to their roles.
    /// </summary>
    public static class PersonImport
    {
        /// <summary>
        /// Returns the people with a non-null id other than -1, plus a placeholder with id -1 and
        /// first name "-".
        /// </summary>
        public static List<AdwPerson> ImportPerson(string connectionString)
        {
            //Get data from AquaDW to store in lists that can be used when import data from quaDW to KREG
            //the connection strings must be cretaed from AppSettings  in KREG.Desktop
            List<AdwPerson> data = new List<AdwPerson>();

            using (SqlConnection connection = new SqlConnection(connectionString))
            {
                //The user must be present in the imported table also. If som user is deleted or disabled the user may not be present in the table and the verificat
                //import will fail.
                using (SqlCommand command = new SqlCommand("SELECT PERS_ID, PERS_FNAMN, PERS_ENAMN, PERS_ANVID, PERS_TILLGANGLIG " +
                                                            "FROM [mart].[KUL_PERSON_DIM]"+
                                                            "WHERE PERS_ID IS NOT NULL AND PERS_ID <> -1", connection))
                {
                    try
                    {
                        connection.Open(); // Open the SQL Server connection.
                        SqlDataReader reader = command.ExecuteReader(); // Read the data from the AQUA DW.
                        //Save the data in a list.
                        while (reader.Read())
                        {
                            // PERS_TILLGANGLIG is kept as text; an empty value becomes null.
                            data.Add(new AdwPerson
                            {
                                PersId = int.Parse(reader["PERS_ID"].ToString()),
                                PersFnamn = string.IsNullOrEmpty(reader["PERS_FNAMN"].ToString()) ? null : reader["PERS_FNAMN"].ToString(),
                                PersEnamn = string.IsNullOrEmpty(reader["PERS_ENAMN"].ToString()) ? null : reader["PERS_ENAMN"].ToString(),
                                PersAnvid = string.IsNullOrEmpty(reader["PERS_ANVID"].ToString()) ? null : reader["PERS_ANVID"].ToString(),
                                Tillganglig = string.IsNullOrEmpty(reader["PERS_TILLGANGLIG"].ToString()) ? null : reader["PERS_TILLGANGLIG"].ToString()
                            }) ;
                        }
                        reader.Close();
                        data.Add(new AdwPerson() { PersId = -1, PersFnamn = "-" });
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
        /// Get the roll (function) of a person
        /// </summary>
        /// <param name="connectionString"></param>
        /// <param name="person"></param>
        /// <param name="roll"></param>
        public static void AddRollToPerson(string connectionString, List<AdwPerson> person ,List<AdwRoll> roll)
        {

            using (SqlConnection connection = new SqlConnection(connectionString))
            {

                // This reads the isa tables, not the mart tables that ImportPerson uses, so the
                // two may not hold the same set of people.
                using (SqlCommand command = new SqlCommand("SELECT ROLLPERS_PERS_ID, ROLLPERS_ROLL_ID, PERS_ID FROM isa.KUL_ROLLPERSON_ISA \r\n" +
                                            "                  JOIN isa.KUL_PERSON_ISA ON PERS_ID = ROLLPERS_PERS_ID", connection))
                {
               
                    try
                    {
                        connection.Open(); // Open the SQL Server connection.
                        SqlDataReader reader = command.ExecuteReader(); // Read the data from the AQUA DW.
                                                                        //Save the data in a list.               
                        while (reader.Read())
                        {                                                         
                            // SingleOrDefault throws if the list holds two people with the same
                            // id, or two roles with the same id. The OrderBy does not change which
                            // person is found.
                            person.OrderBy(p => p.PersId).SingleOrDefault(p => p.PersId == int.Parse(reader["PERS_ID"].ToString()))?
                                                                                    .AdwRolls.Add(roll.SingleOrDefault(r => r.RollId == int.Parse(reader["ROLLPERS_ROLL_ID"].ToString())));
                        }
                        reader.Close();
                        return;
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
