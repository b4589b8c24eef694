/*
 * Reads species list areas from the mart view KUL_LOV_ARTLISTAOMRADE into AdwArtlistaOmrade
 * objects holding an id, an area name and info text. The -1 row is filtered out in SQL, and no
 * placeholder is added back, so the returned list never holds id -1. SQL errors are logged and
 * rethrown.
 */
using KREG.Models;
using System.Collections.Generic;
using System.Data.SqlClient;

namespace KREG.Services.ImportExport.AquaDW.LookupImports
{
    public class ArtlistaOmradeImport
    {
        public static List<AdwArtlistaOmrade> ImportArtlistaOmrade(string connectionString)
        {
            // The WHERE clause drops the -1 row at the source. This method appends nothing
            // afterwards, so that id is absent from the result.
            string sql = "SELECT ARTLISTAOMR_ID, ARTLISTAOMR_OMRADE, ARTLISTAOMR_INFO from [mart].[KUL_LOV_ARTLISTAOMRADE] where ARTLISTAOMR_ID <> -1";

            List<AdwArtlistaOmrade> adwArtListaOmrades = new List<AdwArtlistaOmrade>();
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
                            // Only the id is required. Name and info map an empty string, which is
                            // also what a NULL column gives through DBNull.ToString(), to null.
                            adwArtListaOmrades.Add(new AdwArtlistaOmrade()
                            {
                                ArtListaOmradeId = int.Parse(dataReader["ARTLISTAOMR_ID"].ToString()),
                                ArtListaOmradeNamn = string.IsNullOrEmpty(dataReader["ARTLISTAOMR_OMRADE"].ToString()) ? null : dataReader["ARTLISTAOMR_OMRADE"].ToString(),
                                ArtListaOmradeInfo = string.IsNullOrEmpty(dataReader["ARTLISTAOMR_INFO"].ToString()) ? null : dataReader["ARTLISTAOMR_INFO"].ToString()
                            });
                        }

                        dataReader.Close();
                        // The reader is closed before the list is returned, and the using blocks
                        // then dispose the command and connection.
                        return adwArtListaOmrades;
                    }
                    catch (SqlException e)
                    {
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
