/*
 * Loads the catch-area dimension rows into AdwFangstomrade objects, each carrying the id of the
 * area it belongs to, and appends a "-" entry with id -1. AddAreaToFangstomrade then links each
 * catch area to its AdwArea object by that id. It therefore needs both lists already loaded,
 * normally from ImportFangstomrade and AreaImport.ImportArea.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.SqlClient;
using System.Reflection;
using KREG.Models;

namespace KREG.Services.ImportExport.AquaDW.LookupImports
{
    public static class FangstOmradeImport
    {
        public static List<AdwFangstomrade> ImportFangstomrade(string connectionString)
        {
            List<AdwFangstomrade> results = new List<AdwFangstomrade>();

            using (SqlConnection con = new SqlConnection(connectionString))
            {
                using (SqlCommand cmd = new SqlCommand("SELECT " +
                                                       "FANGOMR_ID, " +
                                                       "FANGOMR_NAMN, " +
                                                       "AREA_ID " +
                                                       "FROM  [mart].[KUL_FANGSTOMRADE_DIM]" +
                                                       "WHERE FANGOMR_ID <> -1", con))
                {
                    try
                    {
                        con.Open();
                        SqlDataReader reader = cmd.ExecuteReader();
                        while (reader.Read())
                        {
                            // AREA_ID may be NULL, which gives an AreaId of null, while a NULL
                            // FANGOMR_ID makes int.Parse throw.
                            results.Add(new AdwFangstomrade
                            {
                                FangomrId = int.Parse(reader["FANGOMR_ID"].ToString()),
                                FangomrNamn = String.IsNullOrEmpty(reader["FANGOMR_NAMN"].ToString())
                                        ? null : reader["FANGOMR_NAMN"].ToString(),
                                AreaId = String.IsNullOrEmpty(reader["AREA_ID"].ToString())
                                        ? (int?)null : int.Parse(reader["AREA_ID"]?.ToString()),
                            });
                        }

                        reader.Close();
                        // Add a custom for not choice option
                        results.Add(new AdwFangstomrade { FangomrId = -1, FangomrNamn = "-" });
                        return results;
                    }
                    catch (SqlException e)
                    {
                        var className = MethodBase.GetCurrentMethod()?.DeclaringType?.Name;
                        var method = MethodBase.GetCurrentMethod()?.Name;
                        ErrorLogger.Log(e, className, method);
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// For each catch area, SingleOrDefault finds the area with the same id. A null AreaId, or
        /// an id with no match, leaves AdwArea null, and two areas sharing an id throw
        /// InvalidOperationException. A row with AREA_ID -1, which the query does not exclude,
        /// links to the "-" entry that ImportArea appends.
        /// </summary>
        public static void AddAreaToFangstomrade(List<AdwFangstomrade> fangstomrade, List<AdwArea> area)
        {
            foreach (var fangstomrad in fangstomrade)
            {
                fangstomrad.AdwArea =
                    area.SingleOrDefault(a => a.AreaId == fangstomrad.AreaId);
            }
        }
    }
}
