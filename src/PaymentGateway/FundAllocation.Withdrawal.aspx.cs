/*
 * Takes a fund-withdrawal request from the fund allocation page and checks the amount against the
 * shown balance, the product cutoff time and the product's own balance. It then writes the request
 * rows inside transactions on the payment gateway database and, for Odin users, the
 * order-management database, and notifies the user and the back office. btnWDSubmit_Click drives
 * this flow. Amounts are multiplied by 100 and negated before they reach the stored procedures,
 * and the reference from stp_GetUniqueID ties together the rows, status updates and notices of one
 * request. FundWithdrawalReqPriorityWise covers a shortfall by splitting the withdrawal across
 * other products in priority order, with one FundWithdrawal call per product. The clear and menu
 * handlers reset the form or pass the chosen menu value to MenuClick.
 */
using System;
using System.Configuration;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using FT;
using FT.GenericBL;
using FT.PaymentGateway;
using FT.TradingBL;
using System.Web;
using System.Data.Common;
using System.Data;
using GenericDBManipulation;
using System.Data.SqlClient;
using FT.PGBL;
using System.Collections.Generic;
using PGRMS;


public partial class PaymentGateway_FundAllocation : BasePage
{
    /// <summary>
    /// Prepares text to go between single quotes in the concatenated T-SQL below by doubling each
    /// quote, so O'Neil becomes O''Neil and the literal stays closed. Null is returned as null, and
    /// concatenating null adds nothing to the command.
    /// </summary>
    private static string SqlEscape(string value)
    {
        return value == null ? null : value.Replace("'", "''");
    }

    #region Withdrawal funds for Sub Dealer
    /// <summary>
    /// Validates the request, opens one transaction per database, writes the request rows, and
    /// commits both before any notice is sent. Success and failure are both reported through
    /// lblMessage, and every exception is logged rather than thrown. The outer try catches failures
    /// in parsing and in connection setup. The inner try rolls back only if the commits have not
    /// yet happened.
    /// </summary>
    protected void btnWDSubmit_Click(object sender, EventArgs e)
    {
        try
        {
            // Both values are parsed from page text, so an empty or non-numeric label or textbox
            // throws FormatException, which the outer catch turns into the generic error message.
            double WdBalanceamt = Convert.ToDouble(lblWDBalance.Text);
            double balanceamt = Convert.ToDouble(txtWDAmount.Text);

            // Zero and negative amounts are rejected before any database work starts.
            if (balanceamt <= 0)
            {
                lblMessage.Style.Add("color", "red");
                lblMessage.Text = "Please enter Amount greater than 0";
                return;
            }
            // Compares against the balance last shown on the page, in display units, before the
            // figure is scaled by 100 further down.
            if (balanceamt > WdBalanceamt)
            {
                lblMessage.Style.Add("color", "red");
                lblMessage.Text = MsgManager.GetMsgCodeValue("PG12");
                txtAllocAmount.Focus();
                return;
            }

            // When product-wise cutoff is on, the session's ProductBalance table is filtered to
            // the selected product to read its cutoff time. A true result from ValidateCutOffTime
            // stops the request and shows message PG09 with that time filled in. A missing session
            // table makes DefaultView throw, which the outer catch handles.
            if (PGConfigManager.PRODUCTWISE_FUND_WITHDRAWAL_CUTOFF == "ON")
            {
                DataView dv = ((DataTable)Session["ProductBalance"]).DefaultView;
                dv.RowFilter = "ProductId in ('" + ddlWDFrom.SelectedValue + "')";
                if (dv != null && dv.ToTable().Rows.Count > 0)
                {
                    string _IST_CutOffTime = Convert.ToString(dv.ToTable().Rows[0]["CutOffTime"]);
                    if (ValidateCutOffTime(_IST_CutOffTime))
                    {
                        lblMessage.Style.Add("color", "red");
                        lblMessage.Text = string.Format(MsgManager.GetMsgCodeValue("PG09"), _IST_CutOffTime);
                        return;
                    }
                }
            }

            // A fresh clsPGFundAllocation holds the fields filled for each SendDataToOMS call and
            // the later status updates.
            OMSFundAllocation = new clsPGFundAllocation();

            if (objUser == null)
            {
                objUser = FT.SessionManager.GetLoggedinUser;
            }

            #region Checking the Manager Status
            // The manager service status is checked only while withdrawal from Odin is allowed,
            // meaning the setting is null or "OFF". Any status other than "0" aborts the request
            // and resets the product dropdown.
            if (ConfigManager.DISALLOW_WITHDRAWAL_FROM_ODIN == null || ConfigManager.DISALLOW_WITHDRAWAL_FROM_ODIN == "OFF")
            {
                if (OMSFundAllocation.GetManagerStatus(objUser.UserInfo.WEBADMINConString, hManagerIP.Value.Trim()) != "0")
                {
                    lblMessage.Style.Add("color", "red");
                    lblMessage.Text = "NetNet Service is not running. Please contact administrator";
                    ddlWDFrom.SelectedIndex = 0;
                    return;
                }
            }
            #endregion

            if (balanceamt > WdBalanceamt)
            {
                FundWithdrawalReqPriorityWise();
                ddlWDFrom.SelectedIndex = 0;
                return;
            }

            string strCommand = "";
            int mode = 12;
            if (objUser == null)
            {
                objUser = FT.SessionManager.GetLoggedinUser;
            }
            SqlConnection OMConn = new SqlConnection();
            SqlCommand OMCommand = new SqlCommand();
            SqlTransaction OMtrans = null;
            // The order-management connection and transaction exist only for Odin users. For other
            // users OMConn stays unopened and OMtrans stays null, which is why every OM step below
            // is guarded by objUser.OdinUser.
            if (objUser.OdinUser)
            {
                OMConn.ConnectionString = objUser.UserInfo.OMConString;
                OMConn.Open();
                OMtrans = OMConn.BeginTransaction();
                OMCommand.Connection = OMConn;
                OMCommand.CommandTimeout = 0;
                OMCommand.Transaction = OMtrans;
            }

            // The payment gateway connection is always opened and carries the transaction for all
            // PG writes. CommandTimeout 0 lets the commands run without a time limit.
            SqlConnection PGConn = new SqlConnection();
            SqlCommand PGCommand = new SqlCommand();
            PGConn.ConnectionString = objUser.UserInfo.PGWDBConString;
            PGConn.Open();
            SqlTransaction PGtrans = PGConn.BeginTransaction();
            PGCommand.Connection = PGConn;
            PGCommand.CommandTimeout = 0;
            PGCommand.Transaction = PGtrans;
            // Set only after both commits succeed. The catch block reads it so that a failure in
            // the notices afterwards does not try to roll back work that is already committed.
            bool blnCommitted = false;
            try
            {
                int iReturn = 0;
                string strMsg = "";


                #region maxsequenceno
                // The scalar returned for mode 12 becomes strClientRmsno, the reference shared by
                // the request row, every allocation row, the status updates and the notices, and
                // it is shown to the user at the end. It runs inside PGtrans.
                strCommand = "Exec stp_GetUniqueID " + mode + " ";
                PGCommand.CommandType = CommandType.Text;
                PGCommand.CommandText = strCommand;
                object _maxsequenceno = PGCommand.ExecuteScalar();
                string strClientRmsno = _maxsequenceno.ToString();
                #endregion



                // The manager's dealer ID from the back-office database is used only as the prefix
                // of GWRmsNo. A null result leaves the prefix empty, so the IDs start with an
                // underscore.
                strCommand = "Exec stp_GetManagerDealerID '" + SqlEscape(hManagerIP.Value) + "' ";
                string backofficeconnstring = objUser.UserInfo.WEBADMINConString;
                DataFetcher objGetManagerDealerID = new DataFetcher(backofficeconnstring);
                object objManagerdata = objGetManagerDealerID.ExecuteScalar(strCommand, ref iReturn, ref strMsg);
                string strManagerdata = string.Empty;
                if (objManagerdata != null)
                {
                    strManagerdata = objManagerdata.ToString();
                }

                objGetManagerDealerID.CloseConnection();               

                // The selected product value is used directly as the dealer code in every command.
                // A non-numeric value throws here, inside the inner try, and the transactions are
                // rolled back.
                int DealerCode = Convert.ToInt32(ddlWDFrom.SelectedValue);

                // From here on, amounts are in hundredths and withdrawals are negative. For
                // example, 250.50 becomes 25050, and dWDAmount becomes -25050.
                balanceamt *= 100;
                double dWDAmount = 0;
                dWDAmount = -1 * balanceamt;
                bool blnResult = false;

                DataFetcher dfSchedular = new DataFetcher(GenericConfigManager.PG_CONN_STRING);
                // Returns the periodicity rows mapped to this product and manager version. In the
                // path below, each row produces one allocation in the loop.
                strCommand = "Exec stp_GetMappedPeriodicity " + Convert.ToInt32(ddlWDFrom.SelectedValue) + " , '" + SqlEscape(objUser.ManagerVersion.Trim()) + "'";
                DataSet dsParams = dfSchedular.ExecuteDataSet(strCommand, ref iReturn, ref strMsg);

                // Products "7" and "8" skip the per-periodicity loop and go to the else branch,
                // which records the request and moves the funds with stp_PGMoveFunds.
                if (ddlWDFrom.SelectedValue != "7" && ddlWDFrom.SelectedValue != "8")
                {
                    // If no dataset comes back, nothing is written, both transactions commit, and
                    // blnResult stays false, so the error message is shown.
                    if (dsParams != null)
                    {
                        #region Get WD Balance for Product

                        // Re-reads the product's withdrawable balance and scales it to hundredths
                        // so it can be compared with balanceamt. For example, a balance of 100.00
                        // becomes 10000, and a request of 150.00 (15000) is rejected.
                        double dBalance = GetBalanceAmount(Convert.ToInt32(ddlWDFrom.SelectedValue), true);

                        dBalance *= 100;

                        if (balanceamt > dBalance)
                        {
                            lblMessage.Style.Add("color", "red");
                            lblMessage.Text = MsgManager.GetMsgCodeValue("PG10");
                            txtWDAmount.Focus();
                            // The balance is scaled back to display units, and the label is
                            // refreshed in the configured number format. With "INDIAN", the
                            // formatter is applied together with info.
                            dBalance = (dBalance / 100);
                            if (strFormat == "INDIAN")
                            {
                                strAvailWDBalance = dBalance.ToString(strFormatter, info);
                                lblWDBalance.Text = strAvailWDBalance;
                            }
                            else
                            {
                                strAvailWDBalance = dBalance.ToString(strFormatter);
                                lblWDBalance.Text = strAvailWDBalance;
                            }
                            ddlWDFrom.Focus();
                            CreateProductBalanceTable(2);
                            // This rejection path commits instead of rolling back, so whatever
                            // stp_GetUniqueID did inside PGtrans is kept. The return still runs
                            // the finally block that closes both connections.
                            PGtrans.Commit();
                            if (objUser.OdinUser)
                            {
                                OMtrans.Commit();
                            }
                            return;
                        }
                        #endregion

                        // iReturn, which earlier served as the ref output of the DataFetcher
                        // calls, is reset and reused as the row index. Index 0 also marks the
                        // first pass, where the request row is written.
                        for (iReturn = 0; iReturn < dsParams.Tables[0].Rows.Count; iReturn++)
                        {
                            OMSFundAllocation.DealerId = hUserId.Value.Trim();
                            OMSFundAllocation.GroupId = hGroupId.Value.Trim();
                            OMSFundAllocation.ClientRmsNo = strClientRmsno;
                            // The row index suffix keeps the gateway numbers distinct within one
                            // request, for example PREFIX_1001_0, PREFIX_1001_1 and so on for
                            // reference 1001.
                            OMSFundAllocation.GWRmsNo = strManagerdata.Trim() + "_" + strClientRmsno + "_" + iReturn;
                            OMSFundAllocation.Amount = dWDAmount;
                            OMSFundAllocation.UtilizedAmount = 0;
                            OMSFundAllocation.Periodicity = Convert.ToInt64(dsParams.Tables[0].Rows[iReturn]["nPGPeriodicityId"].ToString());
                            OMSFundAllocation.ManagerId = hManagerIP.Value.Trim();
                            OMSFundAllocation.DealerCode = "";
                            OMSFundAllocation.ErrMessage = "";
                            // Logs the same field values that were just assigned, so each
                            // allocation sent can be traced in the PG log.
                            string strMessages = "DealerId-" + hUserId.Value.Trim() + " :: GroupId-" + hGroupId.Value.Trim() + " :: "
                                + "ClientRmsNo-" + strClientRmsno.Trim() + " :: GWRmsNo-" + strManagerdata.Trim() + "_" + strClientRmsno + "_" + iReturn + " :: "
                                + "Amount-" + dWDAmount.ToString() + " :: UtilizedAmount-0 :: Periodicity-" + OMSFundAllocation.Periodicity + " :: "
                                + "ManagerId-" + hManagerIP.Value.Trim() + " :: DealerCode- :: ErrMessage- ";
                            LogWriter.WriteLog("FundAllocation.aspx", "Fund Withdrawal Message", strMessages, "PG");

                            string BankId = string.Empty;
                            string FromBankacctNo = string.Empty;
                            // The bank and account from the page are used only when dynamic bank
                            // selection is on. Otherwise both are passed as empty strings.
                            if (FT.GenericBL.PGConfigManager.PG_DynamicBankSelectionKeyForFundWithdrawal == "ON")
                            {
                                BankId = cmbBankSelection.SelectedValue;
                                FromBankacctNo = ddlBankacct.SelectedItem.ToString();
                            }
                            else
                            {
                                BankId = string.Empty;
                                FromBankacctNo = string.Empty;

                            }

                            // The withdrawal request row is inserted once per request, on the
                            // first periodicity row. The same command text is then run on the OM
                            // database for Odin users.
                            if (iReturn == 0)
                            {
                                strCommand = "Exec stp_PGInsertFundWithdrawalRequest " + DealerCode + ", " + DealerCode + ", ";

                                strCommand += "'" + SqlEscape(hUserId.Value.Trim()) + "', " + dWDAmount + ", '" + strClientRmsno + "', ";
                                strCommand += "'" + SqlEscape(hUserId.Value.Trim()) + "', '" + SqlEscape(hGroupId.Value.Trim()) + "', '', ''";

                                // The trailing flags are positional parameters of
                                // stp_PGInsertFundWithdrawalRequest. They are: Odin withdrawal
                                // allowed, logged in through Odin and an Odin user, and product
                                // "BO". Each is 1 when its condition holds and 0 otherwise.
                                if (ConfigManager.DISALLOW_WITHDRAWAL_FROM_ODIN == null || ConfigManager.DISALLOW_WITHDRAWAL_FROM_ODIN == "OFF")
                                {
                                    strCommand += ", 1";
                                }
                                else
                                {
                                    strCommand += ", 0";
                                }

                                if (objUser.LoginThroughOdin && objUser.OdinUser)
                                {
                                    strCommand += ", 1";
                                }
                                else
                                {
                                    strCommand += ", 0";
                                }                                
                                
                                if (hProduct.Value == "BO")
                                {
                                    strCommand += ", 1";
                                }
                                else
                                {
                                    strCommand += ", 0";
                                }

                                strCommand += ", '" + SqlEscape(objUser.ManagerVersion) + "'";

                                strCommand += ",'" + SqlEscape(BankId) + "','" + SqlEscape(FromBankacctNo) + "'";

                                PGCommand.CommandText = strCommand;
                                PGCommand.ExecuteNonQuery();

                                if (objUser.OdinUser)
                                {
                                    OMCommand.CommandText = strCommand;
                                    OMCommand.ExecuteNonQuery();
                                }
                            }

                            if (ConfigManager.DISALLOW_WITHDRAWAL_FROM_ODIN == null || ConfigManager.DISALLOW_WITHDRAWAL_FROM_ODIN == "OFF")
                            {
                                // SendDataToOMS is called first on every row, so each periodicity
                                // is sent even after an earlier row has failed. The result is true
                                // only when every send succeeds: row 0 takes its own result, and
                                // each later row ANDs its result with the previous value. With
                                // results true, false, true, blnResult ends false.
                                blnResult = OMSFundAllocation.SendDataToOMS(objUser.ManagerVersion) && (iReturn == 0 || blnResult);
                            }
                            else
                            {
                                // When Odin withdrawal is disallowed, nothing is sent to the
                                // manager. Instead, each periodicity gets a local allocation row
                                // of type 'FA' with a trailing 0, and the request counts as
                                // successful.
                                blnResult = true;
                                strCommand = "Exec stp_PGInsertFundAllocationRequest " + DealerCode + ", '" + SqlEscape(hUserId.Value.Trim()) + "', ";
                                strCommand += "" + dWDAmount + ", '" + strClientRmsno + "', 'FA', ";

                                strCommand += "'" + SqlEscape(hUserId.Value.Trim()) + "', '" + SqlEscape(hGroupId.Value.Trim()) + "', ";
                                strCommand += "" + OMSFundAllocation.Periodicity + ", 0";

                                PGCommand.CommandText = strCommand;
                                PGCommand.ExecuteNonQuery();

                                if (objUser.OdinUser)
                                {
                                    OMCommand.CommandText = strCommand;
                                    OMCommand.ExecuteNonQuery();
                                }
                            }
                        }
                    }
                    // The OM transaction is committed before the PG transaction. The same order is
                    // used on the other branch.
                    if (objUser.OdinUser)
                    {
                        OMtrans.Commit();
                    }
                    PGtrans.Commit();
                }
                else
                {
                    // This branch is for products "7" and "8". It passes a fixed 1 for the
                    // Odin-allowed flag and no bank parameters, and the funds are moved directly
                    // with stp_PGMoveFunds instead of being sent to the manager.
                    strCommand = "Exec stp_PGInsertFundWithdrawalRequest " + DealerCode + ", " + DealerCode + ", ";

                    strCommand += "'" + SqlEscape(hUserId.Value.Trim()) + "', " + dWDAmount + ", '" + strClientRmsno + "', ";
                    strCommand += "'" + SqlEscape(hUserId.Value.Trim()) + "', '" + SqlEscape(hGroupId.Value.Trim()) + "', '', '', 1";
                    if (objUser.LoginThroughOdin && objUser.OdinUser)
                    {
                        strCommand += ", 1";
                    }
                    else
                    {
                        strCommand += ", 0";
                    }                    

                    if (hProduct.Value == "BO")
                    {
                        strCommand += ", 1";
                    }
                    else
                    {
                        strCommand += ", 0";
                    }

                    strCommand += ", '" + SqlEscape(objUser.ManagerVersion) + "'";

                    PGCommand.CommandText = strCommand;
                    PGCommand.ExecuteNonQuery();

                    if (objUser.OdinUser)
                    {
                        OMCommand.CommandText = strCommand;
                        OMCommand.ExecuteNonQuery();
                    }

                    strCommand = "Exec stp_PGMoveFunds " + DealerCode + ", " + DealerCode + ", ";

                    strCommand += "'" + SqlEscape(hUserId.Value.Trim()) + "', " + dWDAmount + ", '" + strClientRmsno + "', ";
                    strCommand += "'FA', '" + SqlEscape(hUserId.Value.Trim()) + "', '" + SqlEscape(hGroupId.Value.Trim()) + "'";

                    PGCommand.CommandText = strCommand;
                    PGCommand.ExecuteNonQuery();

                    if (objUser.OdinUser)
                    {
                        OMCommand.CommandText = strCommand;
                        OMCommand.ExecuteNonQuery();
                    }

                    if (objUser.OdinUser)
                    {
                        OMtrans.Commit();
                    }
                    PGtrans.Commit();
                    blnResult = true;
                }
                // From here on, the withdrawal is committed. Any exception in the status updates
                // or notices only gets logged, and the success text stays in place.
                blnCommitted = true;

                if (blnResult)
                {
                    lblMessage.Style.Add("color", "green");
                    lblMessage.Text = "<Br/> Request for Withdraw Funds has been successfully sent.";
                    lblMessage.Text += " Click on ";
                    // When the refresh button has no text, the message includes a link that calls
                    // the client-side OnRefresh(1).
                    if (btnWDRefresh.Text == "")
                    {
                        lblMessage.Text += "<a href='#' onclick='javascript:OnRefresh(1);'>Refresh</a> link";
                    }
                    else
                    {
                        lblMessage.Text += "Refresh";
                    }
                    lblMessage.Text += " to view updated Funds View";
                    lblMessage.Text += "<Br/>Transaction Reference No: " + strClientRmsno;

                    // The status is "A" (reported as ACCEPTED) when the back-office vendor is
                    // TECHEXCEL, and "P" (reported as Initiated) otherwise. The manager database
                    // is updated only if the PG status update returns true.
                    string strTransactionStatus = (FT.GenericBL.GenericConfigManager.BACKOFFICE_VENDOR_ID == "TECHEXCEL") ? "A" : "P";
                    if (OMSFundAllocation.UpdateFundWithdrawalStatus(objUser.UserInfo.PGWDBConString, objUser.UserId, strClientRmsno.Trim(), strTransactionStatus, 0))
                        OMSFundAllocation.UpdateFundWithdrawalStatusInManager(objUser.UserInfo.OMConString, objUser.UserId, strClientRmsno.Trim(), strTransactionStatus, 0);

                    string strClientId = hUserId.Value.Trim();
                    // Converts the negative hundredths back to a positive display amount for the
                    // notices. For example, -25050 * -1 / 100 gives 250.5.
                    string strAmount = Convert.ToString(dWDAmount * -1 / 100);
                    string strToStatus = strTransactionStatus == "A" ? "ACCEPTED" : "Initiated";
                    string txtDateTime = System.DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss");
                    string sProductName = FT.iNetNet.CommonMethods.GetProductName(Convert.ToString(DealerCode), "");
                    Message.SendFundWithdraw(strClientId, hGroupId.Value.Trim(), sProductName, 
                                             strAmount, 
                                             txtDateTime, 
                                             strToStatus, strClientRmsno);

                    #region Back Office CallBacks
                    // Back-office notices are sent only when fund intimation is on. TECHEXCEL gets
                    // a gateway request of type 2 with the negative hundredths amount, and only if
                    // its URL is configured. Any other vendor gets a posted "FW" response
                    // dictionary with the positive display amount.
                    if (PGConfigManager.PG_ODIN_FUNDINTIMATION_ALLOWED == "ON")
                    {
                        if (GenericConfigManager.BACKOFFICE_VENDOR_ID != null && GenericConfigManager.BACKOFFICE_VENDOR_ID == "TECHEXCEL")
                        {
                            if (GenericConfigManager.BACKOFFICE_GATEWAY_URL != null && GenericConfigManager.BACKOFFICE_GATEWAY_URL.Length > 0)
                            {
                                PGCommonMethods.ProcessBackOfficeGatewayRequest(2, strClientId, dWDAmount);                                
                            }
                            else
                            {
                                LogWriter.WriteLog("FundAllocation.aspx", "btnWDSubmit_Click", "Kindly configure BackOffice Gateway URL", "PG");
                            }
                        }
                        else
                        {
                            #region PostFundTransferResponse
                            txtDateTime = string.Empty;
                            txtDateTime = System.DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss");
                            string BankId = string.Empty;
                            string FromBankacctNo = string.Empty;
                            if (PGConfigManager.PG_DynamicBankSelectionKeyForFundWithdrawal == "ON")
                            {
                                BankId = cmbBankSelection.SelectedValue;
                                FromBankacctNo = ddlBankacct.SelectedItem.ToString();
                            }
                            Dictionary<string, string> FundTransferParam = new Dictionary<string, string>();
                            // Periodicity holds whatever the last loop pass assigned. On the
                            // "7"/"8" branch and the Odin-disallowed path, it is whatever
                            // clsPGFundAllocation holds without an assignment.
                            FundTransferParam.Add("ExchangePeriodictiy", Convert.ToString(OMSFundAllocation.Periodicity));
                            FundTransferParam.Add("ProductName", sProductName);
                            FundTransferParam.Add("ClientId", OMSFundAllocation.DealerId);
                            FundTransferParam.Add("GroupId", OMSFundAllocation.GroupId);
                            FundTransferParam.Add("DateTime", txtDateTime);

                            //Getting the Amount from UI
                            FundTransferParam.Add("Amount", strAmount);

                            FundTransferParam.Add("TransactionRefNo", strClientRmsno);
                            FundTransferParam.Add("Status", "SUCCESS");
                            FundTransferParam.Add("FromAccNo", FromBankacctNo);
                            FundTransferParam.Add("RequestType", "FW");
                            FundTransferParam.Add("BankId", BankId);
                            FundTransferParam.Add("Reserved1", "");
                            FundTransferParam.Add("Reserved2", "");

                            GenericMethods.PostFundTransferResponse(FundTransferParam, "FW");
                            #endregion
                        }

                    }
                    #endregion
                }
                else
                {
                    lblMessage.Style.Add("color", "red");
                    lblMessage.Text = "Error occurred, while Withdrawing Funds";
                }

                // The form is reset on both outcomes, so the same amount is not submitted twice by
                // accident.
                ddlWDFrom.SelectedIndex = 0;
                txtWDAmount.Text = "";

                #region Setting for Select Bank and Bank Account.
                // Each bank dropdown is left with a single placeholder item whose value is "0".
                cmbBankSelection.Items.Clear();
                ddlBankacct.Items.Clear();

                ListItem objBankitemres = new ListItem();
                objBankitemres.Value = "0";
                objBankitemres.Text = "Select Bank";
                cmbBankSelection.Items.Insert(0, objBankitemres);

                ListItem objBankitem = new ListItem();
                objBankitem.Value = "0";
                objBankitem.Text = "Select Bank Account No";
                ddlBankacct.Items.Insert(0, objBankitem);
                #endregion

            }
            catch (Exception ex)
            {
                // after the commits the withdrawal stands, and the message already says how it went
                if (!blnCommitted)
                {
                    // OMtrans exists only for Odin users, so the rollback is guarded the same way
                    // the transaction was begun.
                    if (objUser.OdinUser)
                    {
                        OMtrans.Rollback();
                    }
                    PGtrans.Rollback();
                    lblMessage.Style.Add("color", "red");
                    lblMessage.Text = "Error occurred, while Withdrawing Funds";
                }

                // Every exception from the inner block is logged, including those raised after the
                // commit.
                LogWriter.WriteLog("FundAllocation.aspx", "btnWDSubmit_Click", ex.ToString(), "PG");
            }
            finally
            {
                // Both connections are closed and disposed on every exit, including early returns.
                // The State check covers OMConn, which is never opened for users who are not Odin
                // users.
                OMCommand.Dispose();
                if (OMConn.State != ConnectionState.Closed)
                {
                    OMConn.Close();
                }
                OMConn.Dispose();

                PGCommand.Dispose();
                if (PGConn.State != ConnectionState.Closed)
                {
                    PGConn.Close();
                }
                PGConn.Dispose();
            }
        }
        catch (Exception ex)
        {
            // Reached by parse errors, session errors and connection-opening errors raised before
            // the inner try.
            lblMessage.Style.Add("color", "red");
            lblMessage.Text = "Error occurred, while Withdrawing funds";

            LogWriter.WriteLog("FundAllocation.aspx", "btnWDSubmit_Click", ex.ToString(), "PG");
        }
        finally
        {
            // The submit button is re-enabled on every outcome.
            btnWDSubmit.Disabled = false;
        }
    }
    #endregion

    /// <summary>
    /// Covers a request larger than the selected product's balance in hdbalance by also taking from
    /// other products, following the priority rows from PGPrioritySettings. Each leg is a separate
    /// FundWithdrawal call with its own reference from UniqueRefrenceNo and a negative amount in
    /// display units. No shared transaction joins the legs, so a failure on a later leg leaves the
    /// earlier legs in place. Exceptions are only logged and leave lblMessage unchanged.
    /// </summary>
    protected void FundWithdrawalReqPriorityWise()
    {
        try
        {
            OMSFundAllocation = new clsPGFundAllocation();
            if (objUser == null)
            {
                objUser = FT.SessionManager.GetLoggedinUser;
            }

            string PGConn = objUser.UserInfo.PGWDBConString;
            string OMConn = objUser.UserInfo.OMConString;
            string BackOfficeConn = objUser.UserInfo.WEBADMINConString;
            string clientId = hUserId.Value.Trim();
            string groupId = hGroupId.Value.Trim();
            string strOtherProduct;
            int Product1;
            int Product = Convert.ToInt32(ddlWDFrom.SelectedValue);
            double Amount3 = 0;
            double Amount4 = 0;
            double Amount1 = 0;
            if (objUser == null)
            {
                objUser = FT.SessionManager.GetLoggedinUser;
            }
            Amount1 = Convert.ToDouble(hdbalance.Value);
            double amount, amount1, amount2;
            // diff is the shortfall as a negative number. For example, a balance of 100 and a
            // request of 150 give diff = -50. A diff of zero or more means no split is needed, and
            // the method does nothing.
            double diff = Amount1 - Convert.ToDouble(txtWDAmount.Text.Trim());
            if (diff < 0)
            {
                DataTable dt = new DataTable();
                // Tells PGPrioritySettings whether the request comes from an Odin user, "Y" or
                // "N", along with the client and group.
                string SendFromODIN;
                if (objUser.OdinUser)
                {
                    SendFromODIN = "Y";
                }
                else
                {
                    SendFromODIN = "N";
                }
                dt = OMSFundAllocation.PGPrioritySettings(PGConn, clientId, SendFromODIN, groupId);
                if (dt.Rows.Count > 0)
                {
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        // The selected product is skipped. Every other product in the list is a
                        // candidate to cover the shortfall.
                        if (ddlWDFrom.SelectedValue != dt.Rows[i]["nProductCode"].ToString().Trim())
                        {
                            Product1 = Convert.ToInt32(dt.Rows[i]["nProductCode"]);
                            // ProductBalance is divided by 100 into display units. Amount3 is what
                            // this product has left after covering the shortfall. For example, a
                            // balance of 80 with diff -50 gives 30.
                            double Amount2 = OMSFundAllocation.ProductBalance(OMConn, clientId, Product1, groupId);
                            Amount2 = Amount2 / 100;
                            Amount3 = Amount2 + diff;
                            if (Amount3 >= 0)
                            {
                                #region One Product is enough
                                // When one of the two products is product 1, its leg goes first,
                                // and CheckResponse must return "Y" before the second leg is sent.
                                // With product 1 selected, balance 100 and diff -50, product 1
                                // gets -100 and the other product gets -50. With product 2
                                // selected, product 1 gets -50 and product 2 gets -100.
                                if ((Product1 == 1) || (Product == 1))
                                {
                                    if (Product == 1)
                                    {
                                        amount = -1 * Amount1;
                                        amount1 = diff;
                                        strOtherProduct = Convert.ToString(Product1);
                                    }
                                    else
                                    {
                                        amount = diff;
                                        amount1 = -1 * Amount1;
                                        strOtherProduct = ddlWDFrom.SelectedValue;
                                    }

                                    string strAdjustrefno = OMSFundAllocation.UniqueRefrenceNo(PGConn);
                                    string withdrawal = OMSFundAllocation.FundWithdrawal(strAdjustrefno, hManagerIP.Value, OMConn, PGConn, BackOfficeConn, clientId, hGroupId.Value, "1", "1", amount, objUser.OdinUser, objUser.ManagerVersion);

                                    if (withdrawal == "Y")
                                    {
                                        if (OMSFundAllocation.CheckResponse(strAdjustrefno, OMConn, PGConn) == "Y")
                                        {
                                            string strAdjustrefno1 = OMSFundAllocation.UniqueRefrenceNo(PGConn);
                                            Amount1 = -1 * Amount1;
                                            string withdrawal1 = OMSFundAllocation.FundWithdrawal(strAdjustrefno1, hManagerIP.Value, OMConn, PGConn, BackOfficeConn, clientId, hGroupId.Value, strOtherProduct, strOtherProduct, amount1, objUser.OdinUser, objUser.ManagerVersion);

                                            if (withdrawal1 == "N")
                                            {
                                                lblMessage.Style.Add("color", "red");
                                                lblMessage.Text = "An Error occurred while inserting transaction.";
                                                return;
                                            }
                                            lblMessage.Style.Add("color", "green");
                                            lblMessage.Text = "Request for Withdraw Funds has been successfully sent, click on Refresh to view updated Funds View";
                                            return;
                                        }
                                        else
                                        {
                                            lblMessage.Style.Add("color", "red");
                                            lblMessage.Text = "An Error occurred while inserting transaction.";
                                            return;
                                        }
                                    }
                                    else
                                    {
                                        // If the first leg is not accepted, the loop ends without
                                        // setting a message.
                                        break;
                                    }
                                }
                                #endregion
                                #region One product
                                else
                                {
                                    // When neither product is product 1, the shortfall diff is
                                    // taken from the other product first. The full balance of the
                                    // selected product is taken after that, and no CheckResponse
                                    // is made in between.
                                    string strAdjustrefno2 = OMSFundAllocation.UniqueRefrenceNo(PGConn);
                                    string withdrawal2 = OMSFundAllocation.FundWithdrawal(strAdjustrefno2, hManagerIP.Value, OMConn, PGConn, BackOfficeConn, clientId, hGroupId.Value, Product1.ToString(), Product1.ToString(), diff, objUser.OdinUser, objUser.ManagerVersion);
                                    if (withdrawal2 == "Y")
                                    {
                                        string strAdjustrefno3 = OMSFundAllocation.UniqueRefrenceNo(PGConn);
                                        // Amount1 is negated in place, so the second call
                                        // withdraws the whole balance of the selected product.
                                        Amount1 = -1 * Amount1;

                                        string withdrawal3 = OMSFundAllocation.FundWithdrawal(strAdjustrefno3, hManagerIP.Value, OMConn, PGConn, BackOfficeConn, clientId, hGroupId.Value, ddlWDFrom.SelectedValue, ddlWDFrom.SelectedValue, Amount1, objUser.OdinUser, objUser.ManagerVersion);
                                        if (withdrawal3 == "N")
                                        {
                                            lblMessage.Style.Add("color", "red");
                                            lblMessage.Text = "An Error occurred while inserting transaction.";
                                            return;
                                        }
                                        lblMessage.Style.Add("color", "green");
                                        lblMessage.Text = "Request for Withdraw Funds has been successfully sent, click on Refresh to view updated Funds View";
                                        return;
                                    }
                                    else
                                    {
                                        lblMessage.Style.Add("color", "red");
                                        lblMessage.Text = "An Error occurred while inserting transaction.";
                                        return;
                                    }
                                }
                                #endregion
                            }
                            else
                            {
                                // If the Available Product balance is not enough then goes into if condition.
                                if (ddlWDFrom.SelectedValue == dt.Rows[i + 1]["nProductCode"].ToString())
                                {
                                    // If the next priority row is the selected product, it is
                                    // stepped over, so the second product used is a different one.
                                    i++;
                                }

                                // Checking for the Balance amount in 2nd product.
                                int Product2 = Convert.ToInt32(dt.Rows[i + 1]["nProductCode"].ToString());

                                double Amount4_1 = OMSFundAllocation.ProductBalance(OMConn, clientId, Product2, groupId);
                                Amount4_1 = Amount4_1 / 100;
                                // Amount4 is the amount left after two other products together
                                // cover the shortfall. For example, with Amount1=100 and a request
                                // of 300, diff=-200. Product1 has 50, so Amount3=-150, and
                                // Product2 has 200, so Amount4=50.
                                Amount4 = (Amount4_1 + Amount3);

                                if (Amount4 >= 0)
                                {
                                    #region when SB/BO to NORMAL and BO/SB to NORMAL
                                    // The three legs always go to products "1", "2" and "3" in
                                    // that order. The branches decide which amount each product
                                    // gets: the selected product gives its full balance, the first
                                    // other product gives its full balance, and the second product
                                    // gives the rest. In the example with product 1 selected and
                                    // Product1=2, the legs are -100, -50 and -150, which add up to
                                    // the 300 requested.
                                    if (Product == 1)
                                    {
                                        amount = -1 * Amount1;
                                        if (Product1 == 2)
                                        {
                                            amount1 = -1 * Amount2;
                                            amount2 = Amount3;
                                        }
                                        else
                                        {
                                            amount1 = Amount3;
                                            amount2 = -1 * Amount2;
                                        }
                                    }
                                    #endregion
                                    #region when NORMAL to SB/BO and NORMAL to BO/SB
                                    else if (Product1 == 1)
                                    {
                                        amount = -1 * Amount2;
                                        if (Product == 2)
                                        {
                                            amount1 = -1 * Amount1;
                                            amount2 = Amount3;
                                        }
                                        else
                                        {
                                            amount1 = Amount3;
                                            amount2 = -1 * Amount1;
                                        }
                                    }
                                    #endregion
                                    #region when Both the Product other than Normal Product
                                    else
                                    {
                                        amount = Amount3;
                                        if (Product == 2)
                                        {
                                            amount1 = -1 * Amount1;
                                            amount2 = -1 * Amount2;
                                        }
                                        else
                                        {
                                            amount1 = -1 * Amount2;
                                            amount2 = -1 * Amount1;

                                        }
                                    }
                                    #endregion

                                    string strAdjustrefno4 = OMSFundAllocation.UniqueRefrenceNo(PGConn);
                                    string withdrawal4 = OMSFundAllocation.FundWithdrawal(strAdjustrefno4, hManagerIP.Value, OMConn, PGConn, BackOfficeConn, clientId, hGroupId.Value, "1", "1", amount, objUser.OdinUser, objUser.ManagerVersion);
                                    if (withdrawal4 == "Y")
                                    {
                                        // Only the product 1 leg is confirmed with CheckResponse.
                                        // The product 2 and 3 legs are each checked only for an
                                        // "N" result.
                                        if (OMSFundAllocation.CheckResponse(strAdjustrefno4, OMConn, PGConn) == "Y")
                                        {
                                            string strAdjustrefno5 = OMSFundAllocation.UniqueRefrenceNo(PGConn);
                                            string withdrawal5 = OMSFundAllocation.FundWithdrawal(strAdjustrefno5, hManagerIP.Value, OMConn, PGConn, BackOfficeConn, clientId, hGroupId.Value, "2", "2", amount1, objUser.OdinUser, objUser.ManagerVersion);
                                            if (withdrawal5 == "N")
                                            {
                                                lblMessage.Style.Add("color", "red");
                                                lblMessage.Text = "An Error occurred while inserting transaction.";
                                                return;
                                            }
                                            string strAdjustrefno6 = OMSFundAllocation.UniqueRefrenceNo(PGConn);
                                            string withdrawal6 = OMSFundAllocation.FundWithdrawal(strAdjustrefno6, hManagerIP.Value, OMConn, PGConn, BackOfficeConn, clientId, hGroupId.Value, "3", "3", amount2, objUser.OdinUser, objUser.ManagerVersion);
                                            if (withdrawal6 == "N")
                                            {
                                                lblMessage.Style.Add("color", "red");
                                                lblMessage.Text = "An Error occurred while inserting transaction.";
                                                return;
                                            }
                                            lblMessage.Style.Add("color", "green");
                                            lblMessage.Text = "Request for Withdraw Funds has been successfully sent, click on Refresh to view updated Funds View";
                                            return;

                                        }
                                        lblMessage.Style.Add("color", "red");
                                        lblMessage.Text = "An Error occurred while inserting transaction.";
                                        return;
                                    }
                                    else
                                    {
                                        break;
                                    }
                                }
                                else
                                {
                                    // Shown when the selected product and the two other products
                                    // examined still fall short together.
                                    lblMessage.Style.Add("color", "red");
                                    lblMessage.Text = "Insufficient Funds in all available Products";
                                    return;
                                }
                            }
                        }

                    }

                }
            }
        }
        catch (Exception ex)
        {
            LogWriter.WriteLog("FundAllocation.aspx", "FundWithdrawalReqPriorityWise", ex.ToString(), "PG");
        }
    }


    /// <summary>
    /// Resets the withdrawal form to its initial state: the message labels are empty, the first
    /// product is selected, the balance shows "0.00" in strAvailWDBalance, and each bank dropdown
    /// holds only its placeholder with value "0". Errors are only logged.
    /// </summary>
    protected void btnWDClear_Click(object sender, EventArgs e)
    {
        try
        {
            lblText.InnerText = "";
            lblMessage.Text = "";
            ddlWDFrom.SelectedIndex = 0;
            lblWDBalance.Text = "";
            strAvailWDBalance = "0.00";
            txtWDAmount.Text = "";
            cmbBankSelection.Items.Clear();
            ddlBankacct.Items.Clear();

            #region Setting for Select Bank and Bank Account.
            ListItem objBankitemres = new ListItem();
            objBankitemres.Value = "0";
            objBankitemres.Text = "Select Bank";
            cmbBankSelection.Items.Insert(0, objBankitemres);

            ListItem objBankitem = new ListItem();
            objBankitem.Value = "0";
            objBankitem.Text = "Select Bank Account No";
            ddlBankacct.Items.Insert(0, objBankitem);
            #endregion
        }
        catch (Exception ex)
        {
            LogWriter.WriteLog("FundAllocation.aspx", "btnWDClear_Click", ex.ToString(), "PG");
        }
    }

    /// <summary>
    /// Parses the clicked menu item's value as an integer and passes it to MenuClick. A non-numeric
    /// value, or an error inside MenuClick, is logged and the page carries on.
    /// </summary>
    protected void mnuProdPeriod_MenuItemClick(object sender, MenuEventArgs e)
    {
        try
        {
            MenuClick(Convert.ToInt32(e.Item.Value));
        }
        catch (Exception ex)
        {
            LogWriter.WriteLog("FundAllocation.aspx", "mnuProdPeriod_MenuItemClick", ex.ToString(), "PG");
        }
    }
}
