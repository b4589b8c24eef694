/*
 * Loads rows from [mart].[KUL_LOV_INDMALBILD] into AdwIndProvMalbild objects, then links each row
 * to its AdwIndProvtyp and AdwKon objects. The import itself records only the keys AdwIndProvtypId
 * and KonId. AddIndProvTypToIndProvMalbild and AddKonToIndProvMalbild resolve those keys against
 * lists from IndProvTypImport and KonImport, so those imports must run first. Both linking methods
 * change the passed rows in place and return nothing.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Reflection;
using KREG.Models;
using KREG.Repository.Interfaces;

namespace KREG.Services.ImportExport.AquaDW.LookupImports
{
    public static class IndProvMalbild
    {
        public static List<AdwIndProvMalbild> ImportMIndProvMalbild(string connectionString)
        {
            var result = new List<AdwIndProvMalbild>();

            using (var cnn = new SqlConnection(connectionString))
            using (var cmd = new SqlCommand(
                @"SELECT INDMBILD_ID, 
                    INDMBILD_IPROVTYP_ID, 
                    INDMBILD_KON_ID, 
                    INDMBILD_URKRIT_ID, 
                    INDMBILD_MIN, 
                    INDMBILD_MAX, 
                    INDMBILD_ANTALINDIVIDER, 
                    INDMBILD_INTERVALL,
                    INDMBILD_BEROENDEINFO,
                    INDMBILD_INFO,
                    IPROVTYP_ID, 
                    IPROVTYP_NAMN, 
                    IPROVTYP_ENHET, 
                    IPROVTYP_ANALYS, 
                    IPROVTYP_SPEC, 
                    IPROVTYP_PROCESS_ID, 
                    IPROVTYP_INFO, 
                    IPROVTYP_SORTERING,
                    URKRIT_ID,
                    URKRIT_NAMN,
                    URKRIT_INFO
                FROM[mart].[KUL_LOV_INDMALBILD]", cnn))
            {
                try
                {
                    // Errors from the database are logged with this class and method name and
                    // rethrown. The connection is closed by the using block as the exception
                    // leaves it.
                    cnn.Open();
                    var reader = cmd.ExecuteReader();
                    while (reader.Read())
                    {
                        // Only ID and KonId are required integers. Empty numeric columns fall back
                        // differently: MinLangdklass and AntalIndivider become 0, while
                        // MaxLangdklass and AdwIndProvtypId become null. Enhet is taken from the
                        // joined IPROVTYP_ENHET column, not from an INDMBILD column.
                        result.Add(new AdwIndProvMalbild
                        {
                            Id = Int32.Parse(reader["INDMBILD_ID"].ToString()),
                            KonId = Int32.Parse(reader["INDMBILD_KON_ID"].ToString()),
                            MinLangdklass = string.IsNullOrEmpty(reader["INDMBILD_MIN"].ToString()) ? 0 : Int32.Parse(reader["INDMBILD_MIN"].ToString()),
                            MaxLangdklass = string.IsNullOrEmpty(reader["INDMBILD_MAX"].ToString()) ? (int?)null : Int32.Parse(reader["INDMBILD_MAX"].ToString()),
                            AntalIndivider = string.IsNullOrEmpty(reader["INDMBILD_ANTALINDIVIDER"].ToString()) ? 0 : Int32.Parse(reader["INDMBILD_ANTALINDIVIDER"].ToString()),
                            Intervall = string.IsNullOrEmpty(reader["INDMBILD_INTERVALL"].ToString()) ? null : reader["INDMBILD_INTERVALL"].ToString(),
                            Beroende = string.IsNullOrEmpty(reader["INDMBILD_BEROENDEINFO"].ToString()) ? null : reader["INDMBILD_BEROENDEINFO"].ToString(),
                            Info = string.IsNullOrEmpty(reader["INDMBILD_INFO"].ToString()) ? null : reader["INDMBILD_INFO"].ToString(),
                            
                            Enhet = string.IsNullOrEmpty(reader["IPROVTYP_ENHET"].ToString()) ? null : reader["IPROVTYP_ENHET"].ToString(),
                            AdwIndProvtypId = string.IsNullOrEmpty(reader["INDMBILD_IPROVTYP_ID"].ToString()) ? (int?) null : int.Parse(reader["INDMBILD_IPROVTYP_ID"].ToString())
                        });
                    }
                    reader.Close();

                    return result;
                }
                catch (SqlException ex)
                {
                    string currentClass = MethodBase.GetCurrentMethod()?.DeclaringType?.Name;
                    string currentMethod = MethodBase.GetCurrentMethod()?.Name;
                    ErrorLogger.Log(ex, currentClass, currentMethod);
                    throw;
                }
            }
        }

        /// <summary>
        /// Precondition: every row's AdwIndProvtypId must equal the Id of some entry in
        /// indProvTyper, or First throws InvalidOperationException. A row whose AdwIndProvtypId is
        /// null matches nothing, because comparing an int with a null int? is false. When several
        /// types share an Id, the first one in list order is used.
        /// </summary>
        public static void AddIndProvTypToIndProvMalbild(List<AdwIndProvMalbild> indProvmalbild,
            List<AdwIndProvtyp> indProvTyper)
        {
            foreach (var provMalbild in indProvmalbild)
            {
                var provTyp = provMalbild.AdwIndProvtypId;
                provMalbild.AdwIndProvtyp = indProvTyper.First(i => i.Id == provTyp);
            }
        }

        /// <summary>
        /// Same lookup for AdwKon objects by KonId. A KonId with no matching Id in kon makes First
        /// throw InvalidOperationException and stops the loop, leaving earlier rows already linked.
        /// </summary>
        public static void AddKonToIndProvMalbild(List<AdwIndProvMalbild> indProvmalbild, List<AdwKon> kon)
        {
            foreach (var provMalbild in indProvmalbild)
            {
                var konId = provMalbild.KonId;
                provMalbild.AdwKon = kon.First(k => k.Id == konId);
            }
        }
    }
}
