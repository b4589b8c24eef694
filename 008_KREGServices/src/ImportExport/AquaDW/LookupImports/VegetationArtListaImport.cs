/*
 * Reads the entries of the mart view KUL_LOV_VEGARTLISTA into AdwVegetationArtLista objects, each
 * placing a vegetation species in a species list area at a list number. The query has no filter
 * and no placeholder is appended, so the result mirrors the view. SQL errors are logged with class
 * and method name and rethrown.
 */
using KREG.Models;
using System.Collections.Generic;
using System.Data.SqlClient;

namespace KREG.Services.ImportExport.AquaDW.LookupImports
{
    public class VegetationArtListaImport
    {
        public static List<AdwVegetationArtLista> ImportVegetationArtlista(string connectionString)
        {
            // Each piece after the first starts with a space, so the concatenated columns and the
            // from keyword stay separated.
            string sql = "SELECT VEGARTLISTA_ID," +
                                " VEGARTLISTA_VEGART_ID," +
                                " VEGARTLISTA_VEGARTLISTAOMR_ID," +
                                " VEGARTLISTA_LISTNR" +
                         " from [mart].[KUL_LOV_VEGARTLISTA]";

            List<AdwVegetationArtLista> adwVegetationArtLista = new List<AdwVegetationArtLista>();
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
                            // The three ids are parsed as integers and VEGARTLISTA_LISTNR as a
                            // decimal, all without a NULL check, so every column must hold a value
                            // on every row. An empty value makes Parse throw a FormatException,
                            // which the SqlException handler does not catch.
                            adwVegetationArtLista.Add(
                                new AdwVegetationArtLista
                                {
                                    Id = int.Parse(dataReader["VEGARTLISTA_ID"].ToString()),
                                    VegArtId = int.Parse(dataReader["VEGARTLISTA_VEGART_ID"].ToString()),
                                    VegArtListaOmradeId = int.Parse(dataReader["VEGARTLISTA_VEGARTLISTAOMR_ID"].ToString()),
                                    ListNr = decimal.Parse(dataReader["VEGARTLISTA_LISTNR"].ToString()),
                                });
                        }

                        dataReader.Close();
                        // Closing the reader before returning frees the connection, which the
                        // enclosing using then disposes.
                        return adwVegetationArtLista;
                    }
                    catch (SqlException e)
                    {
                        // ErrorLogger gets this method's class and name, found by reflection, and
                        // the exception is then rethrown.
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
