/*
 * Reads the length-standard dimension, with each standard's name, unit, interval and current flag,
 * into AdwLangdstandard objects. It skips id -1 and appends a "-" entry with that id. Text columns
 * become null when empty, the interval becomes a nullable decimal, and the flag becomes a bool.
 */
using KREG.Common.Extensions;
using KREG.Models;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Reflection;

namespace KREG.Services.ImportExport.AquaDW.LookupImports
{
    public static class LangdstandardImport
    {
        public static List<AdwLangdstandard> ImportLangdstandard(string connectionString)
        {
            List<AdwLangdstandard> results = new List<AdwLangdstandard>();

            using (SqlConnection con = new SqlConnection(connectionString))
            {
                using (SqlCommand cmd = new SqlCommand("SELECT " +
                                                       "LANGDSTANDARD_ID, " +
                                                       "LANGDSTANDARD, " +
                                                       "LANGDSTANDARDENHET, " +
                                                       "LANGDSTANDARD_INTERVALL, " +
                                                       "LANGDSTANDARD_AKTUELL " +
                                                       "FROM  [mart].[KUL_LANGDSTANDARD_DIM]" +
                                                       "WHERE LANGDSTANDARD_ID <> -1", con))
                {
                    try
                    {
                        con.Open();
                        SqlDataReader reader = cmd.ExecuteReader();
                        while (reader.Read())
                        {
                            // LgrstdIntervall maps NULL, read as DBNull with empty text, to null.
                            // Other values go through ToString and decimal.Parse, both in the
                            // current culture, so a value like 2.5 comes back as 2.5. LgrstAktuell
                            // is true only when the column is not null and its text is exactly
                            // "Ja"; any other text, for example "ja" or "Nej", gives false.
                            results.Add(new AdwLangdstandard
                            {
                                LgrstdId = int.Parse(reader["LANGDSTANDARD_ID"].ToString()),
                                LgrstdNamn = String.IsNullOrEmpty(reader["LANGDSTANDARD"].ToString())
                                        ? null : reader["LANGDSTANDARD"].ToString(),
                                LgrstdEnhet = String.IsNullOrEmpty(reader["LANGDSTANDARDENHET"].ToString())
                                        ? null : reader["LANGDSTANDARDENHET"].ToString(),
                                LgrstdIntervall = String.IsNullOrEmpty(reader["LANGDSTANDARD_INTERVALL"].ToString())
                                        ? (decimal?)null : decimal.Parse(reader["LANGDSTANDARD_INTERVALL"]?.ToString()),
                                LgrstAktuell = !reader.IsValueNull("LANGDSTANDARD_AKTUELL") && reader["LANGDSTANDARD_AKTUELL"].ToString() == "Ja",
                            });
                        }

                        reader.Close();
                        // Add a custom for not choice option
                        results.Add(new AdwLangdstandard { LgrstdId = -1, LgrstdNamn = "-" });
                        return results;
                    }
                    catch (SqlException e)
                    {
                        // Only a SqlException reaches this handler, where it is logged with the
                        // class and method names and rethrown. A FormatException from an id or
                        // interval parse leaves without logging.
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
