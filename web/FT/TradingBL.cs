using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using GenericDBManipulation;
using PGRMS;

namespace FT.TradingBL
{
    /// <summary>Where the user's data lives: connections (web.config connectionStrings) and the RMS queue.</summary>
    public class UserInfo
    {
        public string OMConString { get; set; }
        public string PGWDBConString { get; set; }
        public string WEBADMINConString { get; set; }
        /// <summary>Address (host:port) of the RMS queue (appSettings RMS_MSMQ_PATH).</summary>
        public string RMSMsmqpath { get; set; }
    }

    /// <summary>A client of the broker, as the web admin database knows it.</summary>
    public class User
    {
        public string UserId { get; private set; }
        public string GroupId { get; private set; }
        public bool OdinUser { get; private set; }
        public bool LoginThroughOdin { get; private set; }
        public string ManagerVersion { get; private set; }
        /// <summary>Products the user may use: product id -> product name.</summary>
        public Dictionary<string, string> ProductsAllowed { get; private set; }
        public UserInfo UserInfo { get; private set; }
        internal bool Inactive { get; private set; }

        /// <summary>
        /// bAdminUser: the user is the broker's administrator (nothing is loaded for one);
        /// bLoadDetails: load the user's details and products from the web admin database.
        /// </summary>
        public User(string strUserId, string strGroupId, bool bAdminUser, bool bLoadDetails)
        {
            UserId = strUserId;
            GroupId = strGroupId;
            ManagerVersion = string.Empty;
            ProductsAllowed = new Dictionary<string, string>();
            UserInfo = new UserInfo
            {
                OMConString = ConfigurationManager.ConnectionStrings["OM"].ConnectionString,
                PGWDBConString = ConfigurationManager.ConnectionStrings["PG"].ConnectionString,
                WEBADMINConString = ConfigurationManager.ConnectionStrings["WEBADMIN"].ConnectionString,
                RMSMsmqpath = ConfigurationManager.AppSettings["RMS_MSMQ_PATH"]
            };
            if (bAdminUser || !bLoadDetails)
                return;

            int nErr = 0;
            string strErr = "";
            string strArgs = "'" + strUserId.Replace("'", "''") + "', '" + strGroupId.Replace("'", "''") + "'";
            DataFetcher df = new DataFetcher(UserInfo.WEBADMINConString);
            DataTable dtUser = df.ExecuteTable("Exec stp_WAGetUserDetails " + strArgs, ref nErr, ref strErr);
            if (nErr == 0 && dtUser.Rows.Count > 0)
            {
                DataRow dr = dtUser.Rows[0];
                OdinUser = Convert.ToBoolean(dr["bOdinUser"]);
                LoginThroughOdin = Convert.ToBoolean(dr["bLoginThroughOdin"]);
                ManagerVersion = Convert.ToString(dr["sManagerVersion"]);
                Inactive = Convert.ToBoolean(dr["bInactive"]);
                DataTable dtProducts = df.ExecuteTable("Exec stp_WAGetUserProducts " + strArgs, ref nErr, ref strErr);
                foreach (DataRow drProduct in dtProducts.Rows)
                    ProductsAllowed[Convert.ToString(drProduct["nProductId"])] = Convert.ToString(drProduct["sProductName"]);
            }
            df.CloseConnection();
            if (nErr != 0)
                FT.LogWriter.WriteLog("User", "User", strErr, "GEN");
        }
    }

    public static class CommonMethods
    {
        /// <summary>The number rounded to nDecimals places, as text.</summary>
        public static string FormatNumber(double dValue, int nDecimals)
        {
            return Math.Round(dValue, nDecimals).ToString("F" + nDecimals);
        }
    }

    /// <summary>The funds view reports of the RMS (ODIN manager's database and its RMS queue).</summary>
    public static class Reports
    {
        private static DataTable Table(string strConn, string strQuery, string strMethod)
        {
            return Db.Table(strConn, strQuery, "Reports", strMethod, "PG");
        }

        private static string Args(params string[] values)
        {
            return "'" + string.Join("', '", Array.ConvertAll(values, v => (v ?? "").Replace("'", "''"))) + "'";
        }

        /// <summary>The client's periodicities: PeriodicityName, nPeriodicity.</summary>
        public static DataTable GetPeriodicites(string strOMConn, string strUserId, string strGroupId)
        {
            return Table(strOMConn, "Exec stp_GetClientPeriodicities " + Args(strUserId, strGroupId), "GetPeriodicites");
        }

        /// <summary>The market segments of the client's periodicities: nPeriodicity, nMarketSegmentId.</summary>
        public static DataTable GetSegmentForMarginReport(string strOMConn, string strUserId, string strGroupId)
        {
            return Table(strOMConn, "Exec stp_GetSegmentForMarginReport " + Args(strUserId, strGroupId), "GetSegmentForMarginReport");
        }

        /// <summary>
        /// Puts a funds view request on the RMS queue and waits for the answer:
        /// "Y" the funds view is ready, "N" no data, "E" error.
        /// </summary>
        public static string GenerateRMSQSRequest(string strOMConn, string strUserId, string strGroupId, string strDealerCode,
            string strGroupCode, int nMessageType, string strRMSMsmqPath, string strManagerVersion)
        {
            return RMSRequest(strRMSMsmqPath, OdinManagerClient.Line("RMSQ", nMessageType.ToString(), strUserId, strGroupId,
                strDealerCode, strGroupCode, strManagerVersion), "GenerateRMSQSRequest");
        }

        /// <summary>As GenerateRMSQSRequest, for the margin report of one market segment (integrated manager).</summary>
        public static string GenerateRMSQSReqForMarginReport(string strOMConn, string strUserId, string strGroupId, string strDealerCode,
            string strGroupCode, string strRMSMsmqPath, string strManagerVersion, int nReportType, int nMessageType,
            int nMarketSegmentId, int nFlag)
        {
            return RMSRequest(strRMSMsmqPath, OdinManagerClient.Line("RMSQM", nMessageType.ToString(), strUserId, strGroupId,
                strDealerCode, strGroupCode, strManagerVersion, nReportType.ToString(), nMarketSegmentId.ToString(), nFlag.ToString()),
                "GenerateRMSQSReqForMarginReport");
        }

        private static string RMSRequest(string strAddress, string strLine, string strMethod)
        {
            try
            {
                string strReply = OdinManagerClient.Send(strAddress, strLine);
                return strReply == "Y" || strReply == "N" ? strReply : "E";
            }
            catch (Exception ex)
            {
                FT.LogWriter.WriteLog("Reports", strMethod, ex.ToString(), "PG");
                return "E";
            }
        }
    }
}
