/*
 * Reads the fishery dimension rows, each with an area id, a name and a year, into AdwFiske objects
 * and appends a "-" entry with id -1. The class is not static, but its only method is static, so
 * no instance is needed.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Reflection;
using KREG.Models;

namespace KREG.Services.ImportExport.AquaDW.LookupImports
{
    public class FiskeImport
    {
        public static List<AdwFiske> ImportFiske(string connectionString)
        {
            List<AdwFiske> results = new List<AdwFiske>();

            using (SqlConnection con = new SqlConnection(connectionString))
            {
                using (SqlCommand cmd = new SqlCommand("SELECT FISKE_ID " +
                                                       ",FISKE_AREA_ID " +
                                                       ",FISKE " +
                                                       ",FISKE_AR " +
                                                       "FROM  [mart].[KUL_FISKE_DIM] " +
                                                       "WHERE FISKE_ID <> -1", con))
                {
                    try
                    {
                        con.Open();
                        SqlDataReader reader = cmd.ExecuteReader();
                        while (reader.Read())
                        {
                            // FISKE_AREA_ID and FISKE_AR are parsed without a null test, unlike
                            // the name. A NULL in either makes int.Parse throw a FormatException,
                            // which passes the SqlException handler without being logged.
                            results.Add(new AdwFiske
                            {
                                FiskeId = int.Parse(reader["FISKE_ID"].ToString()),
                                AreaId = int.Parse(reader["FISKE_AREA_ID"].ToString()),
                                FiskeNamn = String.IsNullOrEmpty(reader["FISKE"].ToString())
                                        ? null : reader["FISKE"].ToString(),
                                FiskeAr = int.Parse(reader["FISKE_AR"].ToString())
                            });
                        }

                        reader.Close();
                        // Add a custom for not choice option
                        results.Add(new AdwFiske { FiskeId = -1, FiskeNamn = "-" });
                        // The appended entry sets only the id and the name, so its area id and
                        // year keep the defaults of their types.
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
