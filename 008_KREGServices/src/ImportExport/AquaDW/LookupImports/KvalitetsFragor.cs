/*
 * Reads the rows of [mart].[KUL_LOV_KVALITETSFRAGOR] into Models.AdwKvalitetsFragor objects. The
 * query orders by KVALITETFRAGOR_NR, the same number stored as SortOrder, so the returned list is
 * already in SortOrder order. No ID is filtered out and no placeholder row is added.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Reflection;
using KREG.Repository.Interfaces;

namespace KREG.Services.ImportExport.AquaDW.LookupImports
{
    public class KvalitetsFragor
    {
        public static List<Models.AdwKvalitetsFragor> ImportKvalitetsFragor(string connectionString)
        {
            var result = new List<Models.AdwKvalitetsFragor>();

            using (var cnn = new SqlConnection(connectionString))
            using (var cmd = new SqlCommand(
                @"SELECT KVALITETFRAGOR_ID, KVALITETFRAGOR_NR, KVALITETFRAGOR_TEXT, KVALITETFRAGOR_INFO FROM [mart].[KUL_LOV_KVALITETSFRAGOR] ORDER BY KVALITETFRAGOR_NR", cnn))
            {
                try
                {
                    cnn.Open();
                    var reader = cmd.ExecuteReader();
                    while (reader.Read())
                    {
                        // ID and number are required integers. An empty value throws
                        // FormatException from Int32.Parse, outside the SqlException handling.
                        // Empty text or info becomes null.
                        result.Add(new Models.AdwKvalitetsFragor
                        {
                            AdwKvalitetId = Int32.Parse(reader["KVALITETFRAGOR_ID"].ToString()),
                            SortOrder = Int32.Parse(reader["KVALITETFRAGOR_NR"].ToString()),
                            KvalitetsText = string.IsNullOrEmpty(reader["KVALITETFRAGOR_TEXT"].ToString())  ? null : reader["KVALITETFRAGOR_TEXT"].ToString(),
                            Info = string.IsNullOrEmpty(reader["KVALITETFRAGOR_INFO"].ToString())  ? null : reader["KVALITETFRAGOR_INFO"].ToString()
                        });
                    }
                    reader.Close();

                    return result;
                }
                catch (SqlException ex)
                {
                    // Logged through ErrorLogger with this class and method name, then rethrown so
                    // the caller still receives the SqlException.
                    string currentClass = MethodBase.GetCurrentMethod()?.DeclaringType?.Name;
                    string currentMethod = MethodBase.GetCurrentMethod()?.Name;
                    ErrorLogger.Log(ex, currentClass, currentMethod);
                    throw;
                }
            }
        }
    }
}
