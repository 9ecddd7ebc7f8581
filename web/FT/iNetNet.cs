using System;
using FT.GenericBL;

namespace FT.iNetNet
{
    public static class CommonMethods
    {
        private static object Scalar(string strConn, string strQuery, string strMethod)
        {
            return Db.Scalar(strConn, strQuery, "CommonMethods", strMethod, "GEN");
        }

        /// <summary>The periodicity that combines all exchanges for the user's manager version (0 if none).</summary>
        public static long GetAllExchangeCombinedPeriodicity(string strUserId, string strManagerVersion)
        {
            object obj = Scalar(GenericConfigManager.PG_CONN_STRING,
                "Exec stp_GetAllExchangeCombinedPeriodicity " + Db.Quote(strUserId) + ", " + Db.Quote(strManagerVersion), "GetAllExchangeCombinedPeriodicity");
            return obj == null ? 0 : Convert.ToInt64(obj);
        }

        /// <summary>The session id the sign-in stored for the dealer and group ("" if none).</summary>
        public static string GetSessionId(string strDealerId, string strGroupId)
        {
            object obj = Scalar(GenericConfigManager.WEBADMIN_CONN_STRING,
                "Exec stp_GetSessionId " + Db.Quote(strDealerId) + ", " + Db.Quote(strGroupId), "GetSessionId");
            return obj == null ? string.Empty : obj.ToString();
        }

        /// <summary>The product's name; strDefault when the product is unknown.</summary>
        public static string GetProductName(string strProductId, string strDefault)
        {
            object obj = Scalar(GenericConfigManager.PG_CONN_STRING, "Exec stp_GetProductName " + Db.Quote(strProductId), "GetProductName");
            return obj == null ? strDefault : obj.ToString();
        }
    }
}
