using System;
using System.Collections.Generic;

namespace DBConnectionLayer
{
    /// <summary>
    /// Use this attribute to indicate that a class is mapped by the DBLayer ORM layer to
    /// a database table.  You must use this attribute along with the DBFieldName or DBKey
    /// property attribute on its mapped properties.  Each attribute-decorated
    /// property of the class maps to a column of the database table.
    /// 
    /// Any property that is not attribute-decorated AND NOT returning any IEnumerable list
    /// type is not mapped to the database.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class DBTableName : System.Attribute
    {
        /// <summary>
        /// Table name also selects the cache partition, since cache keys combine key value and
        /// table name.
        /// </summary>
        public readonly string dbtablename;
        /// <summary>
        /// Specify the db Table name that is associated with the class
        /// </summary>
        /// <param name="custom">Table name, ex: "PC_Computers"</param>
        public DBTableName(string custom)
        {
            // Stored as given; no check for null or empty names.
            this.dbtablename = custom;
        }
    }
}
