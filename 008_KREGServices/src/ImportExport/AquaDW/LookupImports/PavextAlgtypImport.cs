/*
 * Reads the lookup rows of the mart view KUL_LOV_PAVAXTALGTYP into AdwPavextAlgtyp objects with an
 * optional numeric code, a name and info text. The -1 row is filtered out in SQL, and a single
 * placeholder with id -1 and name "-" is appended once reading ends. A SqlException is logged with
 * class and method name, then rethrown.
 */
using KREG.Models;
using System.Collections.Generic;
using System.Data.SqlClient;

namespace KREG.Services.ImportExport.AquaDW.LookupImports
{
    public static class PavextAlgtypImport
    {
        public static List<AdwPavextAlgtyp> ImportPavextAlgtyp(string connectionString)
        {
            // Leading spaces on each column piece keep the concatenated column list separated.
            // T-SQL keywords are not case sensitive, so the mixed-case WHere is accepted.
            string sql = "SELECT PAVAXALGTYP_ID," +
                               " PAVAXALGTYP_KOD," +
                               " PAVAXALGTYP_NAMN," +
                               " PAVAXALGTYP_INFO " +
                         "FROM [mart].[KUL_LOV_PAVAXTALGTYP] " +
                         "WHere PAVAXALGTYP_ID <> -1";

            List<AdwPavextAlgtyp> adwPavextAlgtyp = new List<AdwPavextAlgtyp>();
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
                            // Kod is a nullable int: a NULL or empty PAVAXALGTYP_KOD gives null,
                            // and "12" gives 12. The id must always be an integer, since it is
                            // parsed without a check.
                            adwPavextAlgtyp.Add(
                                new AdwPavextAlgtyp
                                {
                                    Id = int.Parse(dataReader["PAVAXALGTYP_ID"].ToString()),
                                    Kod = string.IsNullOrEmpty(dataReader["PAVAXALGTYP_KOD"].ToString()) ? (int?)null : int.Parse(dataReader["PAVAXALGTYP_KOD"].ToString()),
                                    Namn = string.IsNullOrEmpty(dataReader["PAVAXALGTYP_NAMN"].ToString()) ? null : dataReader["PAVAXALGTYP_NAMN"].ToString(),
                                    Info = string.IsNullOrEmpty(dataReader["PAVAXALGTYP_INFO"].ToString()) ? null : dataReader["PAVAXALGTYP_INFO"].ToString(),
                                });

                        }

                        dataReader.Close();
                        // Appended after the reader closes, so two rows read give three items, the
                        // last with id -1 and Kod left null.
                        adwPavextAlgtyp.Add(new AdwPavextAlgtyp { Id = -1, Namn = "-" });
                        return adwPavextAlgtyp;
                    }
                    catch (SqlException ex)
                    {
                        // ErrorLogger gets the exception plus this method's class and name, found
                        // by reflection, and the exception is then rethrown unchanged.
                        string callerclassname = System.Reflection.MethodBase.GetCurrentMethod()?.DeclaringType?.Name;
                        string callingmethodname = System.Reflection.MethodBase.GetCurrentMethod()?.Name;
                        ErrorLogger.Log(ex, callerclassname, callingmethodname);
                        throw;
                    }
                }
            }
        }
    }
}
