/*
 * Reads vegetation species from the mart dimension view KUL_VEGETATIONART_DIM into
 * AdwVegetationArt objects with Swedish and Latin names, an optional class id and the class Latin
 * name. The -1 row is filtered out in SQL, and one placeholder with id -1 and name "-" is appended
 * after the rows. A SqlException is logged with class and method name and rethrown.
 */
using KREG.Models;
using System.Collections.Generic;
using System.Data.SqlClient;

namespace KREG.Services.ImportExport.AquaDW.LookupImports
{
    public static class VegetationArtImport
    {
        public static List<AdwVegetationArt> ImportVegetationArt(string connectionString)
        {
            // KLASS_LATIN is read from the same view as the species columns. Excluding -1 here
            // keeps the placeholder added later as the only entry with that id.
            string sql = "SELECT VEGART_ID, " +
                                 "VEGART_KLASS_ID, " +
                                 "VEGART_LATIN, " +
                                 "VEGART_NAMN, " +
                                 "KLASS_LATIN " +
                         "FROM [mart].[KUL_VEGETATIONART_DIM] " +
                         "WHERE VEGART_ID <> -1";

            List<AdwVegetationArt> adwVegetationArt = new List<AdwVegetationArt>();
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
                            // VEGART_LATIN fills NamnLatin and VEGART_NAMN fills Namn. KlassId is
                            // a nullable int, so an empty class id gives null while "4" gives 4.
                            // Text columns turn a NULL, which ToString renders as an empty string,
                            // into null.
                            adwVegetationArt.Add(
                                new AdwVegetationArt
                                {
                                    Id = int.Parse(dataReader["VEGART_ID"].ToString()),
                                    Namn = string.IsNullOrEmpty(dataReader["VEGART_NAMN"].ToString()) ? null : dataReader["VEGART_NAMN"].ToString(),
                                    NamnLatin = string.IsNullOrEmpty(dataReader["VEGART_LATIN"].ToString()) ? null : dataReader["VEGART_LATIN"].ToString(),
                                    KlassId = string.IsNullOrEmpty(dataReader["VEGART_KLASS_ID"].ToString()) ? (int?) null : int.Parse(dataReader["VEGART_KLASS_ID"].ToString()),
                                    KlassLatin = string.IsNullOrEmpty(dataReader["KLASS_LATIN"].ToString()) ? null : dataReader["KLASS_LATIN"].ToString(),
                                });
                        }

                        dataReader.Close();
                        // The placeholder sets only Id and Namn. NamnLatin, KlassId and KlassLatin
                        // stay null, so code reading those fields must allow for that on the last
                        // entry.
                        adwVegetationArt.Add(new AdwVegetationArt { Id = -1, Namn = "-" });
                        return adwVegetationArt;
                    }
                    catch (SqlException e)
                    {
                        // The class and method names for the log come from reflection inside the
                        // catch.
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
