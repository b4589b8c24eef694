/*
 * Reads the Aldersstruktur lookup rows from [mart].[KUL_LOV_ALDERSTRUKTUR] into AdwAldersstruktur
 * objects, then attaches their combination rows. ImportAldersstruktur leaves out the table's own
 * ID -1 row and appends its own -1 entry named "-" at the end. On success the returned list
 * therefore holds exactly one -1 entry, and it is the last one.
 * AddAldersstrukturKombinationToAldersStruktur takes that list and the output of
 * AldersstrukturKombinationImport, and links combinations to structures by AldersstrukturId.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Reflection;
using KREG.Models;
using KREG.Repository.Interfaces;

namespace KREG.Services.ImportExport.AquaDW.LookupImports
{
    public class AldersstrukturImport
    {
        public static List<AdwAldersstruktur> ImportAldersstruktur(string connectionString)
        {
            var result = new List<AdwAldersstruktur>();

            using (var cnn = new SqlConnection(connectionString))
            using (var cmd = new SqlCommand(
                @"SELECT ALDSTRUKT_ID, ALDSTRUKT_KOD, ALDSTRUKT_NAMN, ALDSTRUKT_INFO, ALDSTRUKT_SORTERING FROM [mart].[KUL_LOV_ALDERSTRUKTUR] WHere ALDSTRUKT_ID <> -1", cnn))
            {
                // SQL errors from opening, executing or reading are logged through ErrorLogger and
                // rethrown with throw;, so the caller gets the original exception and stack. The
                // using blocks close the connection on both paths.
                try
                {
                    cnn.Open();
                    var reader = cmd.ExecuteReader();
                    while (reader.Read())
                    {
                        // ID, code and sort order must be non-empty integers. A NULL column reads
                        // as an empty string from ToString, and int.Parse then throws
                        // FormatException, which this SqlException handler does not catch or log.
                        // An empty name or info becomes null.
                        result.Add(new AdwAldersstruktur()
                        {
                            AldersstrukturId = int.Parse(reader["ALDSTRUKT_ID"].ToString()),
                            AldersstrukturKod = int.Parse(reader["ALDSTRUKT_KOD"].ToString()),
                            AldersstrukturSortering = int.Parse(reader["ALDSTRUKT_SORTERING"].ToString()),
                            AldersstrukturNamn = string.IsNullOrEmpty(reader["ALDSTRUKT_NAMN"].ToString()) ? null : reader["ALDSTRUKT_NAMN"].ToString(),
                            AldersstrukturInfo = string.IsNullOrEmpty(reader["ALDSTRUKT_INFO"].ToString()) ? null : reader["ALDSTRUKT_INFO"].ToString(),
                        });
                    }
                    reader.Close();

                    //Add Default value
                    result.Add(new AdwAldersstruktur
                    {
                        AldersstrukturId = -1,
                        AldersstrukturNamn = "-"
                    });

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

        public static void AddAldersstrukturKombinationToAldersStruktur(IEnumerable<AdwAldersstruktur> adwAldersstrukturer, IEnumerable<AdwAldersstrukturKombination> adwAldersstrukturKombinationer)
        {
            // The -1 placeholder is skipped, so its AdwAldersstrukturKombinationer property is
            // left as it was.
            foreach (var aldersstruktur in adwAldersstrukturer.Where(a => a.AldersstrukturId != -1))
            {
                var aldersStrukturId = aldersstruktur.AldersstrukturId;
                
                // Each call replaces the list rather than appending to it, so running the method
                // twice does not duplicate entries.
                aldersstruktur.AdwAldersstrukturKombinationer = new List<AdwAldersstrukturKombination>();

                // Scans every combination for each structure, so the cost grows with structures
                // times combinations. A combination whose AldersstrukturId matches no structure is
                // attached nowhere.
                foreach (var aldersstrukturKombination in adwAldersstrukturKombinationer.Where(a => a.AldersstrukturId == aldersStrukturId))
                {
                    aldersstruktur.AdwAldersstrukturKombinationer.Add(aldersstrukturKombination);
                }
            }
        }
    }
}
