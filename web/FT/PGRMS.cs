using System;
using System.Configuration;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using GenericDBManipulation;
using FT;
using FT.GenericBL;

namespace PGRMS
{
    /// <summary>
    /// Client of the ODIN manager (OMS) and its RMS queue: TCP, one request line, one reply line (UTF-8, "\n"),
    /// fields separated by one space, an empty field sent as "-". The manager's address is appSettings
    /// ODIN_MANAGER_ADDRESS (host:port); the RMS queue's is the user's UserInfo.RMSMsmqpath (appSettings RMS_MSMQ_PATH).
    ///   STATUS managerId
    ///       -> "0" the manager is running, anything else: it is not
    ///   TRANSFER dealerId groupId clientRmsNo gwRmsNo amount utilizedAmount periodicity managerId managerVersion
    ///       -> "Y" accepted (applied to the client's limit of that periodicity), "N" refused
    ///          (amount in paise, negative = out of the periodicity; clientRmsNo is the transaction reference no.)
    ///   RMSQ messageType dealerId groupId dealerCode groupCode managerVersion
    ///       -> "Y" the funds view is ready, "N" no data, "E" error
    ///   RMSQM messageType dealerId groupId dealerCode groupCode managerVersion reportType marketSegmentId flag
    ///       -> as RMSQ, for the margin report of one market segment
    /// </summary>
    internal static class OdinManagerClient
    {
        public static string Line(string strVerb, params string[] fields)
        {
            // One field must stay one token: empty or null becomes "-", and spaces become "_".
            // Line("STATUS", "") gives "STATUS -"; Line("X", "a b") gives "X a_b".
            return strVerb + " " + string.Join(" ", fields.Select(f => string.IsNullOrEmpty(f) ? "-" : f.Replace(' ', '_')));
        }

        public static string Send(string strAddress, string strLine)
        {
            string[] parts = strAddress.Split(':');
            int nTimeout = Convert.ToInt32(ConfigurationManager.AppSettings["ODIN_TIMEOUT_MS"] ?? "10000");
            using (TcpClient client = new TcpClient())
            {
                // Connects asynchronously so the connect is bounded by ODIN_TIMEOUT_MS (default
                // 10000 ms). EndConnect rethrows a refused or failed connection.
                IAsyncResult ar = client.BeginConnect(parts[0], Convert.ToInt32(parts[1]), null, null);
                if (!ar.AsyncWaitHandle.WaitOne(nTimeout))
                    throw new TimeoutException("no answer from " + strAddress);
                client.EndConnect(ar);
                client.ReceiveTimeout = nTimeout;
                client.SendTimeout = nTimeout;
                NetworkStream ns = client.GetStream();
                byte[] request = Encoding.UTF8.GetBytes(strLine + "\n");
                ns.Write(request, 0, request.Length);
                using (StreamReader reader = new StreamReader(ns, Encoding.UTF8))
                    return (reader.ReadLine() ?? string.Empty).Trim();
            }
        }
    }

    /// <summary>A fund transfer to the ODIN manager, and the withdrawal requests of the payment gateway.</summary>
    public class clsPGFundAllocation
    {
        public string DealerId { get; set; }
        public string GroupId { get; set; }
        public string ClientRmsNo { get; set; }
        public string GWRmsNo { get; set; }
        public double Amount { get; set; }
        public double UtilizedAmount { get; set; }
        public long Periodicity { get; set; }
        public string ManagerId { get; set; }
        public string DealerCode { get; set; }
        public string ErrMessage { get; set; }

        private static string ManagerAddress
        {
            get { return ConfigurationManager.AppSettings["ODIN_MANAGER_ADDRESS"]; }
        }

        private static string N(double dValue)
        {
            return dValue.ToString(CultureInfo.InvariantCulture);
        }

        private static void Log(string strMethod, string strText)
        {
            FT.LogWriter.WriteLog("clsPGFundAllocation", strMethod, strText, "PG");
        }

        /// <summary>"0" when the manager strManagerId is running; "1" when it is not or does not answer.</summary>
        public string GetManagerStatus(string strConnection, string strManagerId)
        {
            try
            {
                return OdinManagerClient.Send(ManagerAddress, OdinManagerClient.Line("STATUS", strManagerId));
            }
            catch (Exception ex)
            {
                // Any failure, including a timeout, is reported as "not running", with the reason
                // kept in ErrMessage.
                ErrMessage = ex.Message;
                Log("GetManagerStatus", ex.Message);
                return "1";
            }
        }

        /// <summary>Sends the transfer held in the properties to the manager; true when the manager accepted it.</summary>
        public bool SendDataToOMS(string strManagerVersion)
        {
            try
            {
                string strReply = OdinManagerClient.Send(ManagerAddress, OdinManagerClient.Line("TRANSFER", DealerId, GroupId,
                    ClientRmsNo, GWRmsNo, N(Amount), N(UtilizedAmount), Periodicity.ToString(), ManagerId, strManagerVersion));
                if (strReply != "Y")
                    ErrMessage = strReply;
                return strReply == "Y";
            }
            catch (Exception ex)
            {
                ErrMessage = ex.Message;
                Log("SendDataToOMS", ex.ToString());
                return false;
            }
        }

        private static bool Query(string strConn, string strQuery, string strMethod)
        {
            return Db.Query(strConn, strQuery, "clsPGFundAllocation", strMethod, "PG");
        }

        private static object Scalar(string strConn, string strQuery, string strMethod)
        {
            return Db.Scalar(strConn, strQuery, "clsPGFundAllocation", strMethod, "PG");
        }

        /// <summary>Sets the status of the withdrawal request strRefNo (payment gateway database).</summary>
        public bool UpdateFundWithdrawalStatus(string strPGWConn, string strUserId, string strRefNo, string strStatus, int nFlag)
        {
            return Query(strPGWConn, "Exec stp_PGUpdateFundWithdrawalStatus " + Db.Quote(strUserId) + ", " + Db.Quote(strRefNo) + ", "
                + Db.Quote(strStatus) + ", " + nFlag, "UpdateFundWithdrawalStatus");
        }

        /// <summary>Sets the status of the withdrawal request strRefNo in the manager's database.</summary>
        public bool UpdateFundWithdrawalStatusInManager(string strOMConn, string strUserId, string strRefNo, string strStatus, int nFlag)
        {
            return Query(strOMConn, "Exec stp_PGUpdateFundWithdrawalStatus " + Db.Quote(strUserId) + ", " + Db.Quote(strRefNo) + ", "
                + Db.Quote(strStatus) + ", " + nFlag, "UpdateFundWithdrawalStatusInManager");
        }

        /// <summary>The products to take a withdrawal's shortfall from, in order: nProductCode.</summary>
        public DataTable PGPrioritySettings(string strPGWConn, string strClientId, string strSendFromOdin, string strGroupId)
        {
            return Db.Table(strPGWConn, "Exec stp_PGGetPrioritySettings " + Db.Quote(strClientId) + ", " + Db.Quote(strSendFromOdin) + ", "
                + Db.Quote(strGroupId), "clsPGFundAllocation", "PGPrioritySettings", "PG");
        }

        /// <summary>The client's balance in the product, in paise (manager's database).</summary>
        public double ProductBalance(string strOMConn, string strClientId, int nProductCode, string strGroupId)
        {
            object obj = Scalar(strOMConn, "Exec stp_PGGetProductBalance " + Db.Quote(strClientId) + ", " + nProductCode + ", " + Db.Quote(strGroupId), "ProductBalance");
            // No row means a balance of 0.
            return obj == null ? 0 : Convert.ToDouble(obj);
        }

        /// <summary>A new transaction reference number.</summary>
        public string UniqueRefrenceNo(string strPGWConn)
        {
            object obj = Scalar(strPGWConn, "Exec stp_GetUniqueID 12", "UniqueRefrenceNo");
            return obj == null ? string.Empty : obj.ToString();
        }

        /// <summary>
        /// Moves dAmount rupees (negative: out of the product) within the product strToProduct (the callers pass
        /// strFromProduct = strToProduct): a product the gateway keeps (7, 8) through stp_PGMoveFunds, the others
        /// through the manager, sent for each periodicity mapped to the product (a refusal sends the opposite amount
        /// to the periodicities accepted before it). Records the allocation request
        /// (payment gateway database, and the manager's for an ODIN user) with status 1 accepted / 2 refused.
        /// "Y" accepted, "N" not.
        /// </summary>
        public string FundWithdrawal(string strRefNo, string strManagerId, string strOMConn, string strPGWConn, string strWAConn,
            string strClientId, string strGroupId, string strFromProduct, string strToProduct, double dAmount, bool bOdinUser,
            string strManagerVersion)
        {
            try
            {
                // Rupees to paise, e.g. 12.5 becomes 1250. Negative amounts stay negative.
                double dPaise = dAmount * 100;
                // A non-numeric product code throws here and ends in "N" without recording a
                // request.
                int nProduct = Convert.ToInt32(strToProduct);
                long nPeriodicity = nProduct;
                bool bAccepted = true;
                if (nProduct == 7 || nProduct == 8)
                {
                    string strMove = "Exec stp_PGMoveFunds " + Convert.ToInt32(strFromProduct) + ", " + nProduct + ", " + Db.Quote(strClientId) + ", "
                        + N(dPaise) + ", " + Db.Quote(strRefNo) + ", 'FA', " + Db.Quote(strClientId) + ", " + Db.Quote(strGroupId);
                    // The manager's database is moved only for an ODIN user, and only after the
                    // gateway move succeeded.
                    bAccepted = Query(strPGWConn, strMove, "FundWithdrawal") && (!bOdinUser || Query(strOMConn, strMove, "FundWithdrawal"));
                }
                else
                {
                    object objDealer = Scalar(strWAConn, "Exec stp_GetManagerDealerID " + Db.Quote(strManagerId), "FundWithdrawal");
                    string strManagerDealerId = objDealer == null ? string.Empty : objDealer.ToString().Trim();
                    int nErr = 0;
                    string strErr = "";
                    DataFetcher df = new DataFetcher(GenericConfigManager.PG_CONN_STRING);
                    DataTable dtPeriodicity = df.ExecuteTable("Exec stp_GetMappedPeriodicity " + nProduct + ", " + Db.Quote(strManagerVersion),
                        ref nErr, ref strErr);
                    // Closed before any transfer is sent, so the connection is not held across the
                    // TCP calls.
                    df.CloseConnection();
                    // Returns before recording an allocation request, so CheckResponse finds no
                    // row and answers "N".
                    if (nErr != 0 || dtPeriodicity.Rows.Count == 0)
                    {
                        Log("FundWithdrawal", "no periodicity mapped to product " + strToProduct + " " + strErr);
                        return "N";
                    }
                    // The first mapped periodicity is the one recorded with the request.
                    nPeriodicity = Convert.ToInt64(dtPeriodicity.Rows[0]["nPGPeriodicityId"]);
                    DealerId = strClientId;
                    GroupId = strGroupId;
                    ClientRmsNo = strRefNo;
                    Amount = dPaise;
                    UtilizedAmount = 0;
                    ManagerId = strManagerId;
                    DealerCode = "";
                    ErrMessage = "";
                    int nSent = 0;
                    for (; nSent < dtPeriodicity.Rows.Count && bAccepted; nSent++)
                    {
                        // Each transfer gets its own gateway number, e.g. dealer M1 and ref 42
                        // give M1_42_0, M1_42_1. The reversals below use M1_42_0_R.
                        GWRmsNo = strManagerDealerId + "_" + strRefNo + "_" + nSent;
                        Periodicity = Convert.ToInt64(dtPeriodicity.Rows[nSent]["nPGPeriodicityId"]);
                        bAccepted = SendDataToOMS(strManagerVersion);
                    }
                    // a refused transfer undoes those that the manager accepted before it
                    Amount = -dPaise;
                    // Only transfers accepted before the refusal are reversed. With three
                    // periodicities and the second refused, nSent ends at 2, so only row 0 gets
                    // the opposite amount. When every transfer was accepted, this loop does not
                    // run.
                    for (int i = 0; !bAccepted && i < nSent - 1; i++)
                    {
                        GWRmsNo = strManagerDealerId + "_" + strRefNo + "_" + i + "_R";
                        Periodicity = Convert.ToInt64(dtPeriodicity.Rows[i]["nPGPeriodicityId"]);
                        SendDataToOMS(strManagerVersion);
                    }
                }

                // Status 1 accepted, 2 refused. The periodicity is the product code for products 7
                // and 8.
                string strInsert = "Exec stp_PGInsertFundAllocationRequest " + nProduct + ", " + Db.Quote(strClientId) + ", " + N(dPaise) + ", "
                    + Db.Quote(strRefNo) + ", 'FA', " + Db.Quote(strClientId) + ", " + Db.Quote(strGroupId) + ", " + nPeriodicity + ", " + (bAccepted ? 1 : 2);
                // The result of recording is not checked; the answer depends only on the transfer.
                Query(strPGWConn, strInsert, "FundWithdrawal");
                if (bOdinUser)
                    Query(strOMConn, strInsert, "FundWithdrawal");
                return bAccepted ? "Y" : "N";
            }
            catch (Exception ex)
            {
                Log("FundWithdrawal", ex.ToString());
                return "N";
            }
        }

        /// <summary>"Y" when the allocation request strRefNo was accepted (as the payment gateway database records it), else "N".</summary>
        public string CheckResponse(string strRefNo, string strOMConn, string strPGWConn)
        {
            object obj = Scalar(strPGWConn, "Exec stp_PGGetFundAllocationStatus " + Db.Quote(strRefNo), "CheckResponse");
            // Only status 1 counts as accepted. A missing row or any other status gives "N".
            return obj != null && obj.ToString().Trim() == "1" ? "Y" : "N";
        }
    }
}
