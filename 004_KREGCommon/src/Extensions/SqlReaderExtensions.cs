/*
 * Tests a named column of the current row for a database null; GetOrdinal throws if the column
 * does not exist.
 */
using System.Data.SqlClient;

namespace KREG.Common.Extensions
{
    public static class SqlReaderExtensions
    {
        public static bool IsValueNull(this SqlDataReader reader, string columnName)
        {
            var indexOfColumnName = reader.GetOrdinal(columnName);
            return (reader.IsDBNull(indexOfColumnName)); 
        }
    }
}
