using System;
using System.Configuration;
using System.Data.Common;
using System.Text;

namespace DBConnectionLayer
{
    /// <summary>
    /// Runs commands against the database that the host's connection string "SSTDB2" names, through
    /// the provider of its providerName, and answers in text: one line per row, the row's values
    /// joined by "|".
    /// </summary>
    public class PARISConnector
    {
        /// <summary>
        /// "EXE_ME" runs text as SQL; any other command runs as "EXEC command text". The values are
        /// passed as the parameters @p0, @p1, ... Answers the rows, else the number of rows
        /// affected, else a text holding ERROR when the database refuses.
        /// </summary>
        public string ExecuteCommend(string command, string text, params object[] values)
        {
            try
            {
                ConnectionStringSettings settings = ConfigurationManager.ConnectionStrings["SSTDB2"];
                using (DbConnection connection = DbProviderFactories.GetFactory(settings.ProviderName).CreateConnection())
                {
                    connection.ConnectionString = settings.ConnectionString;
                    connection.Open();
                    DbCommand cmd = connection.CreateCommand();
                    cmd.CommandText = command == "EXE_ME" ? text : string.Format("EXEC {0} {1}", command, text);
                    for (int i = 0; i < values.Length; i++)
                    {
                        DbParameter p = cmd.CreateParameter();
                        p.ParameterName = "@p" + i;
                        p.Value = values[i];
                        cmd.Parameters.Add(p);
                    }
                    using (DbDataReader reader = cmd.ExecuteReader())
                    {
                        if (reader.FieldCount == 0)
                        {
                            return reader.RecordsAffected.ToString();
                        }
                        StringBuilder result = new StringBuilder();
                        while (reader.Read())
                        {
                            string[] row = new string[reader.FieldCount];
                            for (int i = 0; i < row.Length; i++)
                            {
                                object value = reader.GetValue(i);
                                row[i] = value is bool ? ((bool)value ? "1" : "0") : Convert.ToString(value);
                            }
                            result.AppendLine(string.Join("|", row));
                        }
                        return result.ToString();
                    }
                }
            }
            catch (Exception ex)
            {
                return "ERROR: " + ex.Message;
            }
        }
    }
}
