/*
 * Loads AdwSymptomsjukdom rows except id -1, keeps only those whose SYMSJUK_AKTUELL is exactly
 * "J", and appends a placeholder with id -1 and name "-". Unlike the sibling lookups, this filter
 * is applied in C# after reading, not in the SQL.
 */
using KREG.Models;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Reflection;

namespace KREG.Services.ImportExport.AquaDW.LookupImports
{
    public static class SymptomsjukdomImport
    {
        public static List<AdwSymptomsjukdom> ImportSymptomsjukdom(string connectionString)
        {
            List<AdwSymptomsjukdom> symptomsJukdom = new List<AdwSymptomsjukdom>();
            string queryString = "SELECT SYMSJUK_ID, SYMSJUK_NAMN, SYMSJUK_INFO, SYMSJUK_AKTUELL "
                                  + "FROM [mart].[KUL_LOV_SYMPTOMSJUKDOM]"
                                  + "WHERE SYMSJUK_ID <> -1";

            using SqlConnection conn = new SqlConnection(connectionString);
            using SqlCommand comm = new SqlCommand(queryString, conn);
            try
            {
                conn.Open();
                SqlDataReader dataReader = comm.ExecuteReader();

                while (dataReader.Read())
                {
                    // NULL or empty becomes null, which never equals "J". The comparison is
                    // ordinal and case-sensitive, so "j" or "J " is skipped. For example, rows
                    // with values J, N and NULL give one entry plus the placeholder.
                    string aktuell = string.IsNullOrEmpty(dataReader["SYMSJUK_AKTUELL"].ToString()) ? null : dataReader["SYMSJUK_AKTUELL"].ToString();

                    if (aktuell == "J")
                    {
                        // SymsjukKod holds the id column's text, so an id of 17 gives "17". The
                        // placeholder leaves it unset.
                        symptomsJukdom.Add(new AdwSymptomsjukdom
                        {
                            SymsjukId = int.Parse(dataReader["SYMSJUK_ID"].ToString()),
                            SymsjukNamn = string.IsNullOrEmpty(dataReader["SYMSJUK_NAMN"].ToString()) ? null : dataReader["SYMSJUK_NAMN"].ToString(),
                            SymsjukInfo = string.IsNullOrEmpty(dataReader["SYMSJUK_INFO"].ToString()) ? null : dataReader["SYMSJUK_INFO"].ToString(),
                            SymsjukKod = dataReader["SYMSJUK_ID"].ToString()
                        });
                    }
                }
                dataReader.Close();

                symptomsJukdom.Add(new AdwSymptomsjukdom { SymsjukId = -1, SymsjukNamn = "-" });

                return symptomsJukdom;
            }
            catch (SqlException ex)
            {
                // Only SqlException is logged, with reflected class and method names, and then
                // rethrown unchanged.
                string className = MethodBase.GetCurrentMethod()?.DeclaringType?.Name;
                string methodName = MethodBase.GetCurrentMethod()?.Name;
                ErrorLogger.Log(ex, className, methodName);
                throw;
            }
        }
    }
}
