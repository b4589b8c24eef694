/*
 * Reads the catch-type dimension, with each type's own info and the number and info of its group
 * and type, into AdwFangstyp objects. It leaves out id -1 and then adds a "-" entry under that id
 * as the last item.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Reflection;
using KREG.Models;

namespace KREG.Services.ImportExport.AquaDW.LookupImports
{
    public static class FangsttypImport
    {
        /// <summary>
        /// The connection is opened inside the try, so a failure to connect is also a SqlException
        /// and is logged before being rethrown. The using blocks close the command and the
        /// connection on every exit.
        /// </summary>
        public static List<AdwFangstyp> ImportFangsttyp(string connectionString)
        {

            List<AdwFangstyp> results = new List<AdwFangstyp>();

            using (SqlConnection con = new SqlConnection(connectionString))
            {
                // Column names differ from property names: FANGSTTYP fills FangtypNamn, and the
                // group and type number columns fill FangsttypGruppNr and FangsttypTypNr.
                using (SqlCommand cmd = new SqlCommand("SELECT " +
                                                       "FANGSTTYP_ID, " +
                                                       "FANGSTTYP, " +
                                                       "FANGTYP_INFO, " +
                                                       "FANGTYPFGRUPP_INFO, " +
                                                       "FANGTYPFGRUPP_TYPNR, " +
                                                       "FANGTYPTYP_TYPNR, " +
                                                       "FANGTYPTYP_INFO " +
                                                       "FROM [mart].[KUL_FANGSTTYP_DIM]" +
                                                       "WHERE FANGSTTYP_ID <> -1", con))
                {
                    try
                    {
                        con.Open();
                        SqlDataReader reader = cmd.ExecuteReader();
                        while (reader.Read())
                        {
                            // The two number columns become int? fields. NULL reads as DBNull,
                            // whose ToString is empty, so it maps to null, while a value such as 3
                            // is parsed to 3. Only the id has no null test, so a NULL there throws
                            // a FormatException that the handler does not catch.
                            results.Add(new AdwFangstyp
                            {
                                FangtypId = int.Parse(reader["FANGSTTYP_ID"].ToString()),
                                FangtypNamn = String.IsNullOrEmpty(reader["FANGSTTYP"].ToString())
                                        ? null : reader["FANGSTTYP"].ToString(),
                                FangtypInfo = String.IsNullOrEmpty(reader["FANGTYP_INFO"].ToString())
                                        ? null : reader["FANGTYP_INFO"].ToString(),
                                FangsttypGruppInfo = String.IsNullOrEmpty(reader["FANGTYPFGRUPP_INFO"].ToString())
                                        ? null : reader["FANGTYPFGRUPP_INFO"].ToString(),
                                FangsttypGruppNr = String.IsNullOrEmpty(reader["FANGTYPFGRUPP_TYPNR"].ToString())
                                        ? (int?)null : int.Parse(reader["FANGTYPFGRUPP_TYPNR"].ToString()),
                                FangsttypTypInfo = String.IsNullOrEmpty(reader["FANGTYPTYP_INFO"].ToString())
                                        ? null : reader["FANGTYPTYP_INFO"].ToString(),
                                FangsttypTypNr = String.IsNullOrEmpty(reader["FANGTYPTYP_TYPNR"].ToString())
                                        ? (int?)null : int.Parse(reader["FANGTYPTYP_TYPNR"].ToString())
                            });
                        }

                        // Reading is finished before the extra entry is added, so the "-" entry
                        // always comes after all rows.
                        reader.Close();
                        // Add a custom for not choice option
                        results.Add(new AdwFangstyp { FangtypId = -1, FangtypNamn = "-" });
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
