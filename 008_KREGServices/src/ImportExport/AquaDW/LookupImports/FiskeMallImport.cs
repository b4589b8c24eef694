/*
 * Imports rows from [mart].[KUL_LOV_FISKEMALL] into AdwFiskeMall objects and separately supplies a
 * placeholder with ID -1. Unlike most imports here, the query does not exclude ID -1, and the
 * placeholder is not appended to the returned list. AddDefaultMall instead adds it through the
 * unit of work, linking it to the area and person entities that carry the same ID. The MALL column
 * arrives as VARCHAR(MAX) text and passes through ConvertToUtf8 before being stored.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Reflection;
using KREG.Models;
using KREG.Repository.Interfaces;

namespace KREG.Services.ImportExport.AquaDW.LookupImports
{
    public class FiskeMallImport
    {
        /// <summary>
        /// The sentinel -1 serves three roles: the fallback AreaId for rows without an area, the
        /// placeholder's Id, and the key AddDefaultMall uses to fetch the area and the person.
        /// </summary>
        private const int DefaultValue = -1;

        public static List<AdwFiskeMall> ImportFiskeMall(string connectionString)
        {
            var result = new List<AdwFiskeMall>();

            using (var cnn = new SqlConnection(connectionString))
            using (var cmd = new SqlCommand(
                @"SELECT FISKEMALL_ID, 
                            FISKEMALL_NAMN, 
                            FISKEMALL_AREAET_ID, 
                            CAST(FISKEMALL_DATA AS VARCHAR(MAX)) MALL, 
                            FISKEMALL_MIME_TYPE, 
                            FISKEMALL_UPDATETIME, 
                            FISKEMALL_UPUSER_ID, 
                            FISKEMALL_INFO,
                            FISKEMALL_MALLTYP,
                            FISKEMALL_MALLTYPNR

                    FROM [mart].[KUL_LOV_FISKEMALL]", cnn))
            {
                try
                {
                    cnn.Open();
                    var reader = cmd.ExecuteReader();
                    while (reader.Read())
                    {
                        // ID, update time and user ID are required. Empty values there make
                        // Int32.Parse or DateTime.Parse throw FormatException, which escapes the
                        // SqlException handler. DateTime.Parse uses the current culture. A missing
                        // type number becomes 1 and a missing area becomes -1.
                        result.Add(new AdwFiskeMall
                        {
                            Id = Int32.Parse(reader["FISKEMALL_ID"].ToString()),
                            Namn = string.IsNullOrEmpty(reader["FISKEMALL_NAMN"].ToString()) ? null : reader["FISKEMALL_NAMN"].ToString(),
                            AreaId = string.IsNullOrEmpty(reader["FISKEMALL_AREAET_ID"].ToString()) ? DefaultValue : Int32.Parse(reader["FISKEMALL_AREAET_ID"].ToString()),
                            Mall = ConvertToUtf8(string.IsNullOrEmpty(reader["MALL"].ToString()) ? null : reader["MALL"].ToString()),
                            MimeType = string.IsNullOrEmpty(reader["FISKEMALL_MIME_TYPE"].ToString()) ? null : reader["FISKEMALL_MIME_TYPE"].ToString(),
                            UpDateTime = DateTime.Parse(reader["FISKEMALL_UPDATETIME"].ToString()),
                            PersId = Int32.Parse(reader["FISKEMALL_UPUSER_ID"].ToString()),
                            Info = string.IsNullOrEmpty(reader["FISKEMALL_INFO"].ToString()) ? null : reader["FISKEMALL_INFO"].ToString(),
                            Malltyp = string.IsNullOrEmpty(reader["FISKEMALL_MALLTYP"].ToString()) ? null : reader["FISKEMALL_MALLTYP"].ToString(),
                            MallTypNr = string.IsNullOrEmpty(reader["FISKEMALL_MALLTYPNR"].ToString()) ? 1 : Int32.Parse(reader["FISKEMALL_MALLTYPNR"].ToString())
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
        /// Only stages the placeholder with Add; nothing is saved in this method. It relies on
        /// unitOfWork resolving area -1 and person -1. new DateTime() is DateTime.MinValue, and
        /// Mall and MimeType are empty strings rather than null.
        /// </summary>
        public static void AddDefaultMall(IUnitOfWork unitOfWork)
        {
            var defaultMall = new AdwFiskeMall
            {
                AdwArea = unitOfWork.AdwArea.Get(DefaultValue),
                AdwPersonCreator = unitOfWork.AdwPerson.Get(DefaultValue),
                UpDateTime = new DateTime(),
                Mall = string.Empty,
                MimeType = string.Empty,
                Namn = "-",
                Id = DefaultValue
            };
            unitOfWork.AdwFiskeMall.Add(defaultMall);
        }

        /// <summary>
        /// Encodes the text with Encoding.Default and decodes the bytes as UTF-8, so the result
        /// depends on the platform's default encoding. Where that default is already UTF-8, the
        /// text comes back unchanged. Null is returned as null.
        /// </summary>
        private static string ConvertToUtf8(string value)
        {
            if (value == null)
                return null;
            var bytes  = System.Text.Encoding.Default.GetBytes(value); 
            return System.Text.Encoding.UTF8.GetString (bytes); 
        }
    }
}
