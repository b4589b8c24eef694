/*
 * Reads gonad status types from the mart view KUL_LOV_GONADSTATUSTYP into AdwGonadstatusTyp
 * objects with name, info and an optional sort number. The -1 row is excluded in SQL, and one
 * placeholder with id -1 and name "-" is appended after all rows, so the list holds exactly one -1
 * entry, at its end. A SqlException is logged and rethrown.
 */
using KREG.Models;
using System.Collections.Generic;
using System.Data.SqlClient;

namespace KREG.Services.ImportExport.AquaDW.LookupImports
{
    public static class GonadstatusTypImport
    {
        public static List<AdwGonadstatusTyp> ImportGonadstatusTyp(string connectionString)
        {
            // A trailing space after the filter does not affect the statement. The -1 exclusion
            // keeps the placeholder added later from being duplicated.
            string sql = "SELECT GONSTYP_ID, " +
                                 "GONSTYP_NAMN, " +
                                 "GONSTYP_INFO, " +
                                 "GONSTYP_SORTERING " +
                          "FROM  [mart].[KUL_LOV_GONADSTATUSTYP] " +
                          "WHERE GONSTYP_ID <> -1 ";

            List<AdwGonadstatusTyp> adwGonadstatusTyps = new List<AdwGonadstatusTyp>();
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
                            // GONSTYP_SORTERING may be NULL, which gives a null sort number rather
                            // than zero. Name and info map an empty value to null the same way.
                            adwGonadstatusTyps.Add(
                                new AdwGonadstatusTyp
                                {
                                    Id = int.Parse(dataReader["GONSTYP_ID"].ToString()),
                                    GonsTypNamn = string.IsNullOrEmpty(dataReader["GONSTYP_NAMN"].ToString()) ? null : dataReader["GONSTYP_NAMN"].ToString(),
                                    GonsTypInfo = string.IsNullOrEmpty(dataReader["GONSTYP_INFO"].ToString()) ? null : dataReader["GONSTYP_INFO"].ToString(),
                                    GonsTypSortering = string.IsNullOrEmpty(dataReader["GONSTYP_SORTERING"].ToString()) ? (int?)null : int.Parse(dataReader["GONSTYP_SORTERING"].ToString()),
                                });
                        }

                        dataReader.Close();
                        // With no rows in the view, the result still holds this single
                        // placeholder.
                        adwGonadstatusTyps.Add(new AdwGonadstatusTyp{Id = -1, GonsTypNamn = "-"});
                        return adwGonadstatusTyps;
                    }
                    catch (SqlException e)
                    {
                        // The logged class and method names come from reflection inside the catch.
                        string callerclassname = System.Reflection.MethodBase.GetCurrentMethod()?.DeclaringType?.Name;
                        string callingmethodname = System.Reflection.MethodBase.GetCurrentMethod()?.Name;
                        ErrorLogger.Log(e, callerclassname, callingmethodname);
                        throw;
                    }
                }
            }
        }
    }
}
