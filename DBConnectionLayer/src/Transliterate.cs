using System;
using System.Linq;

namespace DBConnectionLayer
{
    /// <summary>
    /// Use this attribute on string property to say that the string
    /// value MUST be encoded in ASCII but not be truncated.  Such encodings
    /// EX: &#1042;&#1072;&#1096;&#1072; &#1087;&#1086;&#1095;&#1090;  will translate to 
    /// &amp;#1042;&amp;#1072;&amp;#1096;&amp;#1072; &amp;#1087;&amp;#1086;&amp;#1095;&amp;#1090;.  Note that to suppport
    /// Russian characters, this datafield would need to be declared using nvarchar data type.
    /// 
    /// Use this attribute for fields that may originate from Russia, such as people's
    /// names and organizational/corporate names.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class Transliterate : System.Attribute
    {
        /// <summary>
        /// No constructor assigns this field, so it stays null on every instance.
        /// </summary>
        public readonly string encodeunicode;
        /// <summary>
        /// Parameterless, so the attribute only marks the property and carries no settings.
        /// </summary>
        public Transliterate()
        {
        }
    }
}
