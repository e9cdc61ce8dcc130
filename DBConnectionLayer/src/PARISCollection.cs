using System.Collections.Generic;

namespace DBConnectionLayer
{
    /// <summary>
    /// The records of T's table that match a WHERE filter (every row when it is null or empty).
    /// </summary>
    public class PARISCollection<T> : List<T> where T : DBBaseObject
    {
        /// <param name="useCache">true: each record goes through DBGlobalCache.Add, and the record it returns is kept</param>
        public PARISCollection(bool useCache, string whereFilter)
        {
            foreach (T record in DBLayer.Load<T>(whereFilter))
            {
                Add(useCache ? DBGlobalCache.Add(record) : record);
            }
        }
    }
}
