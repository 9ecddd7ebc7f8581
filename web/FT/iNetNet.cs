using System;
using GenericDBManipulation;
using FT.GenericBL;

namespace FT.iNetNet
{
    public static class CommonMethods
    {
        private static object Scalar(string strConn, string strQuery, string strMethod)
        {
            int nErr = 0;
            string strErr = "";
            DataFetcher df = new DataFetcher(strConn);
            object obj = df.ExecuteScalar(strQuery, ref nErr, ref strErr);
            df.CloseConnection();
            if (nErr != 0)
                FT.LogWriter.WriteLog("CommonMethods", strMethod, strErr, "GEN");
            return obj == null || obj is DBNull ? null : obj;
        }

        private static string Quote(string strValue)
        {
            return "'" + (strValue ?? "").Replace("'", "''") + "'";
        }

        /// <summary>The periodicity that combines all exchanges for the user's manager version (0 if none).</summary>
        public static long GetAllExchangeCombinedPeriodicity(string strUserId, string strManagerVersion)
        {
            object obj = Scalar(GenericConfigManager.PG_CONN_STRING,
                "Exec stp_GetAllExchangeCombinedPeriodicity " + Quote(strUserId) + ", " + Quote(strManagerVersion), "GetAllExchangeCombinedPeriodicity");
            return obj == null ? 0 : Convert.ToInt64(obj);
        }

        /// <summary>The session id the sign-in stored for the dealer and group ("" if none).</summary>
        public static string GetSessionId(string strDealerId, string strGroupId)
        {
            object obj = Scalar(GenericConfigManager.WEBADMIN_CONN_STRING,
                "Exec stp_GetSessionId " + Quote(strDealerId) + ", " + Quote(strGroupId), "GetSessionId");
            return obj == null ? string.Empty : obj.ToString();
        }

        /// <summary>The product's name; strDefault when the product is unknown.</summary>
        public static string GetProductName(string strProductId, string strDefault)
        {
            object obj = Scalar(GenericConfigManager.PG_CONN_STRING, "Exec stp_GetProductName " + Quote(strProductId), "GetProductName");
            return obj == null ? strDefault : obj.ToString();
        }
    }
}
