/*
 * Loads Aldersstruktur combination rows from [mart].[KUL_LOV_ALDSTRUKTKOMBINATION], leaving out ID
 * -1, and decides which of them carry DefaultValue. Each row's flag comes from its STANDARDVAL
 * column through GetDefaultValue. Only when no row at all is flagged does the import fall back to
 * a fixed set of combination IDs. The returned list feeds
 * AldersstrukturImport.AddAldersstrukturKombinationToAldersStruktur, which groups the rows by
 * AldersstrukturId.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Reflection;
using KREG.Models;
using KREG.Repository.Interfaces;

namespace KREG.Services.ImportExport.AquaDW.LookupImports
{
    public class AldersstrukturKombinationImport
    {
        public static List<AdwAldersstrukturKombination> ImportAldersstrukturKombination(string connectionString)
        {
            var result = new List<AdwAldersstrukturKombination>();

            using (var cnn = new SqlConnection(connectionString))
            using (var cmd = new SqlCommand(@"SELECT ALDSTRUKTKOMB_ID, ALDSTRUKTKOMB_KOMBINATION, ALDSTRUKTKOMB_INFO, ALDSTRUKTKOMB_ALDSTRUKT_ID, ALDSTRUKTKOMB_STANDARDVAL 
                    FROM [mart].[KUL_LOV_ALDSTRUKTKOMBINATION] WHere ALDSTRUKTKOMB_ID <> -1", cnn))
            {
                try
                {
                    cnn.Open();
                    
                    var reader = cmd.ExecuteReader();
                    while (reader.Read())
                    {
                        // Both IDs are required integers. An empty column makes Int32.Parse throw
                        // FormatException, which is not a SqlException and so leaves the method
                        // without being logged.
                        result.Add(new AdwAldersstrukturKombination()
                        {
                            AldersstrukturKombinationId = Int32.Parse(reader["ALDSTRUKTKOMB_ID"].ToString()),
                            AldersstrukturId = Int32.Parse(reader["ALDSTRUKTKOMB_ALDSTRUKT_ID"].ToString()),
                            AldersstrukturKombination = string.IsNullOrEmpty(reader["ALDSTRUKTKOMB_KOMBINATION"].ToString()) ? null : reader["ALDSTRUKTKOMB_KOMBINATION"].ToString(),
                            AldersstrukturKombinationInfo = string.IsNullOrEmpty(reader["ALDSTRUKTKOMB_INFO"].ToString()) ? null : reader["ALDSTRUKTKOMB_INFO"].ToString(),
                            DefaultValue = GetDefaultValue(string.IsNullOrEmpty(reader["ALDSTRUKTKOMB_STANDARDVAL"].ToString()) ? null : reader["ALDSTRUKTKOMB_STANDARDVAL"].ToString())
                        });
                    }
                    reader.Close();
                 
                    // The database flags take precedence. If even one row has STANDARDVAL "J", the
                    // list is returned unchanged and the fixed ID set below is ignored.
                    if (result.Any(a => a.DefaultValue))
                        return result;

                    // The leading zeros are plain decimal literals, so 01 is 1 and 07 is 7.
                    // Example: with no "J" in the data and rows with IDs 1, 2 and 3, rows 1 and 3
                    // become default and row 2 stays false. IDs in this set that are absent from
                    // the data simply match nothing.
                    var defaultValues = new List<int>()
                    {
                        01,
                        03,
                        07,
                        13,
                        14,
                        18,
                        24

                    };

                    foreach (var aldersstruktur in result.Where(w => defaultValues.Contains(w.AldersstrukturKombinationId)))
                    {
                            aldersstruktur.DefaultValue = true;
                    }
                    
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

        /// <summary>
        /// Only the exact uppercase string "J" yields true. Null, empty, "j" or any other value
        /// yields false.
        /// </summary>
        private static bool GetDefaultValue(string konsfordelning)
        {
            return konsfordelning == "J";
        }
    }
}
