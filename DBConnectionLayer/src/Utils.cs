/*
 * Helpers for the DB layer: ASCII transliteration by a table plus numeric entities, SQL literals
 * chosen by a value's runtime type, and value equality through EqualityComparer<T>.Default.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlTypes;
using System.Text;

namespace DBConnectionLayer
{
    public static class Utils
    {
        /// <summary>
        /// ASCII out, nothing cut: a character that the table holds takes its replacement, any other
        /// non-ASCII character becomes &amp;#NNNN;.
        /// </summary>
        public static string Transliterate(string text, Dictionary<char, string> table)
        {
            if (text == null)
            {
                return null;
            }
            StringBuilder result = new StringBuilder();
            foreach (char c in text)
            {
                string replacement;
                // The table is tried first, so it can replace ASCII characters too; with a null
                // table only the entity rule applies, e.g. 'é' (233) becomes &#233;.
                if (table != null && table.TryGetValue(c, out replacement))
                {
                    result.Append(replacement);
                }
                else if (c > 127)
                {
                    // Each UTF-16 unit is handled on its own, so a character outside the Basic
                    // Multilingual Plane gives two entities, one for each surrogate.
                    result.AppendFormat("&#{0};", (int)c);
                }
                else
                {
                    result.Append(c);
                }
            }
            return result.ToString();
        }

        /// <summary>
        /// The value as an SQL literal, formatted as DBBaseObject.Save formats its type.
        /// </summary>
        public static string FormatStringByDataType(object value)
        {
            if (value == null)
            {
                return SqlDateTime.Null.ToSqlString().ToString();
            }
            if (value is string)
            {
                // Single quotes are doubled, so it's becomes 'it''s'.
                return string.Format("'{0}'", ((string)value).Replace("'", "''"));
            }
            if (value is DateTime)
            {
                DateTime dt = (DateTime)value;
                // DateTime.MinValue stands for no date and gives NULL; any other date keeps only
                // hours and minutes, dropping seconds.
                return dt == DateTime.MinValue ? SqlDateTime.Null.ToSqlString().ToString() : string.Format("'{0}'", dt.ToString("yyyy-MM-dd HH:mm"));
            }
            if (value is bool)
            {
                return (bool)value ? "1" : "0";
            }
            // A comma decimal separator from the current culture becomes a dot, so 1,5 is written
            // 1.5.
            return value.ToString().Replace(",", ".");
        }

        public static class GenericHelper
        {
            public static bool EqualsByValue<T>(T a, T b)
            {
                return EqualityComparer<T>.Default.Equals(a, b);
            }
        }
    }
}
