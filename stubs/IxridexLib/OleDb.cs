// Stand-in for IxridexLib.DBUtility.OleDb.DB, the maker's access to Access/Jet files through the
// Jet OLE DB provider, which can't be had here: the .dat file named by the Jet connection string is
// opened as an SQLite file and the Jet SQL runs on it unchanged. An SQLite file has no password.
using System;
using System.Data;
using System.IO;
using System.Text.RegularExpressions;
using IxridexLib.Function;

namespace IxridexLib.DBUtility
{
    public static class OleDb
    {
        public static class DB
        {
            private static string connectionString = string.Empty;

            /// <summary>
            /// A Jet connection string: Provider=...;data source=FILE;Jet oledb:Database Password=...
            /// </summary>
            public static string ConnectionString
            {
                get { return connectionString; }
                set { connectionString = value; }
            }

            /// <summary>
            /// On an error, or when the file does not exist, ds is null and AppError.Message holds
            /// the error.
            /// </summary>
            public static void RunSql(string sql, out DataSet ds)
            {
                try
                {
                    string file = Regex.Match(ConnectionString, @"data source=([^;]*)", RegexOptions.IgnoreCase).Groups[1].Value.Trim();
                    if (!File.Exists(file))
                        throw new FileNotFoundException("File not found: " + file);
                    ds = IxridexLib.DBUtility.DB.Fill("Data Source=" + file, sql);
                }
                catch (Exception ex)
                {
                    AppError.Message = ex.Message;
                    ds = null;
                }
            }
        }
    }
}
