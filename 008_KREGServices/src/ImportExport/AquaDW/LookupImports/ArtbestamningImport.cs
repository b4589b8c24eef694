/*
 * Loads the species-determination dimension rows, each with its naming hierarchy, length and
 * weight limits and two factors, into AdwArtbestamning objects. It skips id -1 and appends a "-"
 * entry with that id at the end. A second method, run afterwards on the loaded list, marks species
 * whose code matches a DefaultArter value by setting ArtDefaultOrder from that value's order.
 * Entries with no code, such as the appended one, are passed over.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Reflection;
using KREG.Common.Enums;
using KREG.Common.Extensions;
using KREG.Models;

namespace KREG.Services.ImportExport.AquaDW.LookupImports
{
    public static class ArtbestamningImport
    {
        public static List<AdwArtbestamning> ImportArtbestamning(string connectionString)
        {
            // The same value, 1, is written into the ViktKompensationsFaktor of every imported
            // row; no column is read for it.
            int viktKompensationsFaktor = 1;

            List<AdwArtbestamning> results = new List<AdwArtbestamning>();

            using (SqlConnection con = new SqlConnection(connectionString))
            {
                using (SqlCommand cmd = new SqlCommand("SELECT " +
                                                       "ARTBEST_ID, " +
                                                       "ARTBEST_KKOD, " +
                                                       "ARTBEST_NAMN, " +
                                                       "ART_LATIN, " +
                                                       "SLAKTE, " +
                                                       "FAM_NAMN, " +
                                                       "ORDN_NAMN, " +
                                                       "KLASS_NAMN, " +
                                                       "ARTBEST_MINLANGD, " +
                                                       "ARTBEST_MAXLANGD, " +
                                                       "ARTBEST_MINVIKT, " +
                                                       "ARTBEST_MAXVIKT, " +
                                                       "ARTBEST_FAKTORA, " +
                                                       "ARTBEST_FAKTORB, " +
                                                       "ARTBEST_URSPR_NAMN, " +
                                                       "ARTBEST_STARTLANGD, " +
                                                       "ARTBEST_MINLANGDMM, " +
                                                       "ARTBEST_STOPPLANGD " +
                                                       "FROM [mart].[KUL_ARTBESTAMNING_DIM]" +
                                                       "WHERE ARTBEST_ID <> -1", con))
                {
                    try
                    {
                        con.Open();
                        SqlDataReader reader = cmd.ExecuteReader();
                        while (reader.Read())
                        {
                            // Each nullable column follows one rule: NULL reads as DBNull, whose
                            // ToString is empty, so the field becomes null, and otherwise the text
                            // is parsed. Decimals pass through ToString and decimal.Parse, both in
                            // the current culture, so 12.5 comes back as 12.5. ARTBEST_MINLANGDMM
                            // alone is parsed as an int, and the id is parsed with no null test.
                            results.Add(new AdwArtbestamning
                            {
                                ArtbestId = int.Parse(reader["ARTBEST_ID"].ToString()),
                                ArtbestKod = String.IsNullOrEmpty(reader["ARTBEST_KKOD"].ToString())
                                        ? null : reader["ARTBEST_KKOD"].ToString(),
                                ArtbestNamn = String.IsNullOrEmpty(reader["ARTBEST_NAMN"].ToString())
                                        ? null : reader["ARTBEST_NAMN"].ToString(),
                                ArtLatin = String.IsNullOrEmpty(reader["ART_LATIN"].ToString())
                                        ? null : reader["ART_LATIN"].ToString(),
                                Slakte = String.IsNullOrEmpty(reader["SLAKTE"].ToString())
                                        ? null : reader["SLAKTE"].ToString(),
                                FamNamn = String.IsNullOrEmpty(reader["FAM_NAMN"].ToString())
                                        ? null : reader["FAM_NAMN"].ToString(),
                                OrdnNamn = String.IsNullOrEmpty(reader["ORDN_NAMN"].ToString())
                                        ? null : reader["ORDN_NAMN"].ToString(),
                                KlassNamn = String.IsNullOrEmpty(reader["KLASS_NAMN"].ToString())
                                        ? null : reader["KLASS_NAMN"].ToString(),
                                ArtbestMinlangd = String.IsNullOrEmpty(reader["ARTBEST_MINLANGD"].ToString())
                                        ? null : (decimal?)decimal.Parse(reader["ARTBEST_MINLANGD"].ToString()),
                                ArtbestMaxlangd = String.IsNullOrEmpty(reader["ARTBEST_MAXLANGD"].ToString())
                                        ? null : (decimal?)decimal.Parse(reader["ARTBEST_MAXLANGD"].ToString()),
                                ArtbestMinvikt = String.IsNullOrEmpty(reader["ARTBEST_MINVIKT"].ToString())
                                        ? null : (decimal?)decimal.Parse(reader["ARTBEST_MINVIKT"].ToString()),
                                ArtbestMaxvikt = String.IsNullOrEmpty(reader["ARTBEST_MAXVIKT"].ToString())
                                        ? null : (decimal?)decimal.Parse(reader["ARTBEST_MAXVIKT"].ToString()),
                                ArtbestFaktora = String.IsNullOrEmpty(reader["ARTBEST_FAKTORA"].ToString())
                                        ? null : (decimal?)decimal.Parse(reader["ARTBEST_FAKTORA"].ToString()),
                                ArtbestFaktorb = String.IsNullOrEmpty(reader["ARTBEST_FAKTORB"].ToString())
                                        ? null : (decimal?)decimal.Parse(reader["ARTBEST_FAKTORB"].ToString()),
                                ArtbestUrsprNamn = String.IsNullOrEmpty(reader["ARTBEST_URSPR_NAMN"].ToString())
                                        ? null : reader["ARTBEST_URSPR_NAMN"].ToString(),
                                ArtbestStartlangd = String.IsNullOrEmpty(reader["ARTBEST_STARTLANGD"].ToString()) 
                                        ? (decimal?)null : decimal.Parse(reader["ARTBEST_STARTLANGD"].ToString()),
                                ArtbestStopplangd = String.IsNullOrEmpty(reader["ARTBEST_STOPPLANGD"].ToString())
                                        ? (decimal?)null : decimal.Parse(reader["ARTBEST_STOPPLANGD"].ToString()),
                                ArtbestMinlangdMm = String.IsNullOrEmpty(reader["ARTBEST_MINLANGDMM"].ToString())
                                        ? (int?)null : int.Parse(reader["ARTBEST_MINLANGDMM"].ToString()),
                                // Hardcoded, always one.
                                ViktKompensationsFaktor = (decimal?)viktKompensationsFaktor
                            });
                        }

                        // The reader is closed before the extra entry is added. The connection
                        // itself is closed when the using block ends, including on the return just
                        // below.
                        reader.Close();
                        // Add a custom for not choice option
                        results.Add(new AdwArtbestamning { ArtbestId = -1, ArtbestNamn = "-", ArtLatin = "-" });
                        // The returned list holds the rows in reader order, which the query leaves
                        // open since it has no ORDER BY, followed by the -1 entry as the last
                        // item.
                        return results;
                    }
                    catch (SqlException e)
                    {
                        // Only SqlException is caught here; it is logged with the declaring class
                        // and method names and rethrown unchanged. Parse failures such as a
                        // FormatException from int.Parse leave without being logged.
                        var className = MethodBase.GetCurrentMethod()?.DeclaringType?.Name;
                        var method = MethodBase.GetCurrentMethod()?.Name;
                        ErrorLogger.Log(e, className, method);
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// Changes the given objects in place and returns nothing, so it must run on the list
        /// ImportArtbestamning returned, after the import, for the orders to reach callers. An
        /// empty sequence leaves nothing to do.
        /// </summary>
        public static void AddDefaultArtToArtbestammning(IEnumerable<AdwArtbestamning> artLista)
        {
            foreach (var art in artLista)
            {
                // A null code, as on the appended "-" entry or any row whose ARTBEST_KKOD was NULL
                // or empty, is skipped before ToEnum is called on it.
                if (art.ArtbestKod == null) continue;
                // DefaultArter.None is passed as the fallback, and the check below treats a None
                // result as no match, so only codes that resolve to another DefaultArter value get
                // an order.
                var defaultValue = art.ArtbestKod.ToEnum(DefaultArter.None);
                if (defaultValue != DefaultArter.None)
                {
                    // GetOrder returns text, which is parsed as an int here. A species whose code
                    // maps to no member keeps whatever ArtDefaultOrder it already had.
                    art.ArtDefaultOrder = int.Parse(defaultValue.GetOrder());
                }
            }
        }
    }
}
