// Stand-in for Microsoft SQL Server: an ADO.NET provider that keeps each database in memory, one per
// connection string, and answers the T-SQL that the DB layer sends. Registered by a host's App.config
// under system.data/DbProviderFactories; the connection string names the catalog ("Initial Catalog")
// and the scripts ("Scripts", separated by ',', relative to the program's folder), which run when the
// database is first opened, each statement ending with ';' or a GO line.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace SqlServerStandIn
{
    public sealed class SqlStandInFactory : DbProviderFactory
    {
        public static readonly SqlStandInFactory Instance = new SqlStandInFactory();
        public override DbConnection CreateConnection() => new SqlStandInConnection();
        public override DbCommand CreateCommand() => new SqlStandInCommand();
        public override DbParameter CreateParameter() => new SqlParameter();
    }

    public sealed class SqlStandInConnection : DbConnection
    {
        static readonly Dictionary<string, Database> databases = new Dictionary<string, Database>();
        ConnectionState state;
        internal Database Db;
        public override string ConnectionString { get; set; }
        public override string Database => Db?.Catalog;
        public override string DataSource => "(stand-in)";
        public override string ServerVersion => "stand-in";
        public override ConnectionState State => state;
        /// <summary>
        /// Changing the database, and beginning a transaction below, throw NotSupportedException
        /// here; SqlConnection supports both.
        /// </summary>
        public override void ChangeDatabase(string databaseName) => throw new NotSupportedException();
        /// <summary>
        /// Close only sets the state. The database stays in memory under its connection string, and
        /// its scripts run only on the first Open of that string in the process.
        /// </summary>
        public override void Close() => state = ConnectionState.Closed;
        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel) => throw new NotSupportedException();
        protected override DbCommand CreateDbCommand() => new SqlStandInCommand { Connection = this };

        public override void Open()
        {
            lock (databases)
            {
                // Databases are keyed by the exact connection string text, so two strings that
                // differ only in spacing or key order open two separate databases.
                if (!databases.TryGetValue(ConnectionString, out Db))
                {
                    var settings = new DbConnectionStringBuilder { ConnectionString = ConnectionString };
                    Db = new Database { Catalog = settings.TryGetValue("Initial Catalog", out object catalog) ? (string)catalog : "" };
                    if (settings.TryGetValue("Scripts", out object scripts))
                    {
                        foreach (string script in ((string)scripts).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                        {
                            string text = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, script.Trim()));
                            foreach (string statement in Regex.Split(text, @"^\s*GO\s*$|;\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase))
                            {
                                string sql = Regex.Replace(statement, "--.*$", "", RegexOptions.Multiline).Trim();
                                if (sql != "")
                                {
                                    Db.Execute(sql, new SqlParameter[0]);
                                }
                            }
                        }
                    }
                    databases.Add(ConnectionString, Db);
                }
            }
            state = ConnectionState.Open;
        }
    }

    public sealed class SqlStandInCommand : DbCommand
    {
        readonly SqlParameterCollection parameters = new SqlCommand().Parameters;
        public override string CommandText { get; set; }
        public override int CommandTimeout { get; set; }
        public override CommandType CommandType { get; set; }
        public override bool DesignTimeVisible { get; set; }
        public override UpdateRowSource UpdatedRowSource { get; set; }
        protected override DbConnection DbConnection { get; set; }
        protected override DbParameterCollection DbParameterCollection => parameters;
        protected override DbTransaction DbTransaction { get; set; }
        public override void Cancel() { }
        public override void Prepare() { }
        protected override DbParameter CreateDbParameter() => new SqlParameter();
        public override int ExecuteNonQuery() => ExecuteDbDataReader(CommandBehavior.Default).RecordsAffected;
        public override object ExecuteScalar()
        {
            using (DbDataReader reader = ExecuteDbDataReader(CommandBehavior.Default))
                return reader.FieldCount > 0 && reader.Read() ? reader.GetValue(0) : null;
        }

        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
        {
            Database db = ((SqlStandInConnection)Connection).Db ?? throw new InvalidOperationException("The connection is not open.");
            lock (db)
                return db.Execute(CommandText, parameters.Cast<SqlParameter>());
        }
    }

    /// <summary>Rows of a result set, or none with the count of rows that a statement changed.</summary>
    sealed class Result : DbDataReader
    {
        readonly DataTableReader rows;
        readonly int affected;
        public Result(DataTable table, int affected) { rows = table.CreateDataReader(); this.affected = affected; }
        public override int RecordsAffected => affected;
        public override int Depth => 0;
        public override int FieldCount => rows.FieldCount;
        public override bool HasRows => rows.HasRows;
        public override bool IsClosed => rows.IsClosed;
        public override object this[int ordinal] => rows[ordinal];
        public override object this[string name] => rows[name];
        public override bool Read() => rows.Read();
        /// <summary>
        /// Only one result set: NextResult is always false, even where SQL Server would return
        /// several.
        /// </summary>
        public override bool NextResult() => false;
        public override System.Collections.IEnumerator GetEnumerator() => rows.GetEnumerator();
        public override string GetName(int ordinal) => rows.GetName(ordinal);
        public override int GetOrdinal(string name) => rows.GetOrdinal(name);
        public override string GetDataTypeName(int ordinal) => rows.GetDataTypeName(ordinal);
        public override Type GetFieldType(int ordinal) => rows.GetFieldType(ordinal);
        public override object GetValue(int ordinal) => rows.GetValue(ordinal);
        public override int GetValues(object[] values) => rows.GetValues(values);
        public override bool IsDBNull(int ordinal) => rows.IsDBNull(ordinal);
        public override bool GetBoolean(int ordinal) => rows.GetBoolean(ordinal);
        public override byte GetByte(int ordinal) => rows.GetByte(ordinal);
        public override long GetBytes(int ordinal, long offset, byte[] buffer, int index, int length) => rows.GetBytes(ordinal, offset, buffer, index, length);
        public override char GetChar(int ordinal) => rows.GetChar(ordinal);
        public override long GetChars(int ordinal, long offset, char[] buffer, int index, int length) => rows.GetChars(ordinal, offset, buffer, index, length);
        public override DateTime GetDateTime(int ordinal) => rows.GetDateTime(ordinal);
        public override decimal GetDecimal(int ordinal) => rows.GetDecimal(ordinal);
        public override double GetDouble(int ordinal) => rows.GetDouble(ordinal);
        public override float GetFloat(int ordinal) => rows.GetFloat(ordinal);
        public override Guid GetGuid(int ordinal) => rows.GetGuid(ordinal);
        public override short GetInt16(int ordinal) => rows.GetInt16(ordinal);
        public override int GetInt32(int ordinal) => rows.GetInt32(ordinal);
        public override long GetInt64(int ordinal) => rows.GetInt64(ordinal);
        public override string GetString(int ordinal) => rows.GetString(ordinal);
    }

    sealed class Database
    {
        const RegexOptions Options = RegexOptions.IgnoreCase | RegexOptions.Singleline;
        const string Literal = @"\s*(?:N?'(?:[^']|'')*'|[^,()]+(?:\([^)]*\))?)";
        public string Catalog;
        readonly DataSet tables = new DataSet { Locale = CultureInfo.InvariantCulture, CaseSensitive = false };
        int rowVersion;
        IEnumerable<SqlParameter> parameters;

        public Result Execute(string sql, IEnumerable<SqlParameter> parameters)
        {
            this.parameters = parameters;
            sql = sql.Trim().TrimEnd(';');
            Match m;
            if ((m = Regex.Match(sql, @"^CREATE\s+TABLE\s+(\w+)\s*\((.*)\)$", Options)).Success)
            {
                var table = tables.Tables.Add(m.Groups[1].Value);
                foreach (string column in Regex.Split(m.Groups[2].Value, @",(?![^(]*\))"))
                    AddColumn(table, column);
                return Rows(0);
            }
            if ((m = Regex.Match(sql, @"^ALTER\s+TABLE\s+(\w+)\s+ADD\s+(.*)$", Options)).Success)
            {
                AddColumn(Table(m.Groups[1].Value), m.Groups[2].Value);
                return Rows(0);
            }
            if ((m = Regex.Match(sql, @"^INSERT\s+INTO\s+(\w+)\s*\(([^)]*)\)\s*VALUES\s*\((.*)\)$", Options)).Success)
            {
                Insert(Table(m.Groups[1].Value), m.Groups[2].Value.Split(','), Values(m.Groups[3].Value).ToArray());
                return Rows(1);
            }
            if ((m = Regex.Match(sql, @"^UPDATE\s+(\w+)\s+SET\s+(.*?)\s+WHERE\s+(.*)$", Options)).Success)
            {
                DataTable table = Table(m.Groups[1].Value);
                DataRow[] rows = Select(table, m.Groups[3].Value);
                foreach (DataRow row in rows)
                {
                    foreach (Match set in Regex.Matches(m.Groups[2].Value, @"(\w+)\s*=\s*(" + Literal + ")", Options))
                        row[Column(table, set.Groups[1].Value)] = Value(set.Groups[2].Value, table.Columns[set.Groups[1].Value].DataType);
                    Stamp(row);
                }
                return Rows(rows.Length);
            }
            if ((m = Regex.Match(sql, @"^DELETE\s+FROM\s+(\w+)(?:\s+WHERE\s+(.*))?$", Options)).Success)
            {
                DataRow[] rows = Select(Table(m.Groups[1].Value), m.Groups[2].Value);
                foreach (DataRow row in rows)
                    row.Table.Rows.Remove(row);
                return Rows(rows.Length);
            }
            if ((m = Regex.Match(sql, @"^select\s+case\s+when\s+exists\s*\(\s*select\s+\*\s+from\s+sys\.columns\s+where\s+Name\s*=\s*N'(\w+)'\s+and\s+Object_ID\s*=\s*Object_ID\(N'(\w+)'\)\s*\)\s*then\s+1\s+else\s+0\s+end$", Options)).Success)
            {
                bool exists = tables.Tables.Contains(m.Groups[2].Value) && tables.Tables[m.Groups[2].Value].Columns.Contains(m.Groups[1].Value);
                return Scalar(exists ? 1 : 0);
            }
            if ((m = Regex.Match(sql, @"^SELECT\s+(.*?)\s+FROM\s+([\w.]+)(?:\s+WHERE\s+(.*))?$", Options)).Success)
                return Query(m.Groups[1].Value, Table(m.Groups[2].Value), m.Groups[3].Value);
            if ((m = Regex.Match(sql, @"^EXEC\s+NEWID\s+(.+)$", Options)).Success)
            {
                DataTable table = Table((string)Value(m.Groups[1].Value, typeof(string)));
                return Scalar(table.Rows.Cast<DataRow>().Select(r => Convert.ToInt32(r[0])).DefaultIfEmpty(0).Max() + 1);
            }
            if ((m = Regex.Match(sql, @"^EXEC\s+AUTO_INS\s+(.+)$", Options)).Success)
            {
                Execute((string)Value(m.Groups[1].Value, typeof(string)), parameters);
                return Scalar(lastIdentity);
            }
            // Any statement outside the shapes matched above throws here, where SQL Server would
            // run it.
            throw new InvalidOperationException("The stand-in does not know the statement: " + sql);
        }

        int lastIdentity;

        void Insert(DataTable table, string[] columns, string[] values)
        {
            DataRow row = table.NewRow();
            for (int i = 0; i < columns.Length; i++)
                row[Column(table, columns[i].Trim())] = Value(values[i], table.Columns[columns[i].Trim()].DataType);
            Stamp(row);
            table.Rows.Add(row);
            DataColumn identity = table.Columns.Cast<DataColumn>().FirstOrDefault(c => c.AutoIncrement);
            if (identity != null)
                lastIdentity = Convert.ToInt32(row[identity]);
        }

        /// <summary>A new row version in every TIMESTAMP column, as SQL Server gives on each insert and update.</summary>
        void Stamp(DataRow row)
        {
            foreach (DataColumn column in row.Table.Columns)
                if (column.ExtendedProperties.ContainsKey("timestamp"))
                    row[column] = ++rowVersion;
        }

        void AddColumn(DataTable table, string definition)
        {
            Match m = Regex.Match(definition.Trim(), @"^\[?(\w+)\]?\s+(\w+)(.*)$", Options);
            string type = m.Groups[2].Value.ToLowerInvariant();
            // Types are narrowed: bigint, timestamp and rowversion become int, float becomes
            // decimal, and any type not listed throws. SQL Server keeps bigint at 64 bits, float
            // as binary floating point and rowversion as binary(8).
            DataColumn column = table.Columns.Add(m.Groups[1].Value,
                type.Contains("char") || type == "text" || type == "sysname" ? typeof(string)
                : type.Contains("date") ? typeof(DateTime)
                : type == "bit" ? typeof(bool)
                : type == "decimal" || type == "numeric" || type == "money" || type == "float" ? typeof(decimal)
                : type == "int" || type == "bigint" || type == "smallint" || type == "timestamp" || type == "rowversion" ? typeof(int)
                : throw new InvalidOperationException("The stand-in does not know the type: " + type));
            if (type == "timestamp" || type == "rowversion")
            {
                column.ExtendedProperties["timestamp"] = true;
                foreach (DataRow row in table.Rows)
                    row[column] = ++rowVersion;
            }
            // IDENTITY always counts from 1 by 1 here and ignores the seed and step that
            // IDENTITY(seed, step) gives SQL Server.
            if (Regex.IsMatch(m.Groups[3].Value, @"\bIDENTITY\b", Options))
            {
                column.AutoIncrement = true;
                column.AutoIncrementSeed = column.AutoIncrementStep = 1;
            }
        }

        Result Query(string selectList, DataTable table, string where)
        {
            DataRow[] rows = Select(table, where);
            var result = new DataTable { Locale = CultureInfo.InvariantCulture };
            string[] items = Regex.Split(selectList, @",(?![^(]*\))").Select(s => s.Trim()).ToArray();
            if (items.Length == 1 && Regex.IsMatch(items[0], @"^count\(\*\)$", Options))
                return Scalar(rows.Length);
            var columns = new List<Func<DataRow, object>>();
            foreach (string item in items)
            {
                Match convert = Regex.Match(item, @"^Convert\(\s*int\s*,\s*(\w+)\s*\)$", Options);
                DataColumn source = table.Columns[Column(table, convert.Success ? convert.Groups[1].Value : item)];
                result.Columns.Add(null, convert.Success ? typeof(int) : source.DataType);
                columns.Add(r => r[source]);
            }
            foreach (DataRow row in rows)
                result.Rows.Add(columns.Select(c => c(row)).ToArray());
            return new Result(result, -1);
        }

        DataRow[] Select(DataTable table, string where)
        {
            // The filter is evaluated in DataTable.Select's expression language, so T-SQL
            // functions or operators that it lacks fail here or behave unlike SQL Server.
            if (string.IsNullOrWhiteSpace(where))
                return table.Select();
            // DataTable.Select evaluates the WHERE clause, once its parameters and N'..' strings are written as its literals.
            string filter = Regex.Replace(where, @"N?'(?:[^']|'')*'|@\w+", t => t.Value.StartsWith("@") ? Expression(Parameter(t.Value)) : t.Value.TrimStart('N'));
            return table.Select(filter);
        }

        object Parameter(string name) =>
            parameters.FirstOrDefault(p => string.Equals(p.ParameterName, name, StringComparison.OrdinalIgnoreCase))?.Value
            ?? throw new InvalidOperationException("No value for the parameter " + name);

        /// <summary>
        /// Dates are written to the second, so a parameter's milliseconds are lost before
        /// comparison, unlike SQL Server, which compares the full value.
        /// </summary>
        static string Expression(object value) =>
            value is string s ? "'" + s.Replace("'", "''") + "'"
            : value is DateTime d ? d.ToString("#MM/dd/yyyy HH:mm:ss#", CultureInfo.InvariantCulture)
            : Convert.ToString(value, CultureInfo.InvariantCulture);

        IEnumerable<string> Values(string list) => Regex.Matches(list, Literal, Options).Cast<Match>().Select(v => v.Value.Trim()).Where(v => v != "");

        object Value(string literal, Type type)
        {
            literal = literal.Trim();
            if (literal.StartsWith("@"))
                return Parameter(literal);
            if (literal.Equals("NULL", StringComparison.OrdinalIgnoreCase))
                return DBNull.Value;
            if (literal.EndsWith("'"))
                literal = literal.Substring(literal.IndexOf('\'') + 1, literal.Length - literal.IndexOf('\'') - 2).Replace("''", "'");
            return type == typeof(bool) ? literal == "1" || literal.Equals("true", StringComparison.OrdinalIgnoreCase)
                : Convert.ChangeType(literal, type, CultureInfo.InvariantCulture);
        }

        DataTable Table(string name)
        {
            // These views have only the columns TABLE_CATALOG, TABLE_NAME and COLUMN_NAME, whereas
            // SQL Server's have more, such as TABLE_SCHEMA and DATA_TYPE.
            if (name.Equals("INFORMATION_SCHEMA.TABLES", StringComparison.OrdinalIgnoreCase) || name.Equals("INFORMATION_SCHEMA.COLUMNS", StringComparison.OrdinalIgnoreCase))
            {
                bool columns = name.EndsWith("COLUMNS", StringComparison.OrdinalIgnoreCase);
                var schema = new DataTable { Locale = CultureInfo.InvariantCulture, CaseSensitive = false };
                schema.Columns.Add("TABLE_CATALOG");
                schema.Columns.Add("TABLE_NAME");
                schema.Columns.Add("COLUMN_NAME");
                foreach (DataTable table in tables.Tables)
                    foreach (DataColumn column in table.Columns.Cast<DataColumn>().Take(columns ? int.MaxValue : 1))
                        schema.Rows.Add(Catalog, table.TableName, columns ? column.ColumnName : null);
                return schema;
            }
            return tables.Tables.Contains(name) ? tables.Tables[name] : throw new InvalidOperationException("Invalid object name '" + name + "'.");
        }

        static string Column(DataTable table, string name) =>
            table.Columns.Contains(name) ? name : throw new InvalidOperationException("Invalid column name '" + name + "'.");

        static Result Rows(int affected) => new Result(new DataTable(), affected);

        static Result Scalar(int value)
        {
            var table = new DataTable();
            table.Columns.Add("", typeof(int));
            table.Rows.Add(value);
            return new Result(table, -1);
        }
    }
}
