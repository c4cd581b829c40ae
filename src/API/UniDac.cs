using System.Data;
using Mono.Data.Sqlite;

namespace Lorririx.API
{
    /// <summary>
    /// Reads the exam database that SysEnv.ConnString names. Each call opens and closes its own
    /// connection.
    /// </summary>
    public static class UniDac
    {
        /// <summary>
        /// The first column of the first row, or null when the query returns no row.
        /// </summary>
        public static object ExecuteScalar(string sql)
        {
            return Scalar(SysEnv.ConnString, sql);
        }

        /// <summary>
        /// The query's rows as the table tableName of a new DataSet.
        /// </summary>
        public static DataSet ExecuteQuery(string sql, string tableName)
        {
            return Fill(SysEnv.ConnString, new string[] { sql }, new string[] { tableName });
        }

        /// <summary>
        /// One DataSet holding the result of sqls[i] under the name tableNames[i].
        /// </summary>
        public static DataSet ExecuteQuery(string[] sqls, string[] tableNames)
        {
            return Fill(SysEnv.ConnString, sqls, tableNames);
        }

        /// <summary>
        /// Runs each statement on one connection and fills its rows into the DataSet under the
        /// table name at the same index. The values are bound to @p0, @p1 and so on.
        /// </summary>
        internal static DataSet Fill(string connString, string[] sqls, string[] tableNames, params object[] values)
        {
            DataSet ds = new DataSet();
            using (SqliteConnection conn = new SqliteConnection(connString))
            {
                conn.Open();
                for (int i = 0; i < sqls.Length; i++)
                {
                    using (SqliteCommand cmd = CreateCommand(conn, sqls[i], values))
                    using (SqliteDataAdapter adapter = new SqliteDataAdapter(cmd))
                    {
                        adapter.Fill(ds, tableNames[i]);
                    }
                }
            }
            return ds;
        }

        /// <summary>
        /// The first column of the first row, or null when there is no row.
        /// </summary>
        internal static object Scalar(string connString, string sql, params object[] values)
        {
            using (SqliteConnection conn = new SqliteConnection(connString))
            {
                conn.Open();
                using (SqliteCommand cmd = CreateCommand(conn, sql, values))
                {
                    return cmd.ExecuteScalar();
                }
            }
        }

        private static SqliteCommand CreateCommand(SqliteConnection conn, string sql, object[] values)
        {
            SqliteCommand cmd = new SqliteCommand(sql, conn);
            for (int i = 0; i < values.Length; i++)
            {
                cmd.Parameters.AddWithValue("@p" + i, values[i]);
            }
            return cmd;
        }
    }
}
