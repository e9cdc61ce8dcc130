/*
 * Keeps one shared, weakly held object per key and table, using the key value's text, a tilde and
 * the table name as dictionary key. Add registers or reuses an entry, Get returns the live object
 * or reloads it through DBLayer, Remove drops an entry, and Replace copies mapped property values
 * between objects.
 */
using System;
using System.Collections.Generic;

namespace DBConnectionLayer
{
    public static class DBGlobalCache
    {
        /// <summary>
        /// Weak references let cached objects be collected when nothing else holds them; Add and
        /// Get then see a null Target and refill it.
        /// </summary>
        private static Dictionary<string, WeakReference> _innerList = new Dictionary<string, WeakReference>();
        public static int cacheHiRate = 0;
        public static void Remove<T>(T item) where T : DBBaseObject
        {
            string cacheKey = item.KeyValue.ToString() + "~" + item.OriginalTableName;
            if (_innerList.ContainsKey(cacheKey))
            {
                _innerList.Remove(cacheKey);
            }
        }
        public static T Add<T>(T item) where T : DBBaseObject
        {
            T data = default(T);
            string cacheKey = item.KeyValue.ToString() + "~" + item.OriginalTableName;
            if (!_innerList.ContainsKey(cacheKey))
            {
                _innerList.Add(cacheKey, new WeakReference(item));
                data = item;
            }
            else
            {
                // For an existing key the cached object is returned only if still alive and its
                // OptiLock equals the incoming item's; otherwise the incoming item is stored and
                // returned.
                data = _innerList[cacheKey].Target as T;
                if (data == null)
                {
                    _innerList[cacheKey].Target = item;
                    data = item;
                }
                else if (data.OptiLock != item.OptiLock)
                {
                    _innerList[cacheKey].Target = item;
                    data = _innerList[cacheKey].Target as T;
                }
                else
                    cacheHiRate++;
            }
            // Every object Add returns, new or cached, gets UpdateChildFields set.
            data.UpdateChildFields = true;
            return data;
        }
        public static T Get<T>(object key, string table) where T : DBBaseObject
        {
            // An unknown key yields default without loading; only a known key whose target was
            // collected triggers a reload by key.
            if (_innerList.ContainsKey(key.ToString() + "~" + table))
            {
                T data = _innerList[key.ToString() + "~" + table].Target as T;
                if (data == null)
                {
                    data = DBLayer.GetObjectByKey<T>(key, true);
                    _innerList[key.ToString() + "~" + table].Target = data;
                    return data;
                }
                return data;
            }
            return default(T);
        }
        public static void Replace<T>(T x, T y) where T : DBBaseObject
        {
            System.Reflection.PropertyInfo[] props = typeof(T).GetProperties();
            //
            // get the table name
            //
            object[] custTable = typeof(T).GetCustomAttributes(typeof(DBTableName), false);
            // Classes without DBTableName are left unchanged.
            if (custTable.Length == 0)
            {
                return;
            }
            //
            // Copy each property that has a field attribute
            //
            foreach (System.Reflection.PropertyInfo prop in props)
            {
                object[] custField = prop.GetCustomAttributes(typeof(DBFieldName), true);
                if (custField.Length == 0)
                {
                    continue;
                }

                DBFieldName df = custField[0] as DBFieldName;
                if (df.makeCopy == false)
                {
                    continue;
                }

                object value1 = prop.GetValue(x, null);
                object value2 = prop.GetValue(y, null);
                // y's value overwrites x's only when they differ, so x keeps its identity while
                // taking y's mapped values.
                if (object.Equals(value1, value2) == false)
                {
                    prop.SetValue(x, value2, null);
                }
            }
        }

    }
}
