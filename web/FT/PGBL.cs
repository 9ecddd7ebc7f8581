/*
 * Payment gateway helpers: calls to the back office gateway for a client's balance or a withdrawal
 * intimation, the down-time window read from settings, and recording of withdrawal messages in the
 * client's message box. Gateway failures are logged under PG and returned as an empty string, and
 * database failures are logged through Db.Query. GenericResponse holds one value of any type.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Globalization;
using FT.GenericBL;

namespace FT.PGBL
{
    public class GenericResponse
    {
        public object ResponseObject { get; set; }
    }

    public static class PGCommonMethods
    {
        /// <summary>
        /// Calls the back office gateway (see FT.BackOfficeGateway): nRequestType 1 = the client's balance (JSON),
        /// 2 = intimation of a withdrawal of dAmount (paise, negative). Returns the reply, "" on failure.
        /// </summary>
        public static string ProcessBackOfficeGatewayRequest(int nRequestType, string strClientId, double dAmount)
        {
            try
            {
                // Only 1 asks for the balance; every other value, not only 2, posts a withdrawal.
                if (nRequestType == 1)
                    return FT.BackOfficeGateway.Get("balance?ClientId=" + Uri.EscapeDataString(strClientId));
                Dictionary<string, string> dictFields = new Dictionary<string, string>();
                dictFields.Add("ClientId", strClientId);
                // The invariant culture keeps '.' as the decimal mark whatever the server culture:
                // -150050 is sent as "-150050", and -1500.5 as "-1500.5".
                dictFields.Add("Amount", dAmount.ToString(CultureInfo.InvariantCulture));
                return FT.BackOfficeGateway.Post("withdrawal", dictFields);
            }
            catch (Exception ex)
            {
                FT.LogWriter.WriteLog("PGCommonMethods", "ProcessBackOfficeGatewayRequest", ex.ToString(), "PG");
                return string.Empty;
            }
        }

        /// <summary>
        /// The payment gateway's down time (appSettings PG_DOWNTIME_FROM, PG_DOWNTIME_TO as HH:mm, PG_DOWNTIME_MSG):
        /// one row, IsDownTime ("True"/"False") and PGDowntimeMsg.
        /// </summary>
        public static DataTable GetPGDownTime()
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("IsDownTime");
            dt.Columns.Add("PGDowntimeMsg");
            string strFrom = ConfigurationManager.AppSettings["PG_DOWNTIME_FROM"];
            string strTo = ConfigurationManager.AppSettings["PG_DOWNTIME_TO"];
            bool bDown = false;
            if (!string.IsNullOrEmpty(strFrom) && !string.IsNullOrEmpty(strTo))
            {
                TimeSpan tsNow = DateTime.Now.TimeOfDay;
                // "23:30" parses to 23 h 30 min. A malformed value throws FormatException, which
                // is not caught here.
                TimeSpan tsFrom = TimeSpan.Parse(strFrom, CultureInfo.InvariantCulture);
                TimeSpan tsTo = TimeSpan.Parse(strTo, CultureInfo.InvariantCulture);
                // When from is after to, the window wraps past midnight: with 23:00 and 06:00,
                // both 23:30 and 05:59 are down, and 06:00 is not. When from equals to, the window
                // is empty and the gateway is never down.
                bDown = tsFrom <= tsTo ? (tsNow >= tsFrom && tsNow < tsTo) : (tsNow >= tsFrom || tsNow < tsTo);
            }
            // The message is included even when the gateway is not down.
            dt.Rows.Add(bDown.ToString(), ConfigurationManager.AppSettings["PG_DOWNTIME_MSG"]);
            return dt;
        }
    }

    /// <summary>Messages to the client: kept in the client's message box in the database.</summary>
    public static class Message
    {
        public static void SendFundWithdraw(string strClientId, string strGroupId, string strProductName, string strAmount,
            string strDateTime, string strStatus, string strRefNo)
        {
            // The amount, date and status are inserted exactly as passed, with no formatting.
            string strText = "Fund withdrawal of Rs. " + strAmount + " from " + strProductName + " on " + strDateTime
                           + ": " + strStatus + ". Transaction Reference No: " + strRefNo;
            // 'FW' is a fixed message type. A failure is logged under PG and nothing is returned
            // to the caller.
            Db.Query(GenericConfigManager.PG_CONN_STRING, "Exec stp_PGInsertClientMessage " + Db.Quote(strClientId) + ", "
                + Db.Quote(strGroupId) + ", 'FW', " + Db.Quote(strRefNo) + ", " + Db.Quote(strText), "Message", "SendFundWithdraw", "PG");
        }
    }
}
