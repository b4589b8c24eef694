/*
 * Loads the rows of the mart view KUL_LOV_ARTLISTA as AdwArtlista objects, each linking a species
 * to a species list area together with a sort position. The query has no filter and no placeholder
 * is added, so an empty view gives an empty list. SQL errors are logged with class and method name
 * and rethrown.
 */
using KREG.Models;
using System.Collections.Generic;
using System.Data.SqlClient;

namespace KREG.Services.ImportExport.AquaDW.LookupImports
{
    public class ArtlistaImport
    {

        public static List<AdwArtlista> ImportArtlista(string connectionString)
        {
            string sql = "SELECT ARTLISTA_ID, ARTLISTA_ART_ID, ARTLISTA_ARTLISTAOMR_ID, ARTLISTA_LISTNR FROM [mart].[KUL_LOV_ARTLISTA]";

            List<AdwArtlista> adwsArtlista = new List<AdwArtlista>();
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
                            // ARTLISTA_ART_ID feeds ArtbestId and ARTLISTA_LISTNR feeds
                            // ArtlistaSortering. Every column is parsed as an integer, so a NULL
                            // in any of them throws a FormatException that the SqlException
                            // handler below does not catch.
                            adwsArtlista.Add(new AdwArtlista()
                            {
                                ArtlistaId = int.Parse(dataReader["ARTLISTA_ID"].ToString()),
                                AdwArtlistaOmradeId = int.Parse(dataReader["ARTLISTA_ARTLISTAOMR_ID"].ToString()),
                                ArtbestId = int.Parse(dataReader["ARTLISTA_ART_ID"].ToString()),
                                ArtlistaSortering = int.Parse(dataReader["ARTLISTA_LISTNR"].ToString())
                            });
                        }

                        dataReader.Close();
                        return adwsArtlista;
                    }
                    catch (SqlException e)
                    {
                        // Class and method names come from reflection inside the catch and are
                        // passed to ErrorLogger along with the exception.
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
