using System;
using System.Data;
using System.Data.Odbc;
using System.Reflection;
using MQCenter.LanDBcls;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MQCenter.Tests
{
    /// <summary>
    /// Rows for the tests, written and read with parameters through the connection string in
    /// MQCENTER_CONNSTR.
    /// </summary>
    static class Db
    {
        static Db()
        {
            LanDB.Connstr = Environment.GetEnvironmentVariable("MQCENTER_CONNSTR");
        }

        /// <summary>
        /// Runs a query and returns its first value, or runs an insert and returns the new ID.
        /// </summary>
        public static long Scalar(string sql, params object[] values)
        {
            using (OdbcConnection conn = new OdbcConnection(LanDB.Connstr))
            {
                conn.Open();
                OdbcCommand cmd = new OdbcCommand(sql, conn);
                foreach (object value in values)
                {
                    cmd.Parameters.AddWithValue("p" + cmd.Parameters.Count, value);
                }
                object result = cmd.ExecuteScalar();
                if (sql.StartsWith("insert"))
                {
                    result = new OdbcCommand("select @@IDENTITY", conn).ExecuteScalar();
                }
                return Convert.ToInt64(result);
            }
        }

        public static DataRow Row(string table, long id)
        {
            OdbcDataAdapter adapter = new OdbcDataAdapter("select * from " + table + " where ID=?", LanDB.Connstr);
            adapter.SelectCommand.Parameters.AddWithValue("id", id);
            DataTable rows = new DataTable();
            adapter.Fill(rows);
            return rows.Rows[0];
        }

        /// <summary>
        /// Gives every public field of the item a value of its own, saves it to row id and checks
        /// each column against its field.
        /// </summary>
        public static void AssertSavesEveryField(object item, string table, long id, Action save)
        {
            FieldInfo[] fields = item.GetType().GetFields();
            for (int n = 0; n < fields.Length; n++)
            {
                Type type = fields[n].FieldType;
                object value;
                if (fields[n].Name == "ID") value = id;
                else if (type == typeof(string)) value = fields[n].Name + "'s";
                else if (type == typeof(DateTime)) value = new DateTime(2026, 1, 2, 3, 4, n);
                else if (type == typeof(double)) value = n + 0.25;
                else value = Convert.ChangeType(n, type);
                fields[n].SetValue(item, value);
            }
            save();
            DataRow row = Row(table, id);
            foreach (FieldInfo field in fields)
            {
                Assert.Equal(field.GetValue(item), Convert.ChangeType(row[field.Name], field.FieldType));
            }
        }
    }
}
