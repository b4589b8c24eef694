/*
 * Loads gear types from the AquaDW mart into AdwRedskaptyp objects and then links each one to its
 * base type. ImportRedskaptyp returns every row except id -1, plus a trailing placeholder with id
 * -1 and name "-". AddGrundtypToRedskaptyp then fills AdwRedskapsgrundtyp from a list such as the
 * one ImportRedskapsgrundTyp returns. That link must be made before
 * RedskapImport.AddGrundtypToRedskap runs, because that method copies it from the gear type onto
 * each gear item.
 */
using KREG.Models;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Reflection;

namespace KREG.Services.ImportExport.AquaDW.LookupImports
{
    public static class RedskapTypImport
    {

  
        /// <summary>
        /// Get Redskaptyp
        /// </summary>
        /// <returns></returns>
        public static List<AdwRedskaptyp> ImportRedskaptyp(string connectionString)
        {
            //Get data from AquaDW to store in lists that can be used when import data from quaDW to KREG
            //the connection strings must be cretaed from AppSettings  in KREG.Desktop
            List<AdwRedskaptyp> data = new List<AdwRedskaptyp>();
       
            using (SqlConnection connection = new SqlConnection(connectionString))
            {
                using (SqlCommand command = new SqlCommand("SELECT REDTYP_ID, REDTYP_NAMN, REDTYP_INFO, REDGRTYP_ID " +
                                                            "FROM  [mart].[KUL_REDSKAPTYP_DIM]" +
                                                            "WHERE REDTYP_ID <> -1", connection))
                {
                    try
                    {
                        connection.Open(); // Open the SQL Server connection.
                        SqlDataReader reader = command.ExecuteReader(); // Read the data from the AQUA DW.
                        //Save the data in a list.
                        while (reader.Read())
                        {
                            // REDGRTYP_ID may be DBNull, which ToString turns into an empty string
                            // and which becomes a null RedgrtypId here. REDTYP_ID is parsed
                            // without that check.
                            data.Add(new AdwRedskaptyp
                            {
                                RedtypId = int.Parse(reader["REDTYP_ID"].ToString()),
                                RedtypNamn = string.IsNullOrEmpty(reader["REDTYP_NAMN"].ToString()) ? null : reader["REDTYP_NAMN"].ToString(),
                                RedtypInfo = string.IsNullOrEmpty(reader["REDTYP_INFO"].ToString()) ? null : reader["REDTYP_INFO"]?.ToString(),
                                RedgrtypId = string.IsNullOrEmpty(reader["REDGRTYP_ID"].ToString()) ? default(int?) : int.Parse(reader["REDGRTYP_ID"].ToString()),
                            });
                        }
                        reader.Close();
                        // The placeholder leaves RedgrtypId null, so the linking step gives it no
                        // base type.
                        data.Add(new AdwRedskaptyp() { RedtypId = -1, RedtypNamn = "-"});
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

        public static void AddGrundtypToRedskaptyp(List<AdwRedskaptyp> rtyp, List<AdwRedskapsgrundtyp> grundtyp)
        {
            foreach (var r in rtyp)
            {
                // SingleOrDefault gives null when no base type matches and throws
                // InvalidOperationException if two share the id. A null RedgrtypId matches none of
                // the base types read by ImportRedskapsgrundTyp, because each of those has an id
                // set. A RedgrtypId of 3 picks the base type with id 3.
                r.AdwRedskapsgrundtyp = grundtyp.SingleOrDefault(g => g.RedgrtypId == r.RedgrtypId);
            }
        }

    }
}
