using System;
using System.Linq;

namespace DBConnectionLayer
{
    /// <summary>
    /// Use this attribute to indicate the DBFieldName if different from the property name or to control copying.
    /// 
    /// Local duplicates of database table rows can be made using DBGlobalCache.Replace.  The default behaviour is to
    /// duplicate all fields, as if [DBFieldName(.., true)] had been set.  To suppress
    /// field copying, use [DBFieldName(..., false)]
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class DBFieldName : System.Attribute
    {
        /// <summary>
        /// Column name used in place of the property name; null if the attribute passes null.
        /// </summary>
        public readonly string dbfieldname;
        /// <summary>
        /// Defaults to true, so the one-argument constructor keeps the field in copies made by
        /// Replace.
        /// </summary>
        public readonly bool makeCopy = true;
        /// <summary>
        /// Specify the DB field name
        /// </summary>
        /// <param name="custom">custom field name</param>
        public DBFieldName(string custom)
        {
            this.dbfieldname = custom;
        }
        /// <summary>
        /// Specify the DB field name and whether it is subject to copying
        /// </summary>
        /// <param name="custom">custom field name</param>
        /// <param name="makeCopy">is the field copied by DBGlobalCache.Replace?</param>
        public DBFieldName(string custom, bool makeCopy)
        {
            this.dbfieldname = custom;
            // Passing false makes Replace skip this property, leaving the target's value
            // unchanged.
            this.makeCopy = makeCopy;
        }

    }
}
