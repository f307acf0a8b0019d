// Stand-in for the back-office program: run, it puts its database (BRIVETIX.db beside the exe, the
// file its config names) in place with one active shop when the file is missing.
using System;
using System.IO;
using Mono.Data.Sqlite;

namespace BRIVETIXSoft
{
    public static class Program
    {
        public static void Main()
        {
            string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "BRIVETIX.db");
            if (File.Exists(file))
                return;
            CreateDatabase(file);
            Run(file, "insert into BA_Location(LocationSID,LocationID,LocationName,IsActive) values(1,'001','总店',1)");
            Console.WriteLine("Created " + file);
        }

        /// <summary>
        /// Makes an SQLite file with the tables of tables.sql.
        /// </summary>
        public static void CreateDatabase(string file)
        {
            using (Stream stream = typeof(Program).Assembly.GetManifestResourceStream("tables.sql"))
            using (StreamReader reader = new StreamReader(stream))
                Run(file, reader.ReadToEnd());
        }

        /// <summary>
        /// Runs SQLite SQL on the file.
        /// </summary>
        public static void Run(string file, string sql)
        {
            using (SqliteConnection conn = new SqliteConnection("Data Source=" + file))
            using (SqliteCommand cmd = new SqliteCommand(sql, conn))
            {
                conn.Open();
                cmd.ExecuteNonQuery();
            }
        }
    }
}
