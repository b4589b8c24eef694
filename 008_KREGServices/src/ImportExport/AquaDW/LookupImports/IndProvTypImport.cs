/*
 * Reads every row of [mart].[KUL_INDIVIDPROVTYP_DIM] into AdwIndProvtyp objects, with no ID filter
 * and no placeholder row. IndProvMalbild.AddIndProvTypToIndProvMalbild searches the resulting list
 * by Id. Any type an AdwIndProvMalbild row refers to must therefore be present here, or the
 * linking step throws.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Reflection;
using KREG.Models;

namespace KREG.Services.ImportExport.AquaDW.LookupImports
{
    public static class IndProvTypImport
    {
        public static List<AdwIndProvtyp> ImportIndProvTyp(string connectionString)
        {
            var adwIndProvtyps = new List<AdwIndProvtyp>();

            using (var cnn = new SqlConnection(connectionString))
            {
                using (var cmd = new SqlCommand(@"SELECT PROVTYP_ID, PROVTYP, ENHET, ANALYS, SPEC, PROCESS_ID, INFO, SORTERING FROM[mart].[KUL_INDIVIDPROVTYP_DIM]", cnn))
                {
                    // SqlExceptions are logged with this class and method name and then rethrown.
                    // The nested using blocks dispose the command and connection on both paths.
                    try
                    {
                        cnn.Open();
                        var reader = cmd.ExecuteReader();
                        while (reader.Read())
                        {
                            // PROVTYP_ID is the only required value. An empty one makes
                            // Int32.Parse throw FormatException, which the SqlException handler
                            // does not catch. Empty text columns become null, and an empty
                            // SORTERING becomes a null Sortering.
                            adwIndProvtyps.Add(new AdwIndProvtyp
                            {
                                Id = Int32.Parse(reader["PROVTYP_ID"].ToString()),
                                Namn = string.IsNullOrEmpty(reader["PROVTYP"].ToString()) ? null : reader["PROVTYP"].ToString(),
                                Enhet = string.IsNullOrEmpty(reader["ENHET"].ToString()) ? null : reader["ENHET"].ToString(),
                                Analys = string.IsNullOrEmpty(reader["ANALYS"].ToString()) ? null : reader["ANALYS"].ToString(),
                                Info = string.IsNullOrEmpty(reader["INFO"].ToString()) ? null : reader["INFO"].ToString(),
                                Spec = string.IsNullOrEmpty(reader["SPEC"].ToString()) ? null : reader["SPEC"].ToString(),
                                Sortering = string.IsNullOrEmpty(reader["SORTERING"].ToString()) ? (int?)null : int.Parse(reader["SORTERING"]?.ToString())
                            });
                        }
                        reader.Close();
                        return adwIndProvtyps;
                    }
                    catch (SqlException ex)
                    {
                        string currentClass = MethodBase.GetCurrentMethod()?.DeclaringType?.Name;
                        string currentMethod = MethodBase.GetCurrentMethod()?.Name;
                        ErrorLogger.Log(ex, currentClass, currentMethod);
                        throw;
                    }
                }
            }
        }
    }
}
