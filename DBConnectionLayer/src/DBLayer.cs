using System;
using System.Collections.Generic;
using System.Reflection;

namespace DBConnectionLayer
{
    public static class DBLayer
    {
        /// <summary>
        /// Replacements that Utils.Transliterate uses for single characters; empty unless the host
        /// fills it.
        /// </summary>
        public static Dictionary<char, string> TransliterationTable = new Dictionary<char, string>();

        /// <summary>
        /// With reload false, returns the live record that DBGlobalCache holds, else loads it and
        /// adds it; with reload true, always loads. Null when no row has the key.
        /// </summary>
        public static T GetObjectByKey<T>(object key, bool reload) where T : DBBaseObject
        {
            T record = Activator.CreateInstance<T>();
            if (!reload)
            {
                T cached = DBGlobalCache.Get<T>(key, record.OriginalTableName);
                if (cached != null)
                {
                    return cached;
                }
            }
            List<T> found = Load<T>(record.OriginalKeyField + "=@p0", key);
            if (found.Count == 0)
            {
                return null;
            }
            return reload ? found[0] : DBGlobalCache.Add(found[0]);
        }

        /// <summary>
        /// Loads every row of T's table that matches the filter (all rows when it is empty); the
        /// values are passed to the filter as @p0, @p1, ...
        /// </summary>
        internal static List<T> Load<T>(string whereFilter, params object[] values) where T : DBBaseObject
        {
            T first = Activator.CreateInstance<T>();
            string cmd = string.Format("SELECT {0}, Convert(int, OptiLock) FROM {1}", first.OriginalKeyField, first.OriginalTableName);
            if (!string.IsNullOrEmpty(whereFilter))
            {
                cmd += " WHERE " + whereFilter;
            }
            string rows = first._connector.ExecuteCommend("EXE_ME", cmd, values);
            if (rows.Contains("ERROR"))
            {
                throw new InvalidOperationException(rows);
            }

            List<T> records = new List<T>();
            foreach (string row in rows.Split(new string[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] keyAndLock = row.Split('|');
                T record = Activator.CreateInstance<T>();
                PropertyInfo keyProperty = typeof(T).GetProperty(record.KeyField);
                keyProperty.SetValue(record, Convert.ChangeType(keyAndLock[0], keyProperty.PropertyType), null);
                // No row holds OptiLock -1, so Reload finds the record out of date and reads its fields.
                record.OptiLock = -1;
                record.Reload(false);
                record.OptiLock = Convert.ToInt32(keyAndLock[1]);
                record.IsPopulating = false;
                records.Add(record);
            }
            return records;
        }
    }
}
