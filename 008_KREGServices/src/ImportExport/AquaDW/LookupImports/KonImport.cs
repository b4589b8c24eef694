/*
 * Reads all rows of [mart].[KUL_LOV_KON] into AdwKon objects. The query has no ID -1 filter and no
 * placeholder is added, so the list mirrors the table as stored.
 * IndProvMalbild.AddKonToIndProvMalbild looks rows up in this list by Id.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Reflection;
using KREG.Models;

namespace KREG.Services.ImportExport.AquaDW.LookupImports
{
    public static class KonImport
    {
        public static List<AdwKon> ImportKon(string connectionString)
        {
            var result = new List<AdwKon>();

            using (var cnn = new SqlConnection(connectionString))
            using (var cmd = new SqlCommand(
                @"SELECT KON_ID, KON_KOD, KON_NAMN, KON_SORTERING FROM[mart].[KUL_LOV_KON]", cnn))
            {
                try
                {
                    cnn.Open();
                    var reader = cmd.ExecuteReader();
                    while (reader.Read())
                    {
                        // ID, code and sort order must all be non-empty integers. An empty value
                        // makes Int32.Parse throw FormatException, which passes the SqlException
                        // handler without being logged. An empty name becomes null.
                        result.Add(new AdwKon
                        {
                            Id = Int32.Parse(reader["KON_ID"].ToString()),
                            KonNamn = string.IsNullOrEmpty(reader["KON_NAMN"].ToString()) ? null : reader["KON_NAMN"].ToString(),
                            Konkod = Int32.Parse(reader["KON_KOD"].ToString()),
                            Sortering = Int32.Parse(reader["KON_SORTERING"].ToString())
                            
                        });
                    }
                    reader.Close();

                    return result;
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
