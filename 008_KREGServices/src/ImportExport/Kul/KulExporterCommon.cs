/*
 * Builds SQL literal text for INSERT statements by appending column values to a shared
 * StringBuilder. Each helper writes one value and, by default, a trailing ", " separator. Strings
 * are quoted with single quotes doubled, nulls become NULL, dates go through TO_DATE, and long
 * text becomes concatenated to_clob pieces. Callers open a statement, add columns in the table's
 * column order, pass false as the comma flag for the last column, and close the parenthesis.
 * InsertKommentar follows this sequence, then stores the statement and clears the builder.
 */
using System;
using System.Collections.Generic;
using System.Text;
using KREG.Common.Extensions;
using KREG.Models;

namespace KREG.Services.ImportExport.Kul
{
    public static class KulExporterCommon
    {
        /// <summary>
        /// Readable value for the comma flag when writing a statement's last column.
        /// </summary>
        public const bool NoCommaAfterColumn = false;
        /// <summary>
        /// Written by AddNumberColumnForOmgDataValue in place of NULL when the value is missing.
        /// </summary>
        private const string NoValueExists = "999";

        /// <summary>
        /// Null or empty text becomes the quoted word 'NULL' inside clobToBlob, not SQL NULL.
        /// </summary>
        public static void AddBlobColumn(string stringValue, StringBuilder sb, bool addCommaAfterColumn = true)
        {
            if (string.IsNullOrEmpty(stringValue))
            {
                stringValue = "NULL";
            }

            sb.Append("clobToBlob('");
            sb.Append(EscapeQuotes(stringValue));
            sb.Append("')");

            if (addCommaAfterColumn)
            {
                AddComma(sb);
            }
        }

        /// <summary>
        /// Null becomes an empty literal ''; it's is written as 'it''s'.
        /// </summary>
        public static void AddStringColumn(string stringValue, StringBuilder sb, bool addCommaAfterColumn = true)
        {
            if (string.IsNullOrEmpty(stringValue))
            {
                stringValue = string.Empty;
            }

            sb.Append("'");
            sb.Append(EscapeQuotes(stringValue));
            sb.Append("'");

            if (addCommaAfterColumn)
            {
                AddComma(sb);
            }
        }

        /// <summary>
        /// addColon controls the trailing comma, like the other helpers' flags.
        /// </summary>
        public static void AddIntColumn(int? intValue, StringBuilder sb, bool addColon = true, bool keepIdValue = false)
        {
            if (keepIdValue)
            {
                sb.Append(intValue == null ? "NULL" : intValue.ToString());
            }
            else
            {
                // Unless keepIdValue is set, -1 is written as NULL like a missing value; -1 gives
                // NULL, 5 gives 5.
                sb.Append(intValue == null || intValue == -1 ? "NULL" : intValue.ToString());
            }

            if (addColon)
            {
                AddComma(sb);
            }
        }

        public static void AddDateColumn(DateTime? date, StringBuilder sb, bool addCommaAfterColumn = true)
        {
            if (date == null)
            {
                sb.Append("NULL");
            }
            else
            {
                sb.Append("TO_DATE('");
                // ToShortDateString uses the current culture, so the text matches the 'YYYY-MM-DD'
                // mask only where that culture prints year, month, day in that order.
                sb.Append(date.Value.ToShortDateString());
                sb.Append("', 'YYYY-MM-DD')");
            }

            if (addCommaAfterColumn)
            {
                AddComma(sb);
            }
        }
 
        /* This function adds datetime to the format YYYY-MM-DD, HH:MM:SS
         */
        public static void AddDateTimeColumn(DateTime? date, StringBuilder sb, bool addCommaAfterColumn = true)
        {
            if (date == null)
            {
                sb.Append("NULL");
            }
            else
            {
                sb.Append("TO_DATE('");
                // Joins the culture-formatted short date and long time with a space; both parts
                // depend on the current culture's formats.
                sb.Append(date.Value.ToShortDateString() + " " + date.Value.ToLongTimeString());
                sb.Append("', 'YYYY-MM-DD, HH24:MI:SS')");
            }

            if (addCommaAfterColumn)
            {
                AddComma(sb);
            }
        }

        public static void AddYesNoColumn(bool? valueExists, StringBuilder sb, bool addCommaAfterColumn = true)
        {
            // Only true gives 'J'; both false and null give 'N'.
            var yesNoWord = valueExists == true ? "J" : "N";

            sb.Append("'");
            sb.Append(yesNoWord);
            sb.Append("'");

            if (addCommaAfterColumn)
            {
                AddComma(sb);
            }
        }

        public static void AddNumberColumn(decimal? decimalValue, StringBuilder sb, bool addCommaAfterColumn = true)
        {
            // Replacing ',' with '.' keeps numbers printed under a comma-decimal culture valid in
            // SQL: 3,5 becomes 3.5.
            sb.Append(decimalValue == null ? "NULL" : decimalValue.ToString().Replace(',', '.'));

            if (addCommaAfterColumn)
            {
                AddComma(sb);
            }
        }

        public static void AddNumberColumnForOmgDataValue(decimal? decimalValue, StringBuilder sb, bool addCommaAfterColumn = true)
        {
            // Same as AddNumberColumn, except a missing value is written as the unquoted number
            // 999 instead of NULL.
            sb.Append(decimalValue == null ? NoValueExists : decimalValue.ToString().Replace(',', '.'));

            if (addCommaAfterColumn)
            {
                AddComma(sb);
            }
        }

        public static void AddNextValFromSequence(string sequence, StringBuilder sb, bool addCommaAfterColumn = true)
        {
            // The sequence name is inserted unquoted, and its nextval lets the database assign the
            // id.
            sb.Append(sequence + ".nextval");

            if (addCommaAfterColumn)
            {
                AddComma(sb);
            }
        }

        /// <summary>
        /// The builder should be empty on entry, because its whole contents become the statement.
        /// Columns follow the listed column order, and only the last is written without a comma.
        /// </summary>
        public static void InsertKommentar(ICollection<string> sqlInsertList, StringBuilder sb, KregKommentar kregKommentar)
        {
            sb.Append("Insert into KREG_KOMMENTAR (KOMM_ID, KUL_ID, PARENT_ID, PARENT_TABLE, PERS_ID, KOMMENTAR, DATUM, SUBTYP) values (");
            AddIntColumn(kregKommentar.Id, sb);
            AddIntColumn(kregKommentar.KulId, sb);
            AddIntColumn(kregKommentar.ParentId, sb);
            AddStringColumn(kregKommentar.ParentTable, sb);
            AddIntColumn(kregKommentar.PersId, sb);
            AddStringColumn(kregKommentar.Kommentar, sb);
            AddDateColumn(kregKommentar.Datum, sb);
            // The subtype enum is cast to its integer, so -1 or null become NULL like the other
            // ids.
            AddIntColumn((int?)kregKommentar.KonKommentarSubTyp, sb, false);
            sb.Append(")");
            // Stores the finished statement, then clears the builder so the caller can reuse it.
            sqlInsertList.Add(sb.ToString());
            sb.Clear();
        }

        public static void AddClobColumn(string stringValue, StringBuilder sb, bool addCommaAfterColumn = true)
        {
            // Text over 3950 characters is cut by StringExtensions.SplitBy with size 3950. Quotes
            // are escaped per piece after splitting, so a doubled quote never straddles two
            // literals.
            if (stringValue.Length > 3950)
            {
                var splittedStrings = StringExtensions.SplitBy(stringValue, 3950);
                var index = 0;
                foreach (var splittedString in splittedStrings)
                {
                    // The first piece opens with a space and later ones with ||, producing
                    // to_clob('a')|| to_clob('b').
                    sb.Append(index == 0 ? " to_clob('" : "|| to_clob('");
                    sb.Append(EscapeQuotes(splittedString));
                    sb.Append("')");
                    index++;
                }
            }
            else
            {
                sb.Append("to_clob('" + EscapeQuotes(stringValue) + "')");
            }

            if (addCommaAfterColumn)
            {
                AddComma(sb);
            }
        }

        private static void AddComma(StringBuilder sb) => sb.Append(", ");

        /// <summary>
        /// Doubles single quotes so each value stays inside its SQL literal; null passes through as
        /// null.
        /// </summary>
        private static string EscapeQuotes(string value) => value?.Replace("'", "''");
    }
}
