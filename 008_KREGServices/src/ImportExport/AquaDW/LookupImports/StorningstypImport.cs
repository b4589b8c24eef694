/*
 * Loads every AdwStorningstyp row except id -1 from the mart lookup table and maps empty or NULL
 * text columns to null. It then appends a placeholder with id -1 and name "-" as the last entry.
 * SQL errors are logged with class and method name and then rethrown.
 */
using KREG.Models;
using System.Collections.Generic;
using System.Data.SqlClient;

namespace KREG.Services.ImportExport.AquaDW.LookupImports
{
    public static class StorningstypImport
    { 
        //Lista med alla störningstyper
        public static List<AdwStorningstyp> ImportStorningstyp(string connectionString)
        {
            List<AdwStorningstyp> storningstyp = new List<AdwStorningstyp>();
            // Id -1 is excluded in SQL, so the placeholder added after the loop is the only -1
            // entry.
            const string queryString = "SELECT STORNTYP_ID, STORNTYP_NAMN, STORNTYP_INFO, STORNTYP_REDDETNIVA " +
                                       "FROM [mart].[KUL_LOV_STORNINGSTYP]" +
                                       "WHERE STORNTYP_ID <> -1";

            using SqlConnection conn = new SqlConnection(connectionString);
            using SqlCommand comm = new SqlCommand(queryString, conn);
            try
            {
                conn.Open();
                SqlDataReader dataReader = comm.ExecuteReader();

                while (dataReader.Read())
                {
                    // A NULL column reads back as an empty string through DBNull.ToString, so the
                    // IsNullOrEmpty checks store null for it. STORNTYP_ID is parsed without a
                    // check, and a NULL or non-numeric value throws FormatException, which the
                    // handler below does not log.
                    storningstyp.Add(new AdwStorningstyp
                    {
                        StorntypId = int.Parse(dataReader["STORNTYP_ID"].ToString()),
                        StorntypNamn = string.IsNullOrEmpty(dataReader["STORNTYP_NAMN"].ToString()) ? null : dataReader["STORNTYP_NAMN"].ToString(),
                        StorntypInfo = string.IsNullOrEmpty(dataReader["STORNTYP_INFO"].ToString()) ? null : dataReader["STORNTYP_INFO"].ToString(),
                        StorntypReddetniva = string.IsNullOrEmpty(dataReader["STORNTYP_REDDETNIVA"].ToString()) ? null : dataReader["STORNTYP_REDDETNIVA"].ToString()
                    });
                }

                dataReader.Close();

                // The placeholder is added even when no rows came back, which gives a one-item
                // list.
                storningstyp.Add(new AdwStorningstyp { StorntypId = -1, StorntypNamn = "-" });

                return storningstyp;
            }
            catch (SqlException ex)
            {
                string className = System.Reflection.MethodBase.GetCurrentMethod()?.DeclaringType?.Name;
                string methodName = System.Reflection.MethodBase.GetCurrentMethod()?.Name;
                ErrorLogger.Log(ex, className, methodName);
                throw;
            }
        }
    }
}
