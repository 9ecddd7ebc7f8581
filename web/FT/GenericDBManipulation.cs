/*
 * DataFetcher wraps one SqlConnection that is opened by the first Execute call, reused by later
 * calls, and closed by CloseConnection, which the caller must call. Each Execute method resets its
 * error outputs, runs plain T-SQL text, and turns every exception into nErrorNo and strErrorDesc
 * instead of throwing. On failure it returns an empty DataSet or DataTable, null, or -1. Db, in
 * the FT namespace, creates a new DataFetcher for each call, closes it, and logs any error under
 * the caller's page, method and module.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace GenericDBManipulation
{
    /// <summary>
    /// Runs T-SQL text on one connection, kept open from the first call to CloseConnection.
    /// nErrorNo is 0 on success; otherwise the error's number (-1 when it has none) and strErrorDesc its text.
    /// </summary>
    public class DataFetcher
    {
        /// <summary>
        /// Created closed in the constructor. Only CloseConnection closes it.
        /// </summary>
        private readonly SqlConnection _conn;

        public DataFetcher(string strConnectionString)
        {
            _conn = new SqlConnection(strConnectionString);
        }

        private SqlCommand Command(string strQuery, int nCommandTimeout)
        {
            // The connection is opened only when it is not already open, so one instance can run
            // several commands, and it reopens after CloseConnection.
            if (_conn.State != ConnectionState.Open)
                _conn.Open();
            SqlCommand cmd = new SqlCommand(strQuery, _conn);
            cmd.CommandType = CommandType.Text;
            // For SqlCommand, 0 means wait without limit; ExecuteDataSet, ExecuteScalar and
            // ExecuteQuery always pass 0.
            cmd.CommandTimeout = nCommandTimeout;
            return cmd;
        }

        private static void Fail(Exception ex, ref int nErrorNo, ref string strErrorDesc)
        {
            SqlException sqlEx = ex as SqlException;
            // A non-SQL exception, or a SqlException whose Number is 0, is reported as -1. This
            // keeps nErrorNo nonzero after every failure.
            nErrorNo = sqlEx != null && sqlEx.Number != 0 ? sqlEx.Number : -1;
            strErrorDesc = ex.Message;
        }

        public DataSet ExecuteDataSet(string strQuery, ref int nErrorNo, ref string strErrorDesc)
        {
            DataSet ds = new DataSet();
            // The outputs are reset first so an error from an earlier call is not carried over
            // when a caller reuses the same variables.
            nErrorNo = 0;
            strErrorDesc = "";
            try
            {
                // Every result set of the batch becomes a table of ds.
                using (SqlCommand cmd = Command(strQuery, 0))
                using (SqlDataAdapter da = new SqlDataAdapter(cmd))
                    da.Fill(ds);
            }
            catch (Exception ex)
            {
                Fail(ex, ref nErrorNo, ref strErrorDesc);
            }
            // After an error, ds is returned as it stands.
            return ds;
        }

        public DataTable ExecuteTable(string strQuery, ref int nErrorNo, ref string strErrorDesc)
        {
            // Uses timeout 0, which means no limit.
            return ExecuteTable(strQuery, ref nErrorNo, ref strErrorDesc, 0);
        }

        /// <summary>The first result set; nCommandTimeout in seconds, 0 = no limit.</summary>
        public DataTable ExecuteTable(string strQuery, ref int nErrorNo, ref string strErrorDesc, int nCommandTimeout)
        {
            // Fill on a DataTable loads only the first result set; any later result sets are
            // ignored.
            DataTable dt = new DataTable();
            nErrorNo = 0;
            strErrorDesc = "";
            try
            {
                using (SqlCommand cmd = Command(strQuery, nCommandTimeout))
                using (SqlDataAdapter da = new SqlDataAdapter(cmd))
                    da.Fill(dt);
            }
            catch (Exception ex)
            {
                Fail(ex, ref nErrorNo, ref strErrorDesc);
            }
            return dt;
        }

        public object ExecuteScalar(string strQuery, ref int nErrorNo, ref string strErrorDesc)
        {
            nErrorNo = 0;
            strErrorDesc = "";
            try
            {
                // Returns the first column of the first row: null when there are no rows, DBNull
                // for a NULL value; both are passed on unchanged.
                using (SqlCommand cmd = Command(strQuery, 0))
                    return cmd.ExecuteScalar();
            }
            catch (Exception ex)
            {
                Fail(ex, ref nErrorNo, ref strErrorDesc);
                // null is also the result for a query with no rows, so only nErrorNo tells a
                // failure apart.
                return null;
            }
        }

        /// <summary>Runs a statement; returns the rows it affected (-1 on error).</summary>
        public int ExecuteQuery(string strQuery, ref int nErrorNo, ref string strErrorDesc)
        {
            nErrorNo = 0;
            strErrorDesc = "";
            try
            {
                // ExecuteNonQuery also returns -1 for statements that report no row count, so -1
                // on its own does not mean failure; check nErrorNo.
                using (SqlCommand cmd = Command(strQuery, 0))
                    return cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                Fail(ex, ref nErrorNo, ref strErrorDesc);
                return -1;
            }
        }

        public void CloseConnection()
        {
            // Does nothing when the connection is already closed, so it can be called twice or
            // before any command.
            if (_conn.State != ConnectionState.Closed)
                _conn.Close();
        }
    }
}

namespace FT
{
    /// <summary>One call on its own connection, its error logged under the caller's page, method and module.</summary>
    internal static class Db
    {
        public static string Quote(string strValue)
        {
            // null becomes ''; O'K becomes 'O''K'.
            return "'" + (strValue ?? "").Replace("'", "''") + "'";
        }

        public static DataTable Table(string strConn, string strQuery, string strPage, string strMethod, string strModule)
        {
            int nErr = 0;
            string strErr = "";
            GenericDBManipulation.DataFetcher df = new GenericDBManipulation.DataFetcher(strConn);
            // ExecuteTable does not throw, so the close below is always reached.
            DataTable dt = df.ExecuteTable(strQuery, ref nErr, ref strErr);
            df.CloseConnection();
            if (nErr != 0)
                LogWriter.WriteLog(strPage, strMethod, strErr, strModule);
            return dt;
        }

        /// <summary>The first value; null for none or NULL.</summary>
        public static object Scalar(string strConn, string strQuery, string strPage, string strMethod, string strModule)
        {
            int nErr = 0;
            string strErr = "";
            GenericDBManipulation.DataFetcher df = new GenericDBManipulation.DataFetcher(strConn);
            object obj = df.ExecuteScalar(strQuery, ref nErr, ref strErr);
            df.CloseConnection();
            if (nErr != 0)
                LogWriter.WriteLog(strPage, strMethod, strErr, strModule);
            // DBNull is folded into null so callers test one case for "no value".
            return obj == null || obj is DBNull ? null : obj;
        }

        /// <summary>True when the statement ran.</summary>
        public static bool Query(string strConn, string strQuery, string strPage, string strMethod, string strModule)
        {
            int nErr = 0;
            string strErr = "";
            GenericDBManipulation.DataFetcher df = new GenericDBManipulation.DataFetcher(strConn);
            // The count of affected rows is discarded.
            df.ExecuteQuery(strQuery, ref nErr, ref strErr);
            df.CloseConnection();
            if (nErr != 0)
                LogWriter.WriteLog(strPage, strMethod, strErr, strModule);
            // Success depends only on the error number, not on how many rows were affected.
            return nErr == 0;
        }
    }
}
