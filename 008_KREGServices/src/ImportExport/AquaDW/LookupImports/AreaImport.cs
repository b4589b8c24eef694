/*
 * Reads the area dimension table from the warehouse into a list of AdwArea objects, one per row
 * except the row with id -1, and then appends its own -1 entry named "-" at the end. Empty text
 * columns become null. The list is built over one connection, which the using blocks close whether
 * the read succeeds or fails.
 */
using KREG.Models;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Reflection;

namespace KREG.Services.ImportExport.AquaDW.LookupImports
{
    public static class AreaImport
    {
        public static List<AdwArea> ImportArea(string connectionString)
        {
            List<AdwArea> results = new List<AdwArea>();

            using (SqlConnection con = new SqlConnection(connectionString))
            {
                using (SqlCommand cmd = new SqlCommand("SELECT " +
                                                       "AREA_ID, " +
                                                       "AREA, " +
                                                       "AREA_KOD " +
                                                       "FROM [mart].[KUL_AREA_DIM]" +
                                                       "WHERE AREA_ID <> -1", con))
                {
                    try
                    {
                        con.Open();
                        SqlDataReader reader = cmd.ExecuteReader();
                        while (reader.Read())
                        {
                            // A NULL column reads back as DBNull, whose ToString is empty, so the
                            // IsNullOrEmpty test turns both NULL and an empty string into null.
                            // AREA_ID has no such test, so a NULL id makes int.Parse throw a
                            // FormatException, which the SqlException handler does not catch.
                            results.Add(new AdwArea
                            {
                                AreaId = int.Parse(reader["AREA_ID"].ToString()),
                                AreaNamn = String.IsNullOrEmpty(reader["AREA"].ToString())
                                        ? null : reader["AREA"].ToString(),
                                AreaKod = String.IsNullOrEmpty(reader["AREA_KOD"].ToString())
                                        ? null : reader["AREA_KOD"].ToString()
                            });
                        }

                        reader.Close();
                        // Add a custom for not choice option
                        results.Add(new AdwArea { AreaId = -1, AreaNamn = "-" });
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
    }
}
