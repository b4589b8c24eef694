/*
 * Reads yearly survey plan rows from the mart view KUL_LOV_ARUSOKPLAN over its own SQL Server
 * connection and turns each row into an AdwArsUndersokning with area, gear and status ids plus
 * their names and codes. Blank or NULL text columns become null, and id and year columns are
 * parsed as integers. After the rows, one placeholder with id -1 and name "-" is appended. A
 * SqlException is logged through ErrorLogger with class and method name, then rethrown.
 */
using KREG.Models;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;

namespace KREG.Services.ImportExport.AquaDW.LookupImports
{
    public class ArsUndersokningImport
	{

        /// <summary>
        /// <para>Mapping AQUA to KREG, so we can compare the values</para>
        /// </summary>
        public static List<AdwArsUndersokning> ImportArsUndersokning(string connectionString)
		{
			// The -1 row is excluded here so that the placeholder appended after reading is the
			// only -1 entry in the result.
			string sql = "SELECT " +
                    "ARUSOK_ID, " +
                    "ARUSOK_AR, " +
                    "USOK_AREAET_ID, " +
                    "AREAET_NAMN, " +
                    "AREAET_AREAKOD, " +
                    "USOK_RED_ID, " +
                    "RED_NAMN, " +
                    "RED_KOD, " +
                    "USOK_NAMN, " +
                    "STATUS_ID, " +
                    "STATUS_NAMN " +
                "FROM [mart].[KUL_LOV_ARUSOKPLAN] WHERE ARUSOK_ID <> -1";

		    List<AdwArsUndersokning> adwDb3Arsundersokning = new List<AdwArsUndersokning>();
			using (SqlConnection con = new SqlConnection(connectionString))
			{
				using (SqlCommand cmd = new SqlCommand(sql, con))
				{
					try
					{
						con.Open();
						SqlDataReader dataReader = cmd.ExecuteReader();
						while (dataReader.Read())
						{
                            // DBNull.ToString() returns an empty string, so a NULL text column
                            // such as AREAET_NAMN ends up null. The id, year and status columns
                            // must hold integers on every row, because an empty string makes the
                            // conversion throw a FormatException, which is not a SqlException and
                            // so reaches the caller unlogged.
                            adwDb3Arsundersokning.Add(new AdwArsUndersokning
                            {
                                ArsUndersokningId = int.Parse(dataReader["ARUSOK_ID"].ToString()),
                                ArsUndersokningAr = Convert.ToInt32(dataReader["ARUSOK_AR"].ToString()),
                                ArsUndersokningAreaId = Convert.ToInt32(dataReader["USOK_AREAET_ID"].ToString()),
                                ArsUndersokningAreaNamn = string.IsNullOrEmpty(dataReader["AREAET_NAMN"].ToString()) ? null : dataReader["AREAET_NAMN"].ToString(),
                                ArsUndersokningAreaKod = string.IsNullOrEmpty(dataReader["AREAET_AREAKOD"].ToString()) ? null : dataReader["AREAET_AREAKOD"].ToString(),
                                ArsUndersokningRedskapId = Convert.ToInt32(dataReader["USOK_RED_ID"].ToString()),
                                ArsUndersokningRedskapNamn = string.IsNullOrEmpty(dataReader["RED_NAMN"].ToString()) ? null : dataReader["RED_NAMN"].ToString(),
                                ArsUndersokningRedskapKod = string.IsNullOrEmpty(dataReader["RED_KOD"].ToString()) ? null : dataReader["RED_KOD"].ToString(),
                                ArsUndersokningNamn = string.IsNullOrEmpty(dataReader["USOK_NAMN"].ToString()) ? null : dataReader["USOK_NAMN"].ToString(), 
                                ArsUndersokningStatusId = Convert.ToInt32(dataReader["STATUS_ID"].ToString()),
                                ArsUndersokningStatusNamn = string.IsNullOrEmpty(dataReader["STATUS_NAMN"].ToString()) ? null : dataReader["STATUS_NAMN"].ToString(),
                            });
                        }
                        dataReader.Close();

                        // Appended after the loop, so three rows read give four items, the last
                        // with id -1, name "-" and every other field at its default.
                        adwDb3Arsundersokning.Add(new AdwArsUndersokning { ArsUndersokningId = -1, ArsUndersokningNamn = "-" });
                        return adwDb3Arsundersokning;
                    }
					catch (SqlException e)
					{
						// GetCurrentMethod, called inside the catch, names this method and its
						// class for the log entry.
						string callerclassname = System.Reflection.MethodBase.GetCurrentMethod()?.DeclaringType?.Name;
						string callingmethodname = System.Reflection.MethodBase.GetCurrentMethod()?.Name;
						ErrorLogger.Log(e, callerclassname, callingmethodname);
						// The bare throw passes on the same exception with its stack trace intact.
						throw;
					}
				}
			}
		}
	}
}
