// Stand-in for IxridexLib.DBUtility.DB, the maker's access to the back-office SQL Server database.
// SQL Server can't be had here: the database is an SQLite file (ConnectionString is an SQLite
// connection string) reached through Mono.Data.Sqlite. The callers' T-SQL stays as they wrote it;
// Translate turns each batch into the SQLite statements it holds when it runs.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using IxridexLib.Function;
using Mono.Data.Sqlite;

namespace IxridexLib.DBUtility
{
    public static class DB
    {
        private static string connectionString = string.Empty;

        public static string ConnectionString
        {
            get { return connectionString; }
            set { connectionString = value; }
        }

        /// <summary>
        /// When true, the next RunSql runs its batch in one transaction; it is false again after it.
        /// </summary>
        public static bool IsTransaction { get; set; }

        public static int RunSql(string sql)
        {
            return RunSql(sql, new SqlParameter[0]);
        }

        /// <summary>
        /// Runs the batch statement by statement and returns the rows affected. SQL errors are thrown.
        /// </summary>
        public static int RunSql(string sql, SqlParameter[] parms)
        {
            bool inTransaction = IsTransaction;
            IsTransaction = false;
            using (SqliteConnection conn = Open(ConnectionString))
            {
                SqliteTransaction trans = inTransaction ? conn.BeginTransaction() : null;
                try
                {
                    int rows = 0;
                    foreach (string statement in Translate(sql))
                        using (SqliteCommand cmd = Command(conn, statement, parms))
                            rows += cmd.ExecuteNonQuery();
                    if (trans != null)
                        trans.Commit();
                    return rows;
                }
                catch
                {
                    if (trans != null)
                        trans.Rollback();
                    throw;
                }
            }
        }

        /// <summary>
        /// The first column of the first row: null when there is no row, DBNull for NULL.
        /// </summary>
        public static void RunSql(string sql, out object obj)
        {
            using (SqliteConnection conn = Open(ConnectionString))
            using (SqliteCommand cmd = Command(conn, string.Join(";", Translate(sql)), new SqlParameter[0]))
            using (SqliteDataReader reader = cmd.ExecuteReader())
                obj = reader.Read() ? reader.GetValue(0) : null;
        }

        /// <summary>
        /// On an error ds is null and AppError.Message holds the error.
        /// </summary>
        public static void RunSql(string sql, out DataSet ds)
        {
            try
            {
                ds = Fill(ConnectionString, string.Join(";", Translate(sql)));
            }
            catch (Exception ex)
            {
                AppError.Message = ex.Message;
                ds = null;
            }
        }

        public static SqlParameter MakeInParam(string name, SqlDbType type, int size, object value)
        {
            SqlParameter parm = new SqlParameter(name, type, size);
            parm.Value = value;
            return parm;
        }

        internal static DataSet Fill(string connection, string sql)
        {
            using (SqliteConnection conn = Open(connection))
            using (SqliteDataAdapter adapter = new SqliteDataAdapter(sql, conn))
            {
                DataSet ds = new DataSet();
                adapter.Fill(ds);
                return ds;
            }
        }

        private static SqliteConnection Open(string connection)
        {
            SqliteConnection conn = new SqliteConnection(connection);
            conn.Open();
            return conn;
        }

        /// <summary>
        /// Binds by name the parameters that the statement uses, with their values converted to
        /// their SqlDbType the way SQL Server would.
        /// </summary>
        private static SqliteCommand Command(SqliteConnection conn, string sql, SqlParameter[] parms)
        {
            SqliteCommand cmd = new SqliteCommand(sql, conn);
            foreach (SqlParameter parm in parms)
                if (Regex.IsMatch(sql, parm.ParameterName + @"\b"))
                    cmd.Parameters.Add(new SqliteParameter(parm.ParameterName, Value(parm)));
            return cmd;
        }

        private static object Value(SqlParameter parm)
        {
            object value = parm.Value;
            if (value == null || value == DBNull.Value)
                return DBNull.Value;
            switch (parm.SqlDbType)
            {
                case SqlDbType.Bit:
                    return Convert.ToBoolean(value, CultureInfo.InvariantCulture);
                case SqlDbType.Int:
                case SqlDbType.SmallInt:
                    return Convert.ToInt32(value, CultureInfo.InvariantCulture);
                case SqlDbType.Decimal:
                    return Convert.ToDecimal(value, CultureInfo.InvariantCulture);
                case SqlDbType.Real:
                    return Convert.ToDouble(value, CultureInfo.InvariantCulture);
                case SqlDbType.DateTime:
                    return Convert.ToDateTime(value, CultureInfo.InvariantCulture);
                case SqlDbType.Image:
                    return value;
                default:
                    return Convert.ToString(value, CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Splits a T-SQL batch before each INSERT, UPDATE or DELETE outside brackets and string
        /// literals, and rewrites what SQLite reads otherwise: getdate(), isnull(a,b), the date
        /// style 111, string joining with + and the "from T" of "update T ... from T".
        /// </summary>
        internal static List<string> Translate(string sql)
        {
            List<string> statements = new List<string>();
            StringBuilder current = new StringBuilder();
            string updateTable = null;
            int depth = 0;
            // Even items are SQL text, odd items the string literals between them.
            string[] parts = Regex.Split(sql, "('(?:[^']|'')*')");
            for (int i = 0; i < parts.Length; i++)
            {
                string part = parts[i];
                if (i % 2 == 1)
                {
                    current.Append(part);
                    continue;
                }
                part = Regex.Replace(part, @"CONVERT\(varchar\(100\),\s*GETDATE\(\),\s*111\)", "strftime('%Y/%m/%d','now','localtime')", RegexOptions.IgnoreCase);
                part = Regex.Replace(part, @"\bgetdate\(\)", "datetime('now','localtime')", RegexOptions.IgnoreCase);
                part = Regex.Replace(part, @"\bisnull\(", "ifnull(", RegexOptions.IgnoreCase);
                if (i > 0)
                    part = Regex.Replace(part, @"^\s*\+", "||");
                if (i < parts.Length - 1)
                    part = Regex.Replace(part, @"\+\s*$", "||");

                int start = 0;
                foreach (Match m in Regex.Matches(part, @"[()]|\b(insert|delete|update)\b(?:\s+(\w+))?|\bfrom\s+(\w+)", RegexOptions.IgnoreCase))
                {
                    if (m.Value == "(")
                        depth++;
                    else if (m.Value == ")")
                        depth--;
                    else if (depth != 0)
                        continue;
                    else if (m.Groups[1].Success)
                    {
                        current.Append(part, start, m.Index - start);
                        AddStatement(statements, current);
                        start = m.Index;
                        updateTable = m.Groups[1].Value.ToLower() == "update" ? m.Groups[2].Value : null;
                    }
                    else if (string.Equals(m.Groups[3].Value, updateTable, StringComparison.OrdinalIgnoreCase))
                    {
                        current.Append(part, start, m.Index - start);
                        start = m.Index + m.Length;
                    }
                }
                current.Append(part.Substring(start));
            }
            AddStatement(statements, current);
            return statements;
        }

        private static void AddStatement(List<string> statements, StringBuilder current)
        {
            string statement = current.ToString().Trim();
            if (statement.Length > 0)
                statements.Add(statement);
            current.Length = 0;
        }
    }
}
