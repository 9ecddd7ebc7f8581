/*
 * Reads site, payment gateway and mutual fund settings from web.config, and provides small shared
 * helpers: message texts and disclaimers from the PG database, error logging, IN-list formatting
 * and posting fund transfers to the back office. Settings are read again on every property get and
 * never cached, so a changed web.config is seen at once. The database helpers open a connection
 * for each call, close it, and log any failure instead of throwing. The gateway helper also logs
 * and returns an empty string instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Linq;
using GenericDBManipulation;

namespace FT.GenericBL
{
    /// <summary>Payment gateway settings (web.config appSettings).</summary>
    public static class PGConfigManager
    {
        /// <summary>
        /// A missing key yields null, and every property below passes that null on to its caller
        /// unchanged.
        /// </summary>
        private static string Get(string strKey) { return ConfigurationManager.AppSettings[strKey]; }

        public static string PG_SEPERATOR_AMOUNT { get { return Get("PG_SEPERATOR_AMOUNT"); } }
        public static string PG_ConfigurableSelectProductDisplayNameForFundWithdrawal { get { return Get("PG_ConfigurableSelectProductDisplayNameForFundWithdrawal"); } }
        public static string PG_DynamicBankSelectionKeyForFundWithdrawal { get { return Get("PG_DynamicBankSelectionKeyForFundWithdrawal"); } }
        public static string PG_FUNDALLOC_PRODUCT_FLAG { get { return Get("PG_FUNDALLOC_PRODUCT_FLAG"); } }
        public static string PG_FUNDALLOC_PERIODICITY_FLAG { get { return Get("PG_FUNDALLOC_PERIODICITY_FLAG"); } }
        public static string PG_WITHDRAWLFUND_FLAG { get { return Get("PG_WITHDRAWLFUND_FLAG"); } }
        public static string PRODUCTWISE_FUND_WITHDRAWAL_CUTOFF { get { return Get("PRODUCTWISE_FUND_WITHDRAWAL_CUTOFF"); } }
        public static string PG_ODIN_FUNDINTIMATION_ALLOWED { get { return Get("PG_ODIN_FUNDINTIMATION_ALLOWED"); } }
        public static string PG_FVLOOPS_COUNTER { get { return Get("PG_FVLOOPS_COUNTER"); } }
        public static string PG_ALLOWEDBANKS { get { return Get("PG_ALLOWEDBANKS"); } }
        public static string FUNDSVIEW_ADD_COLOR { get { return Get("FUNDSVIEW_ADD_COLOR"); } }
        public static string FUNDSVIEW_LESS_COLOR { get { return Get("FUNDSVIEW_LESS_COLOR"); } }
    }

    /// <summary>Site settings (web.config appSettings).</summary>
    public static class ConfigManager
    {
        private static string Get(string strKey) { return ConfigurationManager.AppSettings[strKey]; }

        public static string ECIPHER_PASSWORD_CAPTION { get { return Get("ECIPHER_PASSWORD_CAPTION"); } }
        public static string GENERATE_CIPHER_CAPTION { get { return Get("GENERATE_CIPHER_CAPTION"); } }
        public static string AUTHENTICATE_BUTTON_CAPTION { get { return Get("AUTHENTICATE_BUTTON_CAPTION"); } }
        public static string CSS_NETNET_FOLDER_PATH { get { return Get("CSS_NETNET_FOLDER_PATH"); } }
        public static string EXCHANGE_CAPTION { get { return Get("EXCHANGE_CAPTION"); } }
        public static string DISALLOW_WITHDRAWAL_FROM_ODIN { get { return Get("DISALLOW_WITHDRAWAL_FROM_ODIN"); } }
        public static string INTEGRATED_MANAGER_B2 { get { return Get("INTEGRATED_MANAGER_B2"); } }
        public static string RESERVE_BLOCK_FROM_ALLOCATION_FUND_SETTINGS_PERCENTAGE { get { return Get("RESERVE_BLOCK_FROM_ALLOCATION_FUND_SETTINGS_PERCENTAGE"); } }
        public static string RESERVE_BLOCK_FROM_ALLOCATION_FUND_SETTINGS_ABSOLUTE { get { return Get("RESERVE_BLOCK_FROM_ALLOCATION_FUND_SETTINGS_ABSOLUTE"); } }
        public static string MENU_TYPE { get { return Get("MENU_TYPE"); } }
    }

    /// <summary>Settings shared by the products (web.config connectionStrings and appSettings).</summary>
    public static class GenericConfigManager
    {
        private static string Get(string strKey) { return ConfigurationManager.AppSettings[strKey]; }

        /// <summary>
        /// Requires a "PG" entry in connectionStrings; when it is absent the indexer yields null
        /// and reading ConnectionString throws a NullReferenceException.
        /// </summary>
        public static string PG_CONN_STRING { get { return ConfigurationManager.ConnectionStrings["PG"].ConnectionString; } }
        public static string WEBADMIN_CONN_STRING { get { return ConfigurationManager.ConnectionStrings["WEBADMIN"].ConnectionString; } }
        public static string BACKOFFICE_VENDOR_ID { get { return Get("BACKOFFICE_VENDOR_ID"); } }
        public static string BACKOFFICE_GATEWAY_URL { get { return Get("BACKOFFICE_GATEWAY_URL"); } }

        /// <summary>Manager versions of the integrated 10.x manager (comma list).</summary>
        public static Dictionary<string, string> MANAGER_VERSION_INTEGRATED_10X_LIST
        {
            get
            {
                // A new dictionary is built on each get. Entries are trimmed, and empty ones and
                // repeats are skipped, so " 10.1, ,10.2,10.1" gives keys "10.1" and "10.2", each
                // mapped to itself. A missing setting gives an empty dictionary.
                Dictionary<string, string> dict = new Dictionary<string, string>();
                foreach (string s in (Get("MANAGER_VERSION_INTEGRATED_10X_LIST") ?? "").Split(','))
                    if (s.Trim().Length > 0 && !dict.ContainsKey(s.Trim()))
                        dict.Add(s.Trim(), s.Trim());
                return dict;
            }
        }

        /// <summary>True when the site is opened by the broker's administrator (appSettings IS_ADMIN_USER).</summary>
        public static bool IsAdminUser
        {
            // "ON", "on" and "On" all count as true; a missing key or any other value gives false.
            get { return string.Equals(Get("IS_ADMIN_USER"), "ON", StringComparison.OrdinalIgnoreCase); }
        }
    }

    /// <summary>Mutual fund settings (web.config appSettings).</summary>
    public static class MFConfigManager
    {
        public static bool IS_ONLY_RTA_DIRECT_TRANSFER_MODE
        {
            // Same rule as IsAdminUser: only a case-insensitive "ON" turns the mode on.
            get { return string.Equals(ConfigurationManager.AppSettings["IS_ONLY_RTA_DIRECT_TRANSFER_MODE"], "ON", StringComparison.OrdinalIgnoreCase); }
        }
    }

    /// <summary>Writes an error line to the site's log (see FT.LogWriter).</summary>
    public static class ErrorLog
    {
        public static void WriteLog(string strPageName, string strMethodName, string strMessage)
        {
            // The module "ERROR" makes these lines show as "[ERROR]" in the shared log, apart from
            // the "[GEN]" lines.
            FT.LogWriter.WriteLog(strPageName, strMethodName, strMessage, "ERROR");
        }
    }

    /// <summary>The texts of the message codes, from the database.</summary>
    public static class MsgManager
    {
        public static string GetMsgCodeValue(string strMsgCode)
        {
            // These are only initial values; ExecuteScalar resets both before it runs.
            int nErr = 0;
            string strErr = "";
            DataFetcher df = new DataFetcher(GenericConfigManager.PG_CONN_STRING);
            // Single quotes are doubled so the code stays one T-SQL string literal: O'K is sent as
            // 'O''K'.
            object obj = df.ExecuteScalar("Exec stp_GetMsgCodeValue '" + strMsgCode.Replace("'", "''") + "'", ref nErr, ref strErr);
            // The connection is closed before the result is looked at; ExecuteScalar has already
            // caught any error, so this line is always reached.
            df.CloseConnection();
            // A failure is logged under the GEN module, and the method still returns normally.
            if (nErr != 0)
                FT.LogWriter.WriteLog("MsgManager", "GetMsgCodeValue", strMsgCode + " :: " + strErr, "GEN");
            // A failed call (null), a query with no rows (null) and a NULL value (DBNull) all come
            // back as an empty string.
            return obj == null || obj is DBNull ? string.Empty : obj.ToString();
        }
    }

    public static class GenericMethods
    {
        /// <summary>The disclaimer of a screen: columns sDisclaimerName, sDisclaimerText.</summary>
        public static DataTable GetDisclaimerDetails(string strDisclaimerName)
        {
            // Db.Quote wraps the name in quotes and doubles inner quotes, and a null name is sent
            // as ''. On a database error the message is logged under GEN and a table without rows
            // is returned.
            return Db.Table(GenericConfigManager.PG_CONN_STRING, "Exec stp_GetDisclaimerDetails " + Db.Quote(strDisclaimerName),
                "GenericMethods", "GetDisclaimerDetails", "GEN");
        }

        /// <summary>"a,b" -> "'a','b'" (for an IN list).</summary>
        public static string FormatStringinInQueryFormat(string strValues)
        {
            // "a, b,O'K" becomes "'a','b','O''K'". Null or empty input becomes "''", because
            // splitting an empty string gives one empty item.
            return string.Join(",", (strValues ?? "").Split(',').Select(s => "'" + s.Trim().Replace("'", "''") + "'"));
        }

        /// <summary>Posts a fund transfer's details to the back office (see FT.BackOfficeGateway).</summary>
        public static string PostFundTransferResponse(Dictionary<string, string> dictParams, string strRequestType)
        {
            try
            {
                // strRequestType becomes the last path segment, so "FW" posts to {gateway
                // url}/fundtransfer/FW.
                return FT.BackOfficeGateway.Post("fundtransfer/" + strRequestType, dictParams);
            }
            catch (Exception ex)
            {
                // Network errors and HTTP error replies from WebClient arrive here; the full
                // exception text is logged under PG.
                FT.LogWriter.WriteLog("GenericMethods", "PostFundTransferResponse", ex.ToString(), "PG");
                // An empty string is returned both on failure and for an empty reply body.
                return string.Empty;
            }
        }
    }

    /// <summary>Names shown on the screens; this site has one culture, the names are shown as they are.</summary>
    public static class ResourceManager
    {
        public static string GetCultureSpecificNames(string strName)
        {
            // Returns the name unchanged, null included.
            return strName;
        }
    }
}
