/*
 * Reads gonad status rows from the mart view KUL_LOV_GONADSTATUS into AdwGonadstatus objects with
 * a status type id, name, code, female and male explanations and a comparison code. Apart from the
 * id, every column is optional, and blank values become null. The source -1 row is filtered out
 * and replaced by one placeholder with id -1 and name "-" at the end of the list. A SqlException
 * is logged with class and method name and rethrown.
 */
using KREG.Models;
using System.Collections.Generic;
using System.Data.SqlClient;

namespace KREG.Services.ImportExport.AquaDW.LookupImports
{
    public static class GonadstatusImport
    {
        public static List<AdwGonadstatus> ImportGonadstatus(string connectionString)
        {
            // The column names are joined with commas and leading spaces across the concatenated
            // pieces, so the resulting statement stays valid SQL.
            string sql = "SELECT GONST_ID, " +
                                 "GONST_GONSTYP_ID," +
                                 " GONST_NAMN," +
                                 "GONST_KOD,"+
                                 " GONST_FORKL_HONA," +
                                 " GONST_FORKL_HANE," +
                                 " GONST_JMFKOD " +
                          "FROM [mart].[KUL_LOV_GONADSTATUS] " + "WHERE GONST_ID <> -1";

            List<AdwGonadstatus> adwGonadstatus = new List<AdwGonadstatus>();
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
                            // The type id is parsed to a nullable int and the two codes to
                            // nullable decimals. An empty GONST_GONSTYP_ID gives null, and "3"
                            // gives 3. The empty-string check runs first, so a NULL column never
                            // reaches Parse.
                            adwGonadstatus.Add(
                                new AdwGonadstatus
                                {
                                    Id = int.Parse(dataReader["GONST_ID"].ToString()),
                                    AdwGonadstatusTypId = string.IsNullOrEmpty(dataReader["GONST_GONSTYP_ID"].ToString()) ? (int?) null : int.Parse(dataReader["GONST_GONSTYP_ID"]?.ToString()),
                                    GonstNamn = string.IsNullOrEmpty(dataReader["GONST_NAMN"].ToString()) ? null : dataReader["GONST_NAMN"].ToString(),
                                    GonstKod = string.IsNullOrEmpty(dataReader["GONST_KOD"].ToString()) ? (decimal?)null : decimal.Parse(dataReader["GONST_KOD"]?.ToString()),
                                    GonstForklHona = string.IsNullOrEmpty(dataReader["GONST_FORKL_HONA"].ToString()) ? null : dataReader["GONST_FORKL_HONA"].ToString(),
                                    GonstForklHane = string.IsNullOrEmpty(dataReader["GONST_FORKL_HANE"].ToString()) ? null : dataReader["GONST_FORKL_HANE"].ToString(),
                                    GonstJmfKod = string.IsNullOrEmpty(dataReader["GONST_JMFKOD"].ToString()) ? (decimal?)null : decimal.Parse(dataReader["GONST_JMFKOD"]?.ToString()),
                                });

                        }

                        dataReader.Close();
                        // The placeholder is added after the reader is closed. With five rows
                        // read, the list ends with a sixth entry, id -1 and name "-", whose other
                        // fields keep their defaults.
                        adwGonadstatus.Add(new AdwGonadstatus { Id = -1, GonstNamn = "-" });
                        return adwGonadstatus;
                    }
                    catch (SqlException e)
                    {
                        // Reflection inside the catch yields this method's class and name for
                        // ErrorLogger before the rethrow.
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
