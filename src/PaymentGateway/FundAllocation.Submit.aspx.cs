/*
 * Handles the allocation and withdrawal actions of a payment-gateway funds page. On submit, the
 * code checks the amount against the shown balance and opens a transaction on the PGW database.
 * For Odin users it also opens a second transaction on the OM database. It then draws a reference
 * number and either sends per-periodicity debit and credit messages through clsPGFundAllocation,
 * or, when both products are 7 or 8, records the move with two stored procedures. GetBalanceAmount
 * returns the smallest balance across a product's mapped periodicities and stores that periodicity
 * in a hidden field. The withdraw button shows the withdrawal panel, fills the source list from
 * the allowed products, preselects the first product and loads its balance.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using FT.TradingBL;
using FT.GenericBL;
using GenericDBManipulation;
using PGRMS;
using System.Collections;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data.SqlClient;
using System.Text;
using SessionManager = FT.SessionManager;
using LogWriter = FT.LogWriter;

public partial class PaymentGateway_FundAllocation : FT.PaymentGateway.BasePage
{
    /// <summary>
    /// Doubles every single quote so the value can sit inside a quoted T-SQL literal built by
    /// string concatenation, for example O'Neil becomes O''Neil. A null value is returned as null.
    /// </summary>
    private static string EscapeSqlLiteral(string value)
    {
        return value == null ? null : value.Replace("'", "''");
    }

    /// <summary>
    /// Checks the amount, then runs every database write inside the PGW transaction, and inside the
    /// GW transaction too for Odin users. It commits only after all statements and OMS sends finish
    /// without an exception. Any exception after the connections open rolls both transactions back.
    /// Failures before that point reach the outer catch.
    /// </summary>
    protected void btnSubmit_Click(object sender, EventArgs e)
    {
        try
        {
            double dMoveFromBalance = Convert.ToDouble(lblFromBalance.Text);
            double dAllocAmount = Convert.ToDouble(txtAllocAmount.Text);
            int iErrValue = 0;
            string strErrMessage = "";
            // Zero and negative amounts are rejected before any database work, so nothing needs
            // rolling back.
            if (dAllocAmount <= 0)
            {
                lblMessage.Style.Add("color", "red");
                lblMessage.Text = "Please enter Amount greater than 0";
                txtAllocAmount.Focus();
                return;
            }
            // This first check uses the balance shown on the page. The OMS branch below checks
            // again against a balance freshly read per periodicity.
            if (dAllocAmount > dMoveFromBalance)
            {
                lblMessage.Style.Add("color", "red");
                lblMessage.Text = MsgManager.GetMsgCodeValue("PG11");
                txtAllocAmount.Focus();
                return;
            }
            string strSQL = "";
            // Passed to stp_GetUniqueID each time a reference number is drawn, both here and in
            // the credit loop.
            int nRefType = 12;

            // objUser is reloaded from the session when it is null, as the other methods here also
            // do.
            if (objUser == null)
            {
                objUser = SessionManager.GetLoggedinUser;
            }
            // The GW objects are always created so the finally block can dispose them
            // unconditionally. For non-Odin users the connection stays closed and sqlTransGW stays
            // null, so every use of it is guarded by objUser.OdinUser.
            SqlConnection sqlConGW = new SqlConnection();
            SqlCommand sqlCmdGW = new SqlCommand();
            SqlTransaction sqlTransGW = null;
            if (objUser.OdinUser)
            {
                sqlConGW.ConnectionString = objUser.UserInfo.OMConString;
                sqlConGW.Open();
                sqlTransGW = sqlConGW.BeginTransaction();

                sqlCmdGW.Connection = sqlConGW;
                // A CommandTimeout of 0 lets statements run without a time limit.
                sqlCmdGW.CommandTimeout = 0;
                sqlCmdGW.Transaction = sqlTransGW;
            }

            SqlConnection sqlConPGW = new SqlConnection();
            SqlCommand sqlCmdPGW = new SqlCommand();
            sqlConPGW.ConnectionString = objUser.UserInfo.PGWDBConString;
            sqlConPGW.Open();
            // The PGW transaction is always opened. Every command on sqlCmdPGW carries it, because
            // ADO.NET rejects commands on a connection with a pending local transaction unless
            // they name it.
            SqlTransaction sqlTransPGW = sqlConPGW.BeginTransaction();

            sqlCmdPGW.Connection = sqlConPGW;
            sqlCmdPGW.CommandTimeout = 0;
            sqlCmdPGW.Transaction = sqlTransPGW;

            try
            {
                strSQL = " Exec stp_GetUniqueID " + nRefType + " ";
                sqlCmdPGW.CommandType = CommandType.Text;
                sqlCmdPGW.CommandText = strSQL;
                // If the procedure returns no value, ToString throws, and the inner catch rolls
                // both transactions back.
                object resPGW = sqlCmdPGW.ExecuteScalar();
                string sRefNo = resPGW.ToString();

                // The manager/dealer ID is read from the WEBADMIN database outside both
                // transactions. A null result leaves resVPGW empty, so the GW numbers built later
                // then start with "_".
                strSQL = " Exec stp_GetManagerDealerID '" + EscapeSqlLiteral(hManagerIP.Value) + "' ";
                string strOrderConn = objUser.UserInfo.WEBADMINConString;
                DataFetcher dtManager = new DataFetcher(strOrderConn);
                object resVPG = dtManager.ExecuteScalar(strSQL, ref iErrValue, ref strErrMessage);
                string resVPGW = string.Empty;
                if (resVPG != null)
                {
                    resVPGW = resVPG.ToString();
                }
                dtManager.CloseConnection();

                int iMoveFromProductId = Convert.ToInt32(ddlMoveFrom.SelectedValue);
                int iMoveToProductId = Convert.ToInt32(ddlMoveTo.SelectedValue);
                // From here on the amount is in hundredths. For example, 250.75 becomes 25075, and
                // that scaled value goes to OMS and to every stored procedure below.
                dAllocAmount = dAllocAmount * 100;
                bool OMSStatus = false;
                // True unless both the source and the target are among 7 and 8. For example, 7 to
                // 3 takes this branch, while 7 to 8 takes the else branch.
                if ((ddlMoveFrom.SelectedValue != "7" && ddlMoveFrom.SelectedValue != "8") ||
                    (ddlMoveTo.SelectedValue != "7" && ddlMoveTo.SelectedValue != "8"))
                {
                    // The same object is reused for the debit and credit passes. DealerId,
                    // GroupId, ClientRmsNo and ManagerId set in the debit loop carry over, because
                    // the credit loop only overwrites GWRmsNo, Amount and Periodicity.
                    OMSFundAllocation = new clsPGFundAllocation();

                    // New manager checking
                    if (OMSFundAllocation.GetManagerStatus(objUser.UserInfo.WEBADMINConString, hManagerIP.Value.Trim()) != "0")
                    {
                        lblMessage.Style.Add("color", "red");
                        lblMessage.Text = "NetNet Service is not running. Please contact administrator";
                        // A status other than "0" stops here before any request row is written.
                        // The finally blocks still close both connections and re-enable the submit
                        // button.
                        return;
                    }

                    double dTransferAmount = 0.0;
                    // The debit is the negated scaled amount, for example 25075 becomes -25075.
                    dTransferAmount = -1 * dAllocAmount;

                    string strHLog = "";

                   //DESCRIPTION: Sending DebitAmount for selected Periodicity of Selected Product
                    Database sqlGet = null;
                    // The procedure takes the source product ID and the manager version as
                    // positional parameters. Each returned row's nPGPeriodicityId drives one debit
                    // message below.
                    sqlGet = DatabaseFactory.CreateDatabase(GenericConfigManager.PG_CONN_STRING, true);
                    string strSp = "stp_GetMappedPeriodicity";
                    DataSet dsPeriod = sqlGet.ExecuteDataSet(strSp, ddlMoveFrom.SelectedValue, objUser.ManagerVersion);
                    if (dsPeriod != null)
                    {
                        //checking balance available in x product in selected periodicity for transfering 
                        double dbalance = GetBalanceAmount(Convert.ToInt32(ddlMoveFrom.SelectedValue), true);
                        // GetBalanceAmount returns whole units, so it is scaled to match
                        // dAllocAmount before comparing.
                        dbalance = dbalance * 100;
                        if (dAllocAmount > dbalance)
                        {
                            lblMessage.Style.Add("color", "red");
                            lblMessage.Text = MsgManager.GetMsgCodeValue("PG10");
                            txtAllocAmount.Focus();
                            // Converted back to whole units for display. The INDIAN format also
                            // passes the page's format provider, info.
                            dbalance = dbalance/100;
                            if (strFormat == "INDIAN")
                            {
                                strAvailMoveFromBalance = dbalance.ToString(strFormatter, info);
                                lblFromBalance.Text = strAvailMoveFromBalance;
                            }
                            else
                            {
                                strAvailMoveFromBalance = dbalance.ToString(strFormatter);
                                lblFromBalance.Text = strAvailMoveFromBalance;
                            }
                            ddlMoveFrom.Focus();

                            CreateProductBalanceTable(1);
                            // Both transactions are committed on this early exit. The only
                            // statement run in them so far is stp_GetUniqueID.
                            sqlTransPGW.Commit();
                            if (objUser.OdinUser)
                            {
                                sqlTransGW.Commit();
                            }
                            return;
                        }
                        // One debit message goes out per mapped periodicity, each for the full
                        // amount. GWRmsNo joins the manager ID, the reference number and the row
                        // index, for example "M1_1005_0", "M1_1005_1".
                        for (int i = 0; i < dsPeriod.Tables[0].Rows.Count; i++)
                        {
                            OMSFundAllocation.DealerId = hUserId.Value.Trim();
                            OMSFundAllocation.GroupId = hGroupId.Value.Trim();
                            OMSFundAllocation.ClientRmsNo = sRefNo.Trim();
                            OMSFundAllocation.GWRmsNo = resVPGW.Trim() + "_" + sRefNo.Trim()+"_"+i;
                            OMSFundAllocation.Amount = dTransferAmount;
                            OMSFundAllocation.UtilizedAmount = 0.0;
                            OMSFundAllocation.Periodicity = Convert.ToInt64(dsPeriod.Tables[0].Rows[i]["nPGPeriodicityId"].ToString());
                            OMSFundAllocation.ManagerId = hManagerIP.Value.Trim();
                            OMSFundAllocation.DealerCode = "";
                            OMSFundAllocation.ErrMessage =  "";

                            strHLog = "DealerId-" + hUserId.Value.Trim() + " :: GroupId-" + hGroupId.Value.Trim() + " :: ";
                            strHLog = strHLog + "ClientRmsNo-" + sRefNo.Trim() + " :: GWRmsNo-" + resVPGW.Trim() + "_" + sRefNo.Trim()+"_"+i + " :: ";
                            strHLog = strHLog + "Amount-" + dTransferAmount.ToString() + " :: UtilizedAmount-0 :: Periodicity-" + dsPeriod.Tables[0].Rows[i]["nPGPeriodicityId"].ToString() + " :: ";
                            strHLog = strHLog + "ManagerId-" + hManagerIP.Value.Trim() + " :: DealerCode- :: ErrMessage- ";
                            LogWriter.WriteLog("FundAllocation.aspx", "Fund Allocation Message", strHLog, "PG");
                            // The withdrawal request row is inserted only once, on the first
                            // periodicity. The same statement text also runs on the GW transaction
                            // for Odin users. Its arguments are: from, to, user, scaled amount,
                            // reference, user again, group.
                            if (i==0)
                            {
                                strSQL = "Exec stp_PGInsertFundWithdrawalRequest " + iMoveFromProductId + ", " + iMoveToProductId + ", " +
                                            "'" + EscapeSqlLiteral(hUserId.Value.Trim()) + "', " + dAllocAmount + ", '" + EscapeSqlLiteral(sRefNo) + "', " +
                                            "'" + EscapeSqlLiteral(hUserId.Value.Trim()) + "', '" + EscapeSqlLiteral(hGroupId.Value.Trim()) + "'";

                                sqlCmdPGW.CommandText = strSQL;
                                sqlCmdPGW.ExecuteNonQuery();

                                if (objUser.OdinUser)
                                {
                                    sqlCmdGW.CommandText = strSQL;
                                    sqlCmdGW.ExecuteNonQuery();
                                }
                            }
                            if (ddlMoveFrom.SelectedValue != "7" && ddlMoveFrom.SelectedValue != "8")
                            {
                                // SendDataToOMS is evaluated first, so every periodicity is still
                                // sent after a failure. The first result stands alone, and later
                                // ones are ANDed with it. For example, true, false, true ends as
                                // false.
                                OMSStatus = OMSFundAllocation.SendDataToOMS(objUser.ManagerVersion) && (i == 0 || OMSStatus);
                            }
                            else
                            {
                                // When the source is 7 or 8, no debit message is sent and the
                                // status is set to true, so the credit pass below still runs.
                                OMSStatus = true;
                            }
                        }
                       
                    }


                    //AVAILABLE BALANCE IN ALL PERIODICITYIES FOR THAT  PRODUCT IS ADDED TO THIS PRODUCT"
                    if (OMSStatus)
                    {
                        // The credit pass runs only if the debit pass ended true. It reads the
                        // target product's periodicities and draws a fresh reference number from
                        // the PGW transaction for each one.
                        sqlGet = DatabaseFactory.CreateDatabase(GenericConfigManager.PG_CONN_STRING, true);
                        strSp = "stp_GetMappedPeriodicity";
                        dsPeriod = sqlGet.ExecuteDataSet(strSp, ddlMoveTo.SelectedValue, objUser.ManagerVersion);
                        if (dsPeriod != null)
                        {
                            for (int i = 0; i < dsPeriod.Tables[0].Rows.Count; i++)
                            {
                                strSQL = "Exec stp_GetUniqueID " + nRefType + " ";
                                sqlCmdPGW.CommandText = strSQL;
                                object resPGW1 = sqlCmdPGW.ExecuteScalar();
                                string sRefNo1 = resPGW1.ToString();

                                OMSFundAllocation.GWRmsNo = resVPGW.Trim() + "_" + sRefNo1.Trim()+"_"+i;
                                // The credit is the positive scaled amount, the mirror of the
                                // debit sent above.
                                OMSFundAllocation.Amount = dAllocAmount;
                                OMSFundAllocation.Periodicity = Convert.ToInt64(dsPeriod.Tables[0].Rows[i]["nPGPeriodicityId"].ToString());

                                strHLog = "DealerId-" + hUserId.Value + " :: GroupId-" + hGroupId.Value + " :: ";
                                strHLog = strHLog + "ClientRmsNo-" + sRefNo.Trim() + " :: GWRmsNo-" + resVPGW + "_" + sRefNo.Trim()+"_"+i + " :: ";
                                strHLog = strHLog + "Amount-" + dAllocAmount.ToString() + " :: UtilizedAmount-0 :: Periodicity-" + dsPeriod.Tables[0].Rows[i]["nPGPeriodicityId"].ToString() + " :: ";
                                strHLog = strHLog + "ManagerId-" + hManagerIP.Value + " :: DealerCode- :: ErrMessage- ";
                                LogWriter.WriteLog("FundAllocation.aspx", "Fund Allocation Message for Periodicity", strHLog, "PG");
                                if (ddlMoveTo.SelectedValue != "7" && ddlMoveTo.SelectedValue != "8")
                                {
                                    // As in the debit loop, each credit is sent before the AND, so
                                    // one failure turns the result false while later periodicities
                                    // are still sent.
                                    OMSStatus = OMSFundAllocation.SendDataToOMS(objUser.ManagerVersion) && OMSStatus;
                                }
                                else
                                {
                                    OMSStatus = true;
                                }

                                // Convert.ToInt32 throws if the PG_FVLOOPS_COUNTER setting is not
                                // an integer. That sends control to the inner catch, which rolls
                                // back both transactions.
                                int iFVLoopsCounter = Convert.ToInt32(PGConfigManager.PG_FVLOOPS_COUNTER.Trim());
                            }
                        }
                    }

					
                    // The message set here is replaced by the block after the commits, which
                    // builds the final text.
                    if (OMSStatus)
                    {
						
                        lblMessage.Style.Add("color", "green");
                        lblMessage.Text = "Request for Allocating Funds has been successfully sent, click on Refresh to view updated Funds View";
                    }
                    else
                    {
                        lblMessage.Style.Add("color", "red");
                        lblMessage.Text = "Error occurred, while Allocating Funds";
                    }
                }
                else
                {
                    // When both products are among 7 and 8, no OMS message is sent. The request
                    // row and the stp_PGMoveFunds call run inside the same transactions, both
                    // mirrored on GW for Odin users, and the result is treated as successful.
                    OMSFundAllocation = new clsPGFundAllocation();
                    strSQL = "Exec stp_PGInsertFundWithdrawalRequest " + iMoveFromProductId + ", " + iMoveToProductId + ", " +
                               "'" + EscapeSqlLiteral(hUserId.Value.Trim()) + "', " + dAllocAmount + ", '" + EscapeSqlLiteral(sRefNo) + "', " +
                               "'" + EscapeSqlLiteral(hUserId.Value.Trim()) + "', '" + EscapeSqlLiteral(hGroupId.Value.Trim()) + "'";

                    sqlCmdPGW.CommandText = strSQL;
                    sqlCmdPGW.ExecuteNonQuery();
                    if (objUser.OdinUser)
                    {
                        sqlCmdGW.CommandText = strSQL;
                        sqlCmdGW.ExecuteNonQuery();
                    }

                    // Same arguments as the request procedure, with the literal 'FA' inserted as
                    // the sixth argument.
                    strSQL = "Exec stp_PGMoveFunds " + iMoveFromProductId + ", " + iMoveToProductId + ", " +
                                "'" + EscapeSqlLiteral(hUserId.Value.Trim()) + "', " + dAllocAmount + ", '" + EscapeSqlLiteral(sRefNo) + "', " +
                                "'FA', '" + EscapeSqlLiteral(hUserId.Value.Trim()) + "', '" + EscapeSqlLiteral(hGroupId.Value.Trim()) + "'";

                    sqlCmdPGW.CommandText = strSQL;
                    sqlCmdPGW.ExecuteNonQuery();
                    if (objUser.OdinUser)
                    {
                        sqlCmdGW.CommandText = strSQL;
                        sqlCmdGW.ExecuteNonQuery();
                    }
                    OMSStatus = true;
                }

                // The commits are reached only if no statement or send threw. GW is committed
                // before PGW.
                if (objUser.OdinUser)
                {
                    sqlTransGW.Commit();
                }
                sqlTransPGW.Commit();
                if (OMSStatus)
                {
                    AllocateWithdraw();
                    lblMessage.Style.Add("color", "green");
                    lblMessage.Text = "Request for Allocating Funds has been successfully sent, click on ";
                    // An empty btnRefresh text produces an inline link that calls the client-side
                    // OnRefresh(0). Otherwise the message just names the Refresh button.
                    if (btnRefresh.Text == "")
                    {
                        lblMessage.Text += "<a href='#' onclick='javascript:OnRefresh(0);'>Refresh</a> link";
                    }
                    else
                    {
                        lblMessage.Text += "Refresh";
                    }
                    lblMessage.Text += " to view updated Funds View";
                    // sRefNo is the first reference number drawn, the same one passed to
                    // stp_PGInsertFundWithdrawalRequest.
                    lblMessage.Text += "<Br/>Transaction Reference No: " + sRefNo;
                }
                else
                {
                    lblMessage.Style.Add("color", "red");
                    lblMessage.Text = "Error occurred, while Allocating Funds";
                }
                // The target list is reset to its first item after both success and failure.
                ddlMoveTo.SelectedIndex = 0;
            }
            catch (Exception ex)
            {
                // The rollback is guarded the same way as BeginTransaction, since sqlTransGW is
                // null for non-Odin users.
                if (objUser.OdinUser)
                {
                    sqlTransGW.Rollback();
                }
                sqlTransPGW.Rollback();
                lblMessage.Style.Add("color", "red");
                lblMessage.Text = "Error occurred, while Allocating Funds";
                LogWriter.WriteLog("FundAllocation.aspx", "btnSubmit_Click", ex.ToString(), "PG");
            }
            finally
            {
                sqlCmdGW.Dispose();
                // The State check lets an unopened GW connection be skipped, while Dispose still
                // runs for both commands and connections.
                if (sqlConGW.State != ConnectionState.Closed)
                {
                    sqlConGW.Close();
                }
                sqlConGW.Dispose();
                sqlCmdPGW.Dispose();
                if (sqlConPGW.State != ConnectionState.Closed)
                {
                    sqlConPGW.Close();
                }
                sqlConPGW.Dispose();
            }
        }
        catch (Exception ex)
        {
            // Catches failures before the inner try, such as parse errors or a connection that
            // fails to open. In those cases no transaction exists to roll back.
            lblMessage.Style.Add("color", "red");
            lblMessage.Text = "Error occurred, while allocating funds";
            LogWriter.WriteLog("FundAllocation.aspx", "btnSubmit_Click", ex.ToString(), "PG");
        }
        finally
        {
            // Runs on every path, including the early returns, so the button is re-enabled after
            // each attempt.
            btnSubmit.Disabled = false;
        }
    }
    /// <summary>
    /// Returns the smallest balance among the rows whose periodicity is mapped to the product, in
    /// whole units. The row's periodicity is written to hdFromPeriodicity when bFromTo is true,
    /// otherwise to hdToPeriodicity. Any exception yields 0. For products other than 7 and 8, the
    /// result, including that 0, then passes through TradingReserveBlockBalance.
    /// </summary>
    private double GetBalanceAmount(int intProductId,bool bFromTo)
    {
        double dBalance = 0.0;
        try
        {
            string strSP = "";
            if (objUser == null)
            {
                objUser = SessionManager.GetLoggedinUser;
            }
            //Getting periodicity

            string strPeriodicity = string.Empty;
            Database sqlGet1 = null;
            sqlGet1 = DatabaseFactory.CreateDatabase(GenericConfigManager.PG_CONN_STRING, true);
            string strSp1 = "stp_GetMappedPeriodicity";
            DataSet dsPeriod = sqlGet1.ExecuteDataSet(strSp1, intProductId, objUser.ManagerVersion);
            if (dsPeriod != null)
            {
                for (int j = 0; j < dsPeriod.Tables[0].Rows.Count; j++)
                {
                    // Builds a comma list such as "1,4,5,", and the trailing comma is removed
                    // below. With no mapped rows the string is empty, Remove(-1) throws, and the
                    // catch returns 0.
                    strPeriodicity = strPeriodicity + dsPeriod.Tables[0].Rows[j]["nPGPeriodicityId"] + ",";
                }
            }

            DataSet sDs = null;
            strPeriodicity = strPeriodicity.Remove(strPeriodicity.Length - 1);
            if (intProductId != 7 && intProductId != 8)
            {
                // Products other than 7 and 8 take their balances from the OM database by user and
                // group. Products 7 and 8 read their own balance procedure, and the filter becomes
                // the product ID itself.
                sqlGet1 = DatabaseFactory.CreateDatabase(objUser.UserInfo.OMConString, true);
                strSp1 = "stp_RMSBasedFundsViewForAll";
                sDs = sqlGet1.ExecuteDataSet(strSp1, objUser.UserId, objUser.GroupId);
            }
            else
            {
                sqlGet1 = DatabaseFactory.CreateDatabase(GenericConfigManager.PG_CONN_STRING, true);
                strSp1 = "stp_PGGetAvailableProductBalanceForMFIPO";
                sDs = sqlGet1.ExecuteDataSet(strSp1, objUser.UserId, objUser.GroupId, intProductId);
                strPeriodicity = intProductId.ToString();
            }
            if (sDs != null)
            {
                if (sDs.Tables[0].Rows.Count > 0)
                {
                  
            
                    // DataTable.Select filters with an IN list. Columns are read by position:
                    // column 0 is the periodicity and column 1 is the balance.
                    DataRow[] drTemp = sDs.Tables[0].Select("nPeriodicity in (" + strPeriodicity + ")");
                    if (drTemp.Length > 0)
                        dBalance = Convert.ToDouble(drTemp[0][1]);
                    //GetPeriodicity
                    if (bFromTo)
                    {
                        // If no row matches, drTemp[0] throws and the catch returns 0.
                        hdFromPeriodicity.Value = drTemp[0][0].ToString();
                    }
                    else
                    {
                        hdToPeriodicity.Value = drTemp[0][0].ToString();
                    }
                    
                    // Keeps the minimum. For example, balances 500, 300 and 800 for periodicities
                    // 1, 4 and 5 give 300, and the hidden field holds "4".
                    for(int i=0; i<drTemp.Length; i++)
                    {
                        if(dBalance > Convert.ToDouble(drTemp[i][1]))
                        {
                            if (bFromTo)
                            {
                                hdFromPeriodicity.Value = drTemp[i][0].ToString();
                            }
                            else
                            {
                                hdToPeriodicity.Value = drTemp[i][0].ToString();
                            }
                            dBalance = Convert.ToDouble(drTemp[i][1]);
                        }
                    }
                }
                else
                {
                    dBalance = 0.00;
                }
            }
            else
            {
                dBalance = 0.00;
                LogWriter.WriteLog("FundsView.aspx", "GetBalanceAmount", strSP.Trim(), "PG");
            }
            sDs.Dispose();
        }
        catch (Exception e)
        {
            dBalance = 0.00;
            LogWriter.WriteLog("FundsView.aspx", "GetBalanceAmount", e.ToString(), "PG");
        }

        if (intProductId != 7 && intProductId != 8)
        {
            // ResponseObject is converted to double and becomes the returned balance.
            dBalance = Convert.ToDouble(TradingReserveBlockBalance(dBalance).ResponseObject);
        }

        return dBalance;
    }

    /// <summary>
    /// Swaps the allocation panel for the withdrawal panel, hides the allocation custom area, and
    /// shows the withdrawal disclaimer. It then fills the source list, which preselects a product
    /// and loads its balance.
    /// </summary>
    protected void btnWithdrawFunds_Click(object sender, EventArgs e)
    {
        try
        {
            dvAllocateFund.Visible = false;
            dvWithdrawFund.Visible = true;
            gvProductBalance.Style.Add("display", "");
            lblMessage.Text = "";
            HtmlGenericControl ctrl = null;
            HtmlGenericControl ctrl1 = null;

            if (this.FindControl("CustArea11Alloc") != null)
            {
                ctrl = (HtmlGenericControl)this.FindControl("CustArea11Alloc");
                ctrl.Visible = false;
            }

            if (this.FindControl("CustArea12Withdrawal") != null)
            {
                // The disclaimer text comes from column 1 of the first row. With no rows the area
                // keeps its current content and visibility.
                System.Data.DataTable dt = GenericMethods.GetDisclaimerDetails("FundWithdrawal");
                if (dt.Rows.Count >= 1)
                {
                    string sDisclaimer = dt.Rows[0][1].ToString();
                    ctrl1 = (HtmlGenericControl)this.FindControl("CustArea12Withdrawal");
                    ctrl1.InnerHtml = sDisclaimer;
                    ctrl1.Visible = true;
                }
            }
            FillWithdrawFromCombo();
            lblWDBalance.Text = strAvailWDBalance = "0.00";
            txtWDAmount.Text = "";
            ddlWDFrom.Focus();
            lblMessage.Text = "";
            AllocateWithdraw();
        }
        catch (Exception ex)
        {
            LogWriter.WriteLog("FundAllocation.aspx", "btnWithdrawFunds_Click", ex.ToString(), "PG");
        }
    }
    /// <summary>
    /// Loads the withdrawable product master and removes product 7, 8, both or neither, depending
    /// on the allowed-product keys 2 and 3. It then binds the rest sorted by sequence and name,
    /// puts Select at index 0, and preselects the first real product.
    /// </summary>
    private void FillWithdrawFromCombo()
    {
        try
        {
            if (objUser == null)
            {
                objUser = SessionManager.GetLoggedinUser;
            }


            DataFetcher dtProductMaster = new DataFetcher(objUser.UserInfo.PGWDBConString);
            System.Data.DataTable dtProductMaster1 = new System.Data.DataTable();
            System.Data.DataTable dtProductMaster3 = null;
            string strSQL = "";
            int iErrValue = 0;
            string strErrMessage = "";
            strSQL = "Exec stp_PGGetWithdrawProductMaster 'A'";
            dtProductMaster1 = dtProductMaster.ExecuteTable(strSQL, ref iErrValue, ref strErrMessage, 0);
            dtProductMaster.CloseConnection();
            // With no allowed products the binding is skipped and only the Select item is
            // inserted.
            if (objUser.ProductsAllowed.Count > 0)
            {

                StringBuilder sb = new StringBuilder();
                IEnumerator i = objUser.ProductsAllowed.Keys.GetEnumerator();
                bool isMF = false;
                bool IsMFDirect = false;
                // Key "2" counts only when IS_ONLY_RTA_DIRECT_TRANSFER_MODE is false. The loop
                // stops early once both flags are set.
                while (i.MoveNext())
                {
                    if (i.Current.ToString() == "2" && !MFConfigManager.IS_ONLY_RTA_DIRECT_TRANSFER_MODE)
                    {
                        IsMFDirect = true;
                    }
                    else if (i.Current.ToString() == "3")
                    {
                        isMF = true;
                    }
                    if (isMF)
                    {
                        if (IsMFDirect)
                        {
                            break;
                        }
                    }
                }
                // Neither key excludes 7 and 8. Only key 3 excludes 8. Only key 2 excludes 7. Both
                // keys exclude -1, which leaves every product in.
                if (!IsMFDirect && !isMF)
                {
                    sb.Append("7,8,");
                }
                else
                {
                    if (!IsMFDirect)
                    {
                        sb.Append("8,");
                    }
                    else
                    {
                        if (!isMF)
                        {
                            sb.Append("7,");
                        }
                        else
                        {
                            sb.Append("-1,");
                        }
                    }
                }
                // Drops the trailing comma and wraps the list, giving a filter such as
                // "nFromProductId  not in (7,8)".
                sb.Remove(sb.Length - 1, 1);
                sb.Append(")");
                sb.Insert(0, "nFromProductId  not in (");

                IEnumerator enm = dtProductMaster1.Select(sb.ToString()).GetEnumerator();
                if (dtProductMaster3 == null)
                {
                    dtProductMaster3 = new System.Data.DataTable();
                }
                // Clone copies only the schema. The filtered rows are then added one by one from
                // their item arrays.
                dtProductMaster3 = dtProductMaster1.Clone();

                while (enm.MoveNext())
                {
                    DataRow dr = (DataRow)enm.Current;
                    dtProductMaster3.Rows.Add(dr.ItemArray);
                }
                if (dtProductMaster3 != null)
                {
                    // The sort "nSequenceId, sProductName asc" orders first by sequence, then by
                    // name within equal sequences.
                    DataView dv = dtProductMaster3.Copy().DefaultView;
                    dv.Sort = "nSequenceId, sProductName asc";
                    ddlWDFrom.DataValueField = "nFromProductId";
                    ddlWDFrom.DataTextField = "sProductName";
                    ddlWDFrom.DataSource = dv;
                    ddlWDFrom.DataBind();

                    dtProductMaster3.Dispose();
                    dtProductMaster1.Dispose();
                }
                else
                {
                    ErrorLog.WriteLog("FundsAllocation.aspx", "FillWithdrawFromCombo", "error in executing STP");
                }
            }

            ListItem listItem = new ListItem();
            listItem.Value = "0";
            listItem.Text = "Select";
            ddlWDFrom.Items.Insert(0, listItem);
            // The session keeps the unfiltered product table under "ProductMaster", not the
            // filtered one bound to the list.
            Session.Add("ProductMaster", dtProductMaster1);
            SelectProductByDefault();
            
        }
        catch (Exception ex)
        {
            LogWriter.WriteLog("FundAllocation.aspx", "FillWithdrawFromCombo", ex.ToString(), "PG");
        }
    }
    /// <summary>
    /// Index 1 is the first real product, because index 0 is the Select item. The change handler is
    /// called directly with null arguments so the balance loads without a postback.
    /// </summary>
    private void SelectProductByDefault()
    {
        try
        {
            if (ddlWDFrom.Items.Count > 1)
            {
                ddlWDFrom.SelectedIndex = 1;
                this.ddlWDFrom_SelectedIndexChanged(null, null);
            }
            else
            {
                ddlWDFrom.SelectedIndex = 0;
            }
        }
        catch (Exception ex)
        {
            LogWriter.WriteLog("FundAllocation.aspx", "SelectProduct", ex.ToString(), "PG");
        }
    }
    /// <summary>
    /// Loads the selected product's balance with bFromTo true, so hdFromPeriodicity is also set.
    /// hdbalance keeps the formatted text shown in lblWDBalance. FillBankDropDown runs whether or
    /// not a product is selected.
    /// </summary>
    protected void ddlWDFrom_SelectedIndexChanged(object sender, EventArgs e)
    {
        try
        {
            if (ddlWDFrom.SelectedValue.Trim() != "0")
            {

                double balance = GetBalanceAmount(Convert.ToInt32(ddlWDFrom.SelectedValue),true);
                if (strFormat == "INDIAN")
                {
                    strAvailWDBalance = balance.ToString(strFormatter, info);
                    lblWDBalance.Text = strAvailWDBalance;
                }
                else
                {
                    strAvailWDBalance = balance.ToString(strFormatter);
                    lblWDBalance.Text = strAvailWDBalance;
                }


                hdbalance.Value = lblWDBalance.Text.Trim();
                txtWDAmount.Text = "";
                txtWDAmount.Focus();
            }
            else
            {
                // When Select is chosen, this branch clears lblFromBalance,
                // strAvailMoveFromBalance and the amount box.
                lblFromBalance.Text = strAvailMoveFromBalance = "0.00";
                txtWDAmount.Text = "";
            }
            FillBankDropDown();
        }
        catch (Exception ex)
        {
            LogWriter.WriteLog("FundAllocation.aspx", "ddlWDFrom_SelectedIndexChanged", ex.ToString(), "PG");
        }
    }
    /// <summary>
    /// Returns true only when the current time, cut to whole minutes, is strictly later than the
    /// cut-off time of day; the date part is ignored. For a cut-off of "15:30", 15:30:45 gives
    /// false and 15:31 gives true. A null or empty value gives false, and an unparseable one throws
    /// out of the method.
    /// </summary>
    private bool ValidateCutOffTime(string strCutOffTime)
    {
        bool blnResponse = false;

        TimeSpan timeSpanCurrent;
        DateTime dtCurrent = DateTime.Now;
        timeSpanCurrent = new TimeSpan(dtCurrent.Hour, DateTime.Now.Minute, 0);

        if (!string.IsNullOrEmpty(strCutOffTime))
        {
            DateTime dtCutOff = Convert.ToDateTime(strCutOffTime);
            TimeSpan timeSpanCutOff = new TimeSpan(dtCutOff.Hour, dtCutOff.Minute, 0);
            if (TimeSpan.Compare(timeSpanCurrent, timeSpanCutOff).Equals(1))
            {
                blnResponse = true;
            }
        }
        return blnResponse;
    }
}
