/*
 * Class attribute holding three command names, for select, save and delete, each passed to the
 * constructor and stored in a readonly field.
 */
using System;

namespace DBConnectionLayer
{
    [AttributeUsage(AttributeTargets.Class)]
    public class DBCommandName : System.Attribute
    {
        public readonly string dbcommandnameSelect;
        public readonly string dbcommandnameSave;
        public readonly string dbcommandnameDelete;

        public DBCommandName(string select, string save, string delete)
        {
            this.dbcommandnameSelect = select;
            this.dbcommandnameSave = save;
            this.dbcommandnameDelete = delete;
        }
    }

}
