// Stand-in for the Mobile data-access block's SqlDatabase on SQL Server Compact: runs the SQL it is
// given on SQLite through Mono.Data.Sqlite, adding the SQL Server functions the program's SQL uses
// (charindex, len, convert(int, ...)).
using System;
using System.Data;
using System.Data.Common;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace Microsoft.Practices.Mobile.DataAccess
{
    public class SqlDatabase
    {
        private readonly string _connectionString;

        static SqlDatabase()
        {
            SqliteFunction.RegisterFunction(typeof(CharIndex));
            SqliteFunction.RegisterFunction(typeof(Len));
            SqliteFunction.RegisterFunction(typeof(ToInt));
        }

        public SqlDatabase(string connectionString)
        {
            DbConnectionStringBuilder builder = new DbConnectionStringBuilder();
            builder.ConnectionString = connectionString;
            string path = (string)builder["Data Source"];
            // A folder taken from an assembly's CodeBase starts with "file:".
            if (path.StartsWith("file:"))
                path = path.Substring("file:".Length);
            // Like SQL Server Compact, a missing database file is an error, not a new database.
            _connectionString = "Data Source=" + path + ";FailIfMissing=True";
        }

        private SqliteCommand Command(string sql, DbParameter[] parameters)
        {
            SqliteConnection connection = new SqliteConnection(_connectionString);
            connection.Open();
            // SQLite takes no type name as an argument: convert(int, x) becomes toint(x).
            SqliteCommand command = new SqliteCommand(Regex.Replace(sql, @"convert\s*\(\s*int\s*,", "toint(", RegexOptions.IgnoreCase), connection);
            if (parameters != null)
                foreach (DbParameter p in parameters)
                    command.Parameters.Add(new SqliteParameter(p.ParameterName, p.Value ?? DBNull.Value));
            return command;
        }

        public DbDataReader ExecuteReader(string sql, DbParameter[] parameters)
        {
            SqliteCommand command = Command(sql, parameters);
            try
            {
                return command.ExecuteReader(CommandBehavior.CloseConnection);
            }
            catch
            {
                command.Connection.Close();
                throw;
            }
        }

        public object ExecuteScalar(string sql)
        {
            using (SqliteCommand command = Command(sql, null))
            using (command.Connection)
                return command.ExecuteScalar();
        }

        public int ExecuteNonQuery(string sql)
        {
            return ExecuteNonQuery(sql, null);
        }

        public int ExecuteNonQuery(string sql, DbParameter[] parameters)
        {
            using (SqliteCommand command = Command(sql, parameters))
            using (command.Connection)
                return command.ExecuteNonQuery();
        }

        /// <summary>charindex(find, text, start): 1-based position of find in text from start, else 0.</summary>
        [SqliteFunction(Name = "charindex", Arguments = 3, FuncType = FunctionType.Scalar)]
        private class CharIndex : SqliteFunction
        {
            public override object Invoke(object[] args)
            {
                if (args[0] is DBNull || args[1] is DBNull)
                    return DBNull.Value;
                string text = Convert.ToString(args[1]);
                int start = Math.Max(1, Convert.ToInt32(args[2])) - 1;
                return start >= text.Length ? 0 : text.IndexOf(Convert.ToString(args[0]), start, StringComparison.Ordinal) + 1;
            }
        }

        /// <summary>len(text): the length of text without its trailing spaces.</summary>
        [SqliteFunction(Name = "len", Arguments = 1, FuncType = FunctionType.Scalar)]
        private class Len : SqliteFunction
        {
            public override object Invoke(object[] args)
            {
                return args[0] is DBNull ? (object)DBNull.Value : Convert.ToString(args[0]).TrimEnd(' ').Length;
            }
        }

        /// <summary>toint(x): x as a whole number; text that is not one fails the statement.</summary>
        [SqliteFunction(Name = "toint", Arguments = 1, FuncType = FunctionType.Scalar)]
        private class ToInt : SqliteFunction
        {
            public override object Invoke(object[] args)
            {
                return args[0] is DBNull ? (object)DBNull.Value : int.Parse(Convert.ToString(args[0]).Trim());
            }
        }
    }
}
