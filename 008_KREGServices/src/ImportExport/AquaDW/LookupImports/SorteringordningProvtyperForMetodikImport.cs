/*
 * Reads the sort order of individual sample types per method from the mart view
 * KUL_LOV_METODINDPROVTYP. Each row becomes an AdwMetodProvtypSortering holding a method id, a
 * sample type id and a sort number. The list matches the view row for row. SQL errors are logged
 * with class and method name and rethrown.
 */
using KREG.Models;
using System.Collections.Generic;
using System.Data.SqlClient;

namespace KREG.Services.ImportExport.AquaDW.LookupImports
{
    public static class SorteringordningProvtyperForMetodikImport
	{
        public static List<AdwMetodProvtypSortering> ImportSortering(string connectionString)
        {
            // All rows are read, with no filter and no placeholder.
            string sql = "SELECT METODIPROVTYP_METODIND_ID, METODIPROVTYP_IPROVTYP_ID, METODIPROVTYP_SORTERING FROM [mart].[KUL_LOV_METODINDPROVTYP]";

            List<AdwMetodProvtypSortering> adwMetodProvtypSorterings = new List<AdwMetodProvtypSortering>();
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
                            // METODIPROVTYP_METODIND_ID fills AdwIndMetoddId and
                            // METODIPROVTYP_IPROVTYP_ID fills AdwIndProvtypId. All three columns
                            // are parsed as integers with no NULL check, so each must hold a
                            // number on every row, or a FormatException, not handled by the catch
                            // below, leaves the method.
                            adwMetodProvtypSorterings.Add(
                                new AdwMetodProvtypSortering
                                {
                                    AdwIndMetoddId = int.Parse(dataReader["METODIPROVTYP_METODIND_ID"].ToString()),
                                    AdwIndProvtypId = int.Parse(dataReader["METODIPROVTYP_IPROVTYP_ID"].ToString()),
                                    Sortering = int.Parse(dataReader["METODIPROVTYP_SORTERING"].ToString())
                                });
                        }

                        dataReader.Close();
                        // The list is returned only after the whole view has been read, and the
                        // using blocks then close the command and connection.
                        return adwMetodProvtypSorterings;

                    }
                    catch (SqlException e)
                    {
                        // Reflection inside the catch supplies the class and method names that
                        // ErrorLogger records before the rethrow.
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
