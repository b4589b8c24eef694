/*
 * Builds the list of index methods from the warehouse and then fills each method's collections of
 * sample types and target images from two link tables. ImportMetoder runs first and returns the
 * methods, with three flags turned into bools and a "-" entry with id -1 appended.
 * AddIndProvTypToMetodind and AddMalbilder then take that list, plus the already loaded
 * sample-type or target-image list, and add to the methods' collections in place. Each opens its
 * own connection.
 */
using KREG.Models;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Reflection;

namespace KREG.Services.ImportExport.AquaDW.LookupImports
{
    public static class MetodImporter
    {
        /// <summary>
        /// The three flag columns are reduced to text or null and handed to the private helpers
        /// below, which return true only for the exact text "J".
        /// </summary>
        public static List<AdwMetodind> ImportMetoder(string connectionString)
        {
            List<AdwMetodind> results = new List<AdwMetodind>();

            using (SqlConnection con = new SqlConnection(connectionString))
            {
                using (SqlCommand cmd = new SqlCommand("SELECT " +
                                                       "METODIND_ID, " +
                                                       "METODIND_NAMN, " +
                                                       "METODIND_INFO, " +
                                                       "METODIND_AKTUELL, " +
                                                       "METODIND_KONFORDELAD, " +
                                                       "METODINT_KREG " +
                                                       "FROM [mart].[KUL_LOV_METODIND] WHERE METODIND_ID <> -1", con))
                {
                    try
                    {
                        con.Open();
                        SqlDataReader reader = cmd.ExecuteReader();
                        while (reader.Read())
                        {
                            results.Add(new AdwMetodind
                            {
                                Id = int.Parse(reader["METODIND_ID"].ToString()),
                                MetodNamn = String.IsNullOrEmpty(reader["METODIND_NAMN"].ToString())
                                        ? null : reader["METODIND_NAMN"].ToString(),
                                MetodInfo = String.IsNullOrEmpty(reader["METODIND_INFO"].ToString())
                                        ? null : reader["METODIND_INFO"].ToString(),
                                Aktuell = GetValueForAktuell(String.IsNullOrEmpty(reader["METODIND_AKTUELL"].ToString())
                                        ? null : reader["METODIND_AKTUELL"].ToString()),
                                Kreg = GetValueForKreg(String.IsNullOrEmpty(reader["METODINT_KREG"].ToString())
                                        ? null : reader["METODINT_KREG"].ToString()),
                                Konsfordelad = GetValueForKonsfordelning(String.IsNullOrEmpty(reader["METODIND_KONFORDELAD"].ToString())
                                        ? null : reader["METODIND_KONFORDELAD"].ToString())
                            });
                        }

                        reader.Close();
                        // Add a custom for not choice option
                        results.Add(new AdwMetodind { Id = -1, MetodNamn = "-" });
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
        /// Each link row names a method id and a sample-type id. The method is looked up in metod
        /// and, when found, the matching sample type from provtyp is added to its AdwIndProvtyper
        /// collection, which must already exist on every method. A link whose method is not in the
        /// list is skipped by the null-conditional. A link whose sample type is not found adds the
        /// null that SingleOrDefault returns. Both lookups throw InvalidOperationException if two
        /// items share an id.
        /// </summary>
        public static void AddIndProvTypToMetodind(string connectionString, List<AdwMetodind> metod, List<Models.AdwIndProvtyp> provtyp)
        {
            using (SqlConnection con = new SqlConnection(connectionString))
            {
                // The join keeps only link rows whose method id exists in the method table of the
                // isa schema, which is a different table from the mart one that ImportMetoder
                // reads.
                using (SqlCommand cmd = new SqlCommand("SELECT METODIPROVTYP_ID, METODIPROVTYP_METODIND_ID, METODIPROVTYP_IPROVTYP_ID FROM [isa].[KUL_LOV_METODINDPROVTYP_ISA]" +
                    " join [isa].[KUL_LOV_METODIND_ISA] on METODIND_ID = METODIPROVTYP_METODIND_ID", con))
                {
                    try
                    {
                        con.Open();
                        SqlDataReader reader = cmd.ExecuteReader();
                        while (reader.Read())
                        {
                            // The int.Parse calls sit inside the lambdas, so the reader value is
                            // parsed again for every item compared. A link that appears twice adds
                            // its sample type twice.
                            metod.SingleOrDefault(p => p.Id == int.Parse(reader["METODIPROVTYP_METODIND_ID"].ToString()))?.AdwIndProvtyper
                                .Add(provtyp.SingleOrDefault(r => r.Id == int.Parse(reader["METODIPROVTYP_IPROVTYP_ID"].ToString())));
                        }
                        reader.Close();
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
        /// Works like AddIndProvTypToMetodind, but for target images. Each link row adds the target
        /// image with the given id to the method's AdwIndProvMalbilder collection, a missing method
        /// skips the row, and the list of methods is changed in place.
        /// </summary>
        public static void AddMalbilder(string connectionString, List<AdwMetodind> metod, List<AdwIndProvMalbild> malbilder)
        {
            using (SqlConnection con = new SqlConnection(connectionString))
            {
                using (SqlCommand cmd = new SqlCommand("SELECT METODINDMBILD_ID, METODINDMBILD_METODIND_ID, METODINDMBILD_INDMBILD_ID FROM [isa].[KUL_LOV_METODINDMALBILD_ISA]" +
                    " join [isa].[KUL_LOV_METODIND_ISA] on METODIND_ID = METODINDMBILD_METODIND_ID", con))
                {
                    try
                    {
                        con.Open();
                        SqlDataReader reader = cmd.ExecuteReader();
                        while (reader.Read())
                        {
                            metod.SingleOrDefault(p => p.Id == int.Parse(reader["METODINDMBILD_METODIND_ID"].ToString()))?.AdwIndProvMalbilder
                                .Add(malbilder.SingleOrDefault(r => r.Id == int.Parse(reader["METODINDMBILD_INDMBILD_ID"].ToString())));
                        }
                        reader.Close();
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
        /// For example, "J" gives true, while "j", "N", an empty value or null give false; the same
        /// holds for the two helpers below.
        /// </summary>
        private static bool GetValueForKreg(string kreg)
        {
            return kreg == "J";
        }

        private static bool GetValueForAktuell(string aktuell)
        {
            return aktuell == "J";
        }

        private static bool GetValueForKonsfordelning(string konsfordelning)
        {
            return konsfordelning == "J";
        }
    }
}
