/*
 * Reads every row of the mart view KUL_LOV_ARTVIKT into AdwArtvikt objects, each tying a species
 * id and an individual sample type id to a correction factor and optional info text. There is no
 * filter and no placeholder, so the list matches the view row for row and is empty when the view
 * is. A SqlException is logged with class and method name and then rethrown.
 */
using KREG.Models;
using System.Collections.Generic;
using System.Data.SqlClient;

namespace KREG.Services.ImportExport.AquaDW.LookupImports
{
    public class ArtViktImport
    {


        /// <summary>
        /// <para>Mapping AQUA to KREG, so we can compare the values</para>
        /// </summary>
        public static List<AdwArtvikt> ImportArtVikter(string connectionString)
        {

            // The database is taken from the connection string's initial catalog.
            string sql = "SELECT ARTVIKT_ID, " +
                                   "ARTVIKT_ARTBEST_ID, " +
                                   "ARTVIKT_INDPROV_ID, " +
                                   "ARTVIKT_KORREKTION, " +
                                   "ARTVIKT_INFO " +
                                "FROM [mart].[KUL_LOV_ARTVIKT]";

            var adwArtvikter = new List<AdwArtvikt>();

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
                            // ARTVIKT_ARTBEST_ID fills ArtId and ARTVIKT_INDPROV_ID fills
                            // AdwIndProvtypId. All four numeric columns are parsed with no NULL
                            // check, so each needs a value on every row. Only the info column may
                            // be NULL; it becomes null through the empty string that
                            // DBNull.ToString() returns.
                            adwArtvikter.Add(new AdwArtvikt
                            {
                                ArtviktId = int.Parse(dataReader["ARTVIKT_ID"].ToString()),
                                AdwIndProvtypId = int.Parse(dataReader["ARTVIKT_INDPROV_ID"].ToString()),
                                ArtId = int.Parse(dataReader["ARTVIKT_ARTBEST_ID"].ToString()),
                                Korrektionsfaktor = decimal.Parse(dataReader["ARTVIKT_KORREKTION"].ToString()),
                                Info = string.IsNullOrEmpty(dataReader["ARTVIKT_INFO"].ToString()) ? null : dataReader["ARTVIKT_INFO"].ToString()
                            });
                        }

                        dataReader.Close();
                        return adwArtvikter;
                    }
                    catch (SqlException e)
                    {
                        // The names are taken by reflection from this method, so the log entry
                        // still matches the method if it is renamed.
                        string callerclassname = System.Reflection.MethodBase.GetCurrentMethod()?.DeclaringType?.Name;
                        string callingmethodname = System.Reflection.MethodBase.GetCurrentMethod()?.Name;
                        ErrorLogger.Log(e, callerclassname, callingmethodname);
                        // Rethrowing after logging lets the caller handle the original exception.
                        throw;
                    }
                }
            }
        }
    }
}
