/*
 * Builds "Exec procedure args" text and runs it on a new SqlConnection for each call, made from
 * the "eBuzz" connection string. Callers pass Exec's text to ExecuteDataSet to get every result
 * set, or to ExecuteScalar to get one value.
 */
using System;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.Linq;

namespace eBuzz.Commons
{
    // eBuzz's database calls: T-SQL "Exec procedure args" on the connection string "eBuzz".
    internal static class DataAccess
    {
        static string ConnectionString { get { return ConfigurationManager.ConnectionStrings["eBuzz"].ConnectionString; } }

        // "Exec name a, b, ...": strings quoted, null as NULL, numbers as they are.
        internal static string Exec(string procedure, params object[] args)
        {
            // For example, Exec("p", "O'Neil", null, 2.5m) gives Exec p 'O''Neil', NULL, 2.5, and
            // the invariant culture keeps the decimal point.
            return "Exec " + procedure + " " + string.Join(", ", args.Select(a =>
                a == null ? "NULL" : a is string ? "'" + ((string)a).Replace("'", "''") + "'" : Convert.ToString(a, CultureInfo.InvariantCulture)));
        }

        internal static DataSet ExecuteDataSet(string sql)
        {
            DataSet ds = new DataSet();
            using (SqlConnection con = new SqlConnection(ConnectionString))
                new SqlDataAdapter(sql, con).Fill(ds);
            return ds;
        }

        internal static object ExecuteScalar(string sql)
        {
            using (SqlConnection con = new SqlConnection(ConnectionString))
            {
                // Fill opens the connection itself, but a command needs it open. ExecuteScalar
                // returns the first column of the first row, or null when there are no rows.
                con.Open();
                return new SqlCommand(sql, con).ExecuteScalar();
            }
        }
    }
}
