/*
 * Reads every environmental data type row except id -1 from the AquaDW mart, joined to its
 * category table, into a list of AdwOmgivningsdatatyp and appends one placeholder with id -1 and
 * name "-". The caller supplies the connection string, and the method opens, reads and closes the
 * connection itself, so it needs no earlier call. SQL errors are logged with the class and method
 * name and then rethrown.
 */
using KREG.Models;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Reflection;
using KREG.Common.Enums;

namespace KREG.Services.ImportExport.AquaDW.LookupImports
{
    public static class OmgivningsdatatypImport
    {

        public static List<AdwOmgivningsdatatyp> ImportOmgivningsdatatyp(string connectionString)
        {
            //Get data from AquaDW to store in lists that can be used when import data from quaDW to KREG
            //the connection strings must be cretaed from AppSettings  in KREG.Desktop
            List<AdwOmgivningsdatatyp> data = new List<AdwOmgivningsdatatyp>();

            using (SqlConnection connection = new SqlConnection(connectionString))
            {
                // The inner join drops any type whose OMGDTYP_OMGDTYPINDEL_ID has no row in the
                // category table. The -1 filter keeps the warehouse's own -1 row out, so only the
                // placeholder added below carries that id.
                using (SqlCommand command = new SqlCommand("SELECT OMGDTYP_ID, OMGDTYP_NAMN, OMGDTYP_INFO, OMGDTYP_ENHET, OMGDTYP_MINVARDE" +
                                                           " ,OMGDTYP_MAXVARDE, OMGDTYP_SORTERING, omgKategori.OMGDTYPINDEL_NAMN, omgKategori.OMGDTYPINDEL_ID " +
                                                            "FROM [mart].[KUL_LOV_OMGIVNINGSDATATYP] omgDataTyp inner join [mart].[KUL_LOV_OMGIVNINGSDATATYPINDELNING] omgKategori " +
                                                                "on omgDataTyp.OMGDTYP_OMGDTYPINDEL_ID = omgKategori.OMGDTYPINDEL_ID " +
                                                            "WHERE OMGDTYP_ID <> -1", connection))
                {
                    try
                    {
                        connection.Open(); // Open the SQL Server connection.
                        SqlDataReader reader = command.ExecuteReader(); // Read the data from the AQUA DW.
                        //Save the data in a list.
                        while (reader.Read())
                        {
                            // ToString turns a DBNull column into an empty string, so
                            // IsNullOrEmpty maps both DBNull and empty text to null. The two ids
                            // are parsed without that check, and the category id is cast straight
                            // to EnvironmentalCategory without checking that it names a defined
                            // member.
                            data.Add(new AdwOmgivningsdatatyp
                            {
                                OmgdtypId = int.Parse(reader["OMGDTYP_ID"].ToString()),
                                OmgdtypNamn = string.IsNullOrEmpty(reader["OMGDTYP_NAMN"].ToString()) ? null : reader["OMGDTYP_NAMN"].ToString(),
                                OmgdtypInfo = string.IsNullOrEmpty(reader["OMGDTYP_INFO"].ToString()) ? null : reader["OMGDTYP_INFO"].ToString(),
                                OmgdtypEnhet = string.IsNullOrEmpty(reader["OMGDTYP_ENHET"].ToString()) ? null : reader["OMGDTYP_ENHET"].ToString(),
                                MinVarde = string.IsNullOrEmpty(reader["OMGDTYP_MINVARDE"].ToString()) ?  default(decimal?): decimal.Parse(reader["OMGDTYP_MINVARDE"].ToString()),
                                MaxVarde = string.IsNullOrEmpty(reader["OMGDTYP_MAXVARDE"].ToString()) ?  default(decimal?): decimal.Parse(reader["OMGDTYP_MAXVARDE"].ToString()),
                                OmgKategori = (EnvironmentalCategory)int.Parse(reader["OMGDTYPINDEL_ID"].ToString()),
                                Sortering = string.IsNullOrEmpty(reader["OMGDTYP_SORTERING"].ToString()) ? default(int?): int.Parse(reader["OMGDTYP_SORTERING"].ToString()),
                  
                            });
                        }
                        reader.Close();
                        // The placeholder is added after the loop, so on success it is always
                        // last: three warehouse rows give a list of four. Its category is left at
                        // the enum's zero value.
                        data.Add(new AdwOmgivningsdatatyp() { OmgdtypId = -1, OmgdtypNamn = "-" });
                        return data;
                    }
                    catch (SqlException ex)
                    {
                        string className = MethodBase.GetCurrentMethod()?.DeclaringType?.Name;
                        string methodName = MethodBase.GetCurrentMethod()?.Name;
                        // Only SqlException reaches this handler; a FormatException from int.Parse
                        // or decimal.Parse leaves the method without being logged.
                        ErrorLogger.Log(ex, className, methodName);
                        throw;
                    }
                }
            }

        }

    }
}
