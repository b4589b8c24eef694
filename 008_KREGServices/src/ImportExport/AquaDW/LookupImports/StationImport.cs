/*
 * Reads every station row except id -1 from the mart station dimension into AdwStation objects,
 * turning database NULLs into C# nulls, and then appends one placeholder station with id -1 and
 * name "-". A second method links each station to its AdwFangstomrade by matching FangomrId
 * against a list the caller has already loaded, so ImportStation must run before
 * AddFangstomradeToStation. SQL errors are logged with the class and method name and then
 * rethrown. Parse errors pass through without being logged.
 */
using KREG.Models;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Linq.Expressions;

namespace KREG.Services.ImportExport.AquaDW.LookupImports
{
    public static class StationImport
    {
        /// <summary>
        /// Each call opens its own connection. The using declarations dispose the command and the
        /// connection when the method exits, whether it returns or throws.
        /// </summary>
        public static List<AdwStation> ImportStation(string connectionString)
        {
            List<AdwStation> station = new List<AdwStation>();

            //Lista med alla stationer
            const string queryString = "SELECT " +
                                       "STN_ID, " +
                                       "FANGOMR_ID, " +
                                       "STN_NAMN, " +
                                       "STN_LONGITUD_GRAD_MIN, " +
                                       "STN_LATITUD_GRAD_MIN," +
                                       "STN_LATITUD_DECIMAL_GRADER, " +
                                       "STN_LONGITUD_DECIMAL_GRADER, " +
                                       "STN_BERAKNAD_POS, " +
                                       "STN_NR," +
                                       "BOTTENSUBSTRAT, " +
                                       "DJUP_M, " +
                                       "STN_AKTUELL, " +
                                       "STN_S99TM_N, " +
                                       "STN_S99TM_E, " +
                                       "STN_RT90_X, " +
                                       "STN_RT90_Y " +
                                       "FROM " +
                                       "[mart].[KUL_STATION_DIM]" +
                                       "WHERE STN_ID <> -1";

            using SqlConnection conn = new SqlConnection(connectionString);
            using SqlCommand comm = new SqlCommand(queryString, conn);
            // The query leaves out STN_ID -1, so the only -1 entry in the result is the
            // placeholder added after the loop.
            try
            {
                conn.Open();
                // The reader moves forward only. Each successful Read produces exactly one
                // AdwStation.
                SqlDataReader dataReader = comm.ExecuteReader();

                while (dataReader.Read())
                {
                    // Each column is read through ToString. A database NULL arrives as DBNull,
                    // whose ToString is an empty string, so IsNullOrEmpty stores null for it, and
                    // an empty text column becomes null the same way. StnId is parsed without that
                    // check, so a NULL there throws FormatException, which the SqlException
                    // handler does not catch. int.Parse and decimal.Parse use the current culture,
                    // as ToString does, so a value such as 12.5 written as "12,5" under a comma
                    // culture parses back to 12.5.
                    station.Add(new AdwStation
                    {
                        StnId = int.Parse(dataReader["STN_ID"].ToString()),
                        FangomrId = !string.IsNullOrEmpty(dataReader["FANGOMR_ID"].ToString()) ? int.Parse(dataReader["FANGOMR_ID"].ToString()) : null,
                        StnNamn = string.IsNullOrEmpty(dataReader["STN_NAMN"].ToString()) ? null : dataReader["STN_NAMN"].ToString(),
                        StnLongitudGradMin = string.IsNullOrEmpty(dataReader["STN_LONGITUD_GRAD_MIN"].ToString()) ? null : dataReader["STN_LONGITUD_GRAD_MIN"].ToString(),
                        StnLatitudGradMin = string.IsNullOrEmpty(dataReader["STN_LATITUD_GRAD_MIN"].ToString()) ? null : dataReader["STN_LATITUD_GRAD_MIN"].ToString(),
                        StnLatitudDecimalGrader = !string.IsNullOrEmpty(dataReader["STN_LATITUD_DECIMAL_GRADER"].ToString()) ? decimal.Parse(dataReader["STN_LATITUD_DECIMAL_GRADER"].ToString()) : null,
                        StnLongitudDecimalGrader = !string.IsNullOrEmpty(dataReader["STN_LONGITUD_DECIMAL_GRADER"].ToString()) ? decimal.Parse(dataReader["STN_LONGITUD_DECIMAL_GRADER"].ToString()) : null,
                        StnBeraknadPos = string.IsNullOrEmpty(dataReader["STN_BERAKNAD_POS"].ToString()) ? null : dataReader["STN_BERAKNAD_POS"].ToString(),
                        StnNr = !string.IsNullOrEmpty(dataReader["STN_NR"].ToString()) ? int.Parse(dataReader["STN_NR"].ToString()) : null,
                        Bottensubstrat = string.IsNullOrEmpty(dataReader["BOTTENSUBSTRAT"].ToString()) ? null : dataReader["BOTTENSUBSTRAT"].ToString(),
                        DjupM = !string.IsNullOrEmpty(dataReader["DJUP_M"].ToString()) ? decimal.Parse(dataReader["DJUP_M"].ToString()) : null,
                        StnAktuell = string.IsNullOrEmpty(dataReader["STN_AKTUELL"].ToString()) ? null : dataReader["STN_AKTUELL"].ToString(),
                        StnS99TmN = !string.IsNullOrEmpty(dataReader["STN_S99TM_N"].ToString()) ? decimal.Parse(dataReader["STN_S99TM_N"].ToString()) : null,
                        StnS99TmE = !string.IsNullOrEmpty(dataReader["STN_S99TM_E"].ToString()) ? decimal.Parse(dataReader["STN_S99TM_E"].ToString()) : null,
                        StnRt90X = !string.IsNullOrEmpty(dataReader["STN_RT90_X"].ToString()) ? decimal.Parse(dataReader["STN_RT90_X"].ToString()) : null,
                        StnRt90Y = !string.IsNullOrEmpty(dataReader["STN_RT90_Y"].ToString()) ? decimal.Parse(dataReader["STN_RT90_Y"].ToString()) : null                                                
                    });
                }

                dataReader.Close();

                // The placeholder is added after all rows, so it is always last. When no rows
                // match, the list holds just this one entry.
                station.Add(new AdwStation { StnId = -1, StnNamn = "-" });

                return station;
            }
            catch (SqlException ex)
            {
                // Only SqlException is handled here. It is logged with the declaring class and
                // method names found by reflection, and the bare throw rethrows it with its
                // original stack trace.
                string className = System.Reflection.MethodBase.GetCurrentMethod()?.DeclaringType?.Name;
                string methodName = System.Reflection.MethodBase.GetCurrentMethod()?.Name;
                ErrorLogger.Log(ex, className, methodName);
                throw;
            }
        }

        /// <summary>
        /// Sets AdwFangstomrade on each station in place and returns nothing. SingleOrDefault gives
        /// null when no area has the station's FangomrId, and it throws InvalidOperationException
        /// when two or more areas do, so area ids must be unique. For example, a station with
        /// FangomrId 5, checked against areas with ids 4 and 5, gets the area with id 5. The area
        /// list is scanned once for each station.
        /// </summary>
        public static void AddFangstomradeToStation(List<AdwStation> station, List<AdwFangstomrade> fangstomrade)
        {
            foreach(AdwStation s in station)
            {
                s.AdwFangstomrade = fangstomrade.SingleOrDefault(f => f.FangomrId == s.FangomrId);
            }
        }
    }
}
