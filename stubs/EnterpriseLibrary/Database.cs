// Stand-in for Microsoft.Practices.EnterpriseLibrary.Data (not served by NuGet): only what the page calls.
// ExecuteDataSet sends "Exec procedure v1, v2, ..." through System.Data.SqlClient, so that the
// procedure's own defaults apply to the values not given.
using System;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.Linq;

namespace Microsoft.Practices.EnterpriseLibrary.Data
{
    public static class DatabaseFactory
    {
        public static Database CreateDatabase(string connectionString, bool isConnectionString)
        {
            return new Database(connectionString);
        }
    }

    public class Database
    {
        private readonly string connectionString;

        public Database(string connectionString)
        {
            this.connectionString = connectionString;
        }

        /// <summary>
        /// Unlike Enterprise Library, which binds the values to the procedure's discovered
        /// parameters, this stub pastes each value into the Exec text as a literal.
        /// </summary>
        public DataSet ExecuteDataSet(string storedProcedureName, params object[] parameterValues)
        {
            string sql = "Exec " + storedProcedureName + " " + string.Join(", ", (parameterValues ?? new object[0]).Select(Literal));
            DataSet ds = new DataSet();
            using (SqlConnection con = new SqlConnection(connectionString))
            using (SqlDataAdapter da = new SqlDataAdapter(sql, con))
                da.Fill(ds);
            return ds;
        }

        private static string Literal(object value)
        {
            if (value == null || value is DBNull) return "NULL";
            if (value is bool) return (bool)value ? "1" : "0";
            if (value is string || value is char || value is DateTime)
                return "'" + Convert.ToString(value, CultureInfo.InvariantCulture).Replace("'", "''") + "'";
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }
    }
}
