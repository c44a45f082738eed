/*
 * The ODBC access that the LanDBcls classes share: the connection string the caller sets, and
 * helpers that run one SQL text on a connection of their own and return its first column.
 */
using System;
using System.Collections.Generic;
using System.Data.Odbc;

namespace MQCenter.LanDBcls
{
    public class LanDB
    {
        /// <summary>
        /// ODBC connection string of the database, set by the caller.
        /// </summary>
        public static string Connstr;

        /// <summary>
        /// The first value of the SQL as a long, 0 for no row or NULL; for an insert, the new row's
        /// ID.
        /// </summary>
        public static long GetLong(string sql)
        {
            return GetLong(sql, null);
        }

        /// <summary>
        /// The first column of every row, as strings.
        /// </summary>
        public static string[] GetDBStringlist(string sql)
        {
            List<string> list = new List<string>();
            using (OdbcConnection conn = new OdbcConnection(Connstr))
            {
                conn.Open();
                using (OdbcDataReader reader = new OdbcCommand(sql, conn).ExecuteReader())
                {
                    while (reader.Read())
                    {
                        list.Add(reader[0].ToString());
                    }
                }
            }
            return list.ToArray();
        }

        /// <summary>
        /// The ID of this machine's newest Session row, 0 when none.
        /// </summary>
        public static long GetCurrentSessionID()
        {
            return GetLong("select top 1 ID from Session where Mname=? order by ID desc", Environment.MachineName);
        }

        private static long GetLong(string sql, string parameter)
        {
            using (OdbcConnection conn = new OdbcConnection(Connstr))
            {
                conn.Open();
                OdbcCommand cmd = new OdbcCommand(sql, conn);
                if (parameter != null)
                {
                    cmd.Parameters.AddWithValue("p1", parameter);
                }
                object value;
                if (sql.TrimStart().StartsWith("insert", StringComparison.OrdinalIgnoreCase))
                {
                    cmd.ExecuteNonQuery();
                    value = new OdbcCommand("select @@IDENTITY", conn).ExecuteScalar();
                }
                else
                {
                    value = cmd.ExecuteScalar();
                }
                return value == null || value == DBNull.Value ? 0 : Convert.ToInt64(value);
            }
        }
    }
}
