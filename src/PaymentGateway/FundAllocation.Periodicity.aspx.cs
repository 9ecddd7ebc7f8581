/*
 * Lets a logged-in user move funds from one periodicity to another, and fills the bank account
 * list used for withdrawals. MenuClick switches the view. Picking a source periodicity binds the
 * destination list without that periodicity and shows its available balance from
 * stp_GenerateClientFundsView. The submit handler checks the amount, records and sends a debit on
 * the source, and polls until the debit is confirmed. Only then does it record and send a matching
 * credit on the destination. Handlers share objUser, loaded from SessionManager when null, and the
 * hUserId, hGroupId and hManagerIP values; errors go to LogWriter and to a label and are never
 * rethrown.
 */
using System;
using System.Data ;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using FT;
using FT.iNetNet;
using FT.GenericBL;
using GenericDBManipulation;
using System.CodeDom;
using System.Threading;
using PGRMS;
using System.Data.SqlClient;

public partial class PaymentGateway_FundAllocation : FT.PaymentGateway.BasePage
{
    #region Declarations
    private string strDealerID = "";
    private string strGroupID = "";
    private string strDealerCode = "";
    private string strGroupCode = "";
    private string strManagerIP = "";
    private string strProduct = "";
    private string strKey = "";
    private string _passwordCaption = string.Empty;
    /// <summary>
    /// Loaded from the message store under code OTP1 when the page object is built, so each request
    /// reads it once.
    /// </summary>
    protected string strOtpMsg = MsgManager.GetMsgCodeValue("OTP1");
    protected string strCSS = string.Empty;
    /// <summary>
    /// Upper-cased here so the checks against "INDIAN" in the balance handlers ignore the
    /// configured casing.
    /// </summary>
    string strFormat = PGConfigManager.PG_SEPERATOR_AMOUNT.ToUpper();
    /// <summary>
    /// Format for every balance shown on the periodicity view: 1234.5 becomes "1234.50".
    /// </summary>
    string strFormatter = "0.00";
    /// <summary>
    /// Passed to ToString only when strFormat is INDIAN; other formats use the current culture.
    /// </summary>
    System.Globalization.NumberFormatInfo info = new System.Globalization.NumberFormatInfo();
    private string strAmountFormat = string.Empty;
    #endregion

    #region Methods

    /// <summary>
    /// Function to set the text in HTML text field on Main page
    /// </summary>
    /// <param name="intIndex"></param>
    /// <returns>void</returns>
    private void MenuClick(int intIndex)
    {
        // Any failure in resetting or rebinding the controls is logged, and the view index set
        // before the failure stays in place.
        try
        {
            // Indexes other than 0 and 1 only switch the view and store the index; no controls are
            // reset.
            mvwProdPeriodicity.ActiveViewIndex = intIndex;
            // Keeps the active index as text in hdIndex alongside the MultiView.
            hdIndex.Value = intIndex.ToString();

            // To Empty Create Request
            if (intIndex.ToString().Equals("0"))
            {
                // Index 0 clears the create-request view in the same way btnClear_Click does, then
                // puts both balances back to "0.00" and both lists back on their first item.
                lblText.InnerText = "";
                lblMessage.Text = "";
                lblPeriodMessage.Text = "";
                lblFromBalance.Text = "";
                strAvailMoveFromBalance = "0.00";
                lblFromBalance.Text = strAvailMoveFromBalance = "0.00";
                lblToBalance.Text = "";
                strAvailMoveToBalance = "0.00";
                lblToBalance.Text = strAvailMoveToBalance = "0.00";
                ddlMoveFrom.SelectedIndex = 0;
                ddlMoveTo.SelectedIndex = 0;
                txtAllocAmount.Text = "";
            }
            else if (intIndex.ToString().Equals("1"))
            {
                // Index 1 rebinds the source periodicity list and resets both periodicity balances
                // through FillMoveFromPeriodicityCombo.
                FillMoveFromPeriodicityCombo("");
                txtPeriodAmount.Text = "";
                lblMessage.Text = "";
                ddlMoveFromPeriod.Focus();
            }
        }
        catch (Exception ex)
        {
            LogWriter.WriteLog("FundAllocation.aspx", "MenuClick", ex.ToString(), "PG");
        }
    }

    /// <summary>
    /// Function to retrieve the periodicities from the database
    /// </summary>
    /// <param name="strSelectedPeriodicity"></param>
    /// <returns>datatable of periodicity</returns>
    System.Data.DataTable dtPeriodicities = new System.Data.DataTable();
    /// <summary>
    /// Returns a two-column table (PeriodicityName, nPeriodicity) built from the periodicities
    /// GetPeriodicites returns. It leaves out the exchange-combined periodicity id and the id
    /// passed in; with "" as the argument only the combined id is left out. The raw result is
    /// stored in the dtPeriodicities field, and the returned table is a separate copy. If no rows
    /// come back, the returned table has no columns and no rows, and callers skip binding when
    /// Rows.Count is 0.
    /// </summary>
    private DataTable GetPeriodicities(string strSelectedPeriodicity)
    {
        DataTable dtReturnPeriondicity = new DataTable();
        try
        {
            string strErrMsg = "";

            int intRetValue = 0;

            if (objUser == null)
                objUser = SessionManager.GetLoggedinUser;

            // Compared against each row's nPeriodicity as trimmed text, so the combined id must
            // match the stored value exactly apart from surrounding spaces.
            string strGetExchangeCombinedPerodicityId = System.Convert.ToString(CommonMethods.GetAllExchangeCombinedPeriodicity(hUserId.Value, objUser.ManagerVersion));
            dtPeriodicities = FT.TradingBL.Reports.GetPeriodicites(objUser.UserInfo.OMConString, hUserId.Value, hGroupId.Value);

            if (intRetValue == 0)
            {
                if (dtPeriodicities.Rows.Count > 0)
                {
                    // Columns are added only when rows exist, which keeps the empty result free of
                    // columns as well as rows.
                    dtReturnPeriondicity.Columns.Add(new DataColumn("PeriodicityName", typeof(string)));
                    dtReturnPeriondicity.Columns.Add(new DataColumn("nPeriodicity", typeof(string)));

                    string strPeriodicityName = string.Empty;
                    string strnPeriodicity = string.Empty;
                    bool TakeFlag = true;
                    for (int i = 0; i < dtPeriodicities.Rows.Count; i++)
                    {
                        strPeriodicityName = dtPeriodicities.Rows[i]["PeriodicityName"].ToString().Trim();
                        strnPeriodicity = dtPeriodicities.Rows[i]["nPeriodicity"].ToString().Trim();

                        // If OMS Generic Periodicities or Selected Periodicity do not copy                        
                        if (!strnPeriodicity.Trim().Equals(strGetExchangeCombinedPerodicityId))
                        {
                            TakeFlag = true;
                            if (strnPeriodicity.Trim().Equals(strSelectedPeriodicity.Trim()))
                                TakeFlag = false;
                            if (TakeFlag)
                            {
                                DataRow dr = dtReturnPeriondicity.NewRow();
                                dr["PeriodicityName"] = strPeriodicityName;
                                dr["nPeriodicity"] = strnPeriodicity;
                                dtReturnPeriondicity.Rows.Add(dr);
                                // Rows are copied only after both checks pass, so the order of the
                                // source rows is kept.
                                dr = null;
                            }
                        }
                    }
                }
            }
            else
                LogWriter.WriteLog("FundAllocation.aspx", "GetPeriodicities", strErrMsg);
        }
        catch (Exception ex)
        {
            LogWriter.WriteLog("FundAllocation.aspx", "GetPeriodicities", ex.ToString());
        }
        // Returned even after an exception, in which case it may hold only the rows copied before
        // the failure.
        return dtReturnPeriondicity;
    }

    /// <summary>
    /// Function to retrieve the periodicity amount based on the selected period
    /// </summary>
    /// <param name="strPeriod"></param>
    /// <returns>double</returns>
    private double GetPeriodAmount(string strPeriod)
    {
        double dblPeriodAmount = 0;
        try
        {
            string strSQLQuery = "";
            int intRetValue = 0;
            string strErrorMsg = "";
            GenericDBManipulation.DataFetcher objDataFetcher = null;

            if (objUser == null)
                objUser = SessionManager.GetLoggedinUser;

            objDataFetcher = new GenericDBManipulation.DataFetcher(objUser.UserInfo.OMConString);
            DataSet objDSTemp = new DataSet();


            // Text values are quoted and passed through EscapeSqlValue. The periodicity is
            // converted to Int64 and placed unquoted, so a non-numeric value throws here and the
            // method returns 0.
            strSQLQuery = " Exec stp_GenerateClientFundsView @sClientId = '" + EscapeSqlValue(hUserId.Value.Trim()) +
                "', @sGroupId = '" + EscapeSqlValue(hGroupId.Value.Trim()) + "', @nPeriodicity = " + Convert.ToInt64(strPeriod);

            objDSTemp = objDataFetcher.ExecuteDataSet(strSQLQuery, ref intRetValue, ref strErrorMsg);
            // The connection is closed right after the fetch; the DataSet already holds the rows
            // that are read below.
            objDataFetcher.CloseConnection();
            if (intRetValue == 0)
            {
                if (objDSTemp.Tables[0].Rows.Count > 0)
                {
                    string strRow;
                    foreach (DataRow dr in objDSTemp.Tables[0].Rows)
                    {
                        strRow = Convert.ToString(dr["sDescription"]);
                        // Only the first row with this exact description counts, because of the
                        // break; spaces at either end of the description are ignored.
                        if (strRow.Trim() == "For Transfer to MF/IPO/Withdrawal")
                        {
                            dblPeriodAmount = Convert.ToDouble(dr["nTrading"]);
                            dblPeriodAmount = GetTradingReserveBalaceAmount(dblPeriodAmount); //to deduct reserve percentage
                            break;
                        }
                    }
                }
                else
                    dblPeriodAmount = 0;
            }
            else
            {
                dblPeriodAmount = 0;
                LogWriter.WriteLog("FundAllocation.aspx", "GetPeriodAmount", strErrorMsg.Trim(), "PG");
            }
            // Not reached when an exception is thrown; the catch path leaves the DataSet to the
            // garbage collector.
            objDSTemp.Dispose();
        }
        catch (Exception ex)
        {
            dblPeriodAmount = 0;
            LogWriter.WriteLog("FundAllocation.aspx", "GetPeriodAmount", ex.ToString(), "PG");
        }
        return dblPeriodAmount;
    }

    /// <summary>
    /// Function to retrieve the periodicities from the database
    /// </summary>
    /// <param name="strPeriodicityIdentifier"></param>
    /// <returns></returns>
    private void FillMoveFromPeriodicityCombo(string strPeriodicityIdentifier)
    {
        try
        {
            ddlMoveFromPeriod.Items.Clear();
            // This local table hides the field of the same name for the rest of the method.
            DataTable dtPeriodicities = GetPeriodicities("");
            if (dtPeriodicities.Rows.Count > 0)
            {
                ddlMoveFromPeriod.DataValueField = "nPeriodicity";
                ddlMoveFromPeriod.DataTextField = "PeriodicityName";
                ddlMoveFromPeriod.DataSource = dtPeriodicities;
                ddlMoveFromPeriod.DataBind();
            }
            ListItem defaultLstItem1 = new ListItem();
            defaultLstItem1.Text = "Select";
            defaultLstItem1.Value = "0";
            // Inserted after DataBind so it stays at index 0; the handlers treat value "0" as
            // nothing selected.
            ddlMoveFromPeriod.Items.Insert(0, defaultLstItem1);

            ddlMoveToPeriod.Items.Clear();
            ListItem defaultLstItem2 = new ListItem();
            defaultLstItem2.Value = "0";
            defaultLstItem2.Text = "Select";
            ddlMoveToPeriod.Items.Insert(0, defaultLstItem2);

            txtPeriodAmount.Text = "";

            dtPeriodicities.Dispose();

            // Resets both displayed balances and the text fields behind them, so the submit
            // handler reads 0.00 until a source is picked again.
            lblFromBalancePeriod.Text = strAvailMoveFromBalancePeriod = "0.00";
            lblToBalancePeriod.Text = strAvailMoveToBalancePeriod = "0.00";
            txtPeriodAmount.Text = "";
        }
        catch (Exception ex)
        {
            LogWriter.WriteLog("FundAllocation.aspx", "FillMoveFromPeriodicityCombo", ex.ToString());
        }
    }

    /// <summary>
    /// Event triggered when the From Dropdown is changed for Periodicity
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void ddlMoveFromPeriodicity_SelectedIndexChanged(object sender, EventArgs e)
    {
        try
        {
            // Cleared on both paths, so a destination picked for an earlier source can't stay
            // selected.
            ddlMoveToPeriod.Items.Clear();
            string strMoveFromPeriodId = ddlMoveFromPeriod.SelectedValue.Trim();
            if (!strMoveFromPeriodId.Equals("0"))
            {
                //Fill the To combo with periodicities
                DataTable dtPeriodicities = GetPeriodicities(strMoveFromPeriodId);
                if (dtPeriodicities.Rows.Count > 0)
                {
                    ddlMoveToPeriod.Items.Clear();
                    ddlMoveToPeriod.DataValueField = "nPeriodicity";
                    ddlMoveToPeriod.DataTextField = "PeriodicityName";
                    ddlMoveToPeriod.DataSource = dtPeriodicities;
                    ddlMoveToPeriod.DataBind();
                }
                dtPeriodicities.Dispose();

                // Calculate the amount as per selected Periodicity from combo
                double dblAmount = GetPeriodAmount(strMoveFromPeriodId);
                if (strFormat == "INDIAN")
                {
                    strAvailMoveFromBalancePeriod = dblAmount.ToString(strFormatter, info);
                    lblFromBalancePeriod.Text = strAvailMoveFromBalancePeriod;
                }
                else
                {
                    strAvailMoveFromBalancePeriod = dblAmount.ToString(strFormatter);
                    lblFromBalancePeriod.Text = strAvailMoveFromBalancePeriod;
                }
                ddlMoveToPeriod.Focus();
            }
            else
            {
                lblFromBalancePeriod.Text = strAvailMoveFromBalancePeriod = "0.00";
                lblToBalancePeriod.Text = strAvailMoveToBalancePeriod = "0.00";
                txtPeriodAmount.Text = "";
            }
            // Added after the if/else so the destination list has its placeholder even when it has
            // no periodicities to bind.
            ListItem defaultLstItem = new ListItem();
            defaultLstItem.Text = "Select";
            defaultLstItem.Value = "0";
            ddlMoveToPeriod.Items.Insert(0, defaultLstItem);
        }
        catch (Exception ex)
        {
            LogWriter.WriteLog("FundAllocation.aspx", "ddlMoveFromPeriodicity_SelectedIndexChanged", ex.ToString());
        }
    }

    /// <summary>
    /// Event triggered when the To Dropdown is changed for Periodicity
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void ddlMoveToPeriodicity_SelectedIndexChanged(object sender, EventArgs e)
    {
        try
        {
            string strMoveToPeriodId = ddlMoveToPeriod.SelectedValue.Trim();
            // Only the destination side changes here; the source selection and its balance stay as
            // they were.
            if (!strMoveToPeriodId.Equals("0"))
            {
                // Calculate the amount as per selected Periodicity from combo
                double dblAmount = GetPeriodAmount(strMoveToPeriodId);
                if (strFormat == "INDIAN")
                {
                    strAvailMoveToBalancePeriod = dblAmount.ToString(strFormatter, info);
                    lblToBalancePeriod.Text = strAvailMoveToBalancePeriod;
                }
                else
                {
                    strAvailMoveToBalancePeriod = dblAmount.ToString(strFormatter);
                    lblToBalancePeriod.Text = strAvailMoveToBalancePeriod;
                }
                txtPeriodAmount.Focus();
            }
            else
            {
                lblToBalancePeriod.Text = strAvailMoveToBalancePeriod = "0.00";
                txtPeriodAmount.Text = "";
            }
        }
        catch (Exception ex)
        {
            LogWriter.WriteLog("FundAllocation.aspx", "ddlMoveFromPeriodicity_SelectedIndexChanged", ex.ToString());
        }
    }

    /// <summary>
    /// Event triggered when Allocate funds for Periodicity button is clicked
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnSubmitPeriodicity_Click(object sender, EventArgs e)
    {
        try
        {
            // The available balance is read back from the label text. Text that does not parse as
            // a number, such as an empty amount box, throws and reaches the outer catch.
            double dblAvlPeriodBalance = Convert.ToDouble(lblFromBalancePeriod.Text);
            double dAmt = Convert.ToDouble(txtPeriodAmount.Text);

            int retValue = 0;
            string strErrMsg = "";
            // The amount is checked against the displayed balance before any connection is opened;
            // the debit and credit below are not checked again.
            if (dAmt <= 0)
            {
                lblPeriodMessage.Style.Add("color", "red");
                lblPeriodMessage.Text = "Please enter Amount greater than 0";
                txtPeriodAmount.Focus();
                return;
            }
            // Check if Amount is <= available amount
            else if (dAmt > dblAvlPeriodBalance)
            {
                lblPeriodMessage.Style.Add("color", "red");
                lblPeriodMessage.Text = MsgManager.GetMsgCodeValue("PG13");
                txtPeriodAmount.Focus();
                return;
            }
            string strQuery = "";
            // Length argument passed to stp_GetUniqueID for both request numbers.
            int iUIDLength = 12;
            if (objUser == null)
                objUser = SessionManager.GetLoggedinUser;

            string strConnOMS = objUser.UserInfo.WEBADMINConString;            
            string strDBOMConnPGProcess = objUser.UserInfo.PGWDBConString;
            // Holds the connection to the PGW database. It is used for the unique ids, the request
            // inserts and, through the poll's own fetcher, the status checks.
            SqlConnection aDbConn = new SqlConnection();
            SqlCommand aDbCmd = new SqlCommand();
            aDbConn.ConnectionString = strDBOMConnPGProcess;
            aDbConn.Open();
            aDbCmd.Connection = aDbConn;
            aDbCmd.CommandTimeout = 0;
            SqlConnection aDbConnOdin = new SqlConnection();
            SqlCommand aDbCmdOdin = new SqlCommand();
            // For Odin users each request insert is also run on the OM database. The second
            // connection is opened only in that case, and the finally block closes it only if its
            // state is not Closed.
            if (objUser.OdinUser)
            {
                aDbConnOdin.ConnectionString = objUser.UserInfo.OMConString;
                aDbConnOdin.Open();
                aDbCmdOdin.Connection = aDbConnOdin;
                aDbCmdOdin.CommandTimeout = 0;
            }
            try
            {
                strQuery = "Exec stp_GetUniqueID " + iUIDLength + " ";
                aDbCmd.CommandType = System.Data.CommandType.Text;
                aDbCmd.CommandText = strQuery;
                // The unique id becomes the client RMS number. The status poll and both request
                // inserts use it to find the transaction.
                Object objOMSUniqueId = aDbCmd.ExecuteScalar();
                string strClientRMSNo = objOMSUniqueId.ToString();
                strQuery = "Exec stp_GetManagerDealerID '" + EscapeSqlValue(hManagerIP.Value) + "' ";
                DataFetcher objDF = new DataFetcher(strConnOMS);
                // The dealer id is fetched on a separate connection and stays empty if the
                // procedure returns null. An empty id makes the gateway number start with "_".
                object objManagerId = objDF.ExecuteScalar(strQuery, ref retValue, ref strErrMsg);
                string strDealerId = string.Empty;
                if (objManagerId != null)
                {
                    strDealerId = objManagerId.ToString();
                }
                objDF.CloseConnection();

                // Move From
                long dMoveFromPeriodId = Convert.ToInt64(ddlMoveFromPeriod.SelectedValue);
                string strMoveFromPeriodName = ddlMoveFromPeriod.SelectedItem.Text.Trim();

                // Move To
                long dMoveToPeriodId = Convert.ToInt64(ddlMoveToPeriod.SelectedValue);
                string strMoveToPeriodName = ddlMoveToPeriod.SelectedItem.Text.Trim();

                // The amount is sent in hundredths. Example: 250.75 becomes 25075, sent as -25075
                // for the debit and 25075 for the credit.
                dAmt = dAmt * 100;
                bool bMemberOMSUpdateCall = false;
                OMSFundAllocation = new PGRMS.clsPGFundAllocation();
                // Any status other than "0" ends the request here, after a unique id has been
                // taken but before anything is inserted. The finally block still closes the
                // connections.
                if (OMSFundAllocation.GetManagerStatus(strConnOMS, hManagerIP.Value.Trim()) != "0")
                {
                    lblPeriodMessage.Style.Add("color", "red");
                    lblPeriodMessage.Text = "NetNet Service is not running. Please contact administrator";
                    return;
                }
                OMSFundAllocation.DealerId = hUserId.Value.Trim();
                OMSFundAllocation.GroupId = hGroupId.Value.Trim();
                OMSFundAllocation.ClientRmsNo = strClientRMSNo.Trim();
                // The gateway number is the dealer id and the RMS number joined by "_". Example:
                // dealer "D1" and number "000000000123" give "D1_000000000123".
                OMSFundAllocation.GWRmsNo = strDealerId.Trim() + "_" + strClientRMSNo.Trim();
                OMSFundAllocation.UtilizedAmount = 0;
                OMSFundAllocation.ManagerId = hManagerIP.Value.Trim();
                OMSFundAllocation.DealerCode = "";
                OMSFundAllocation.ErrMessage = "";

                string strMessage = "";

                /// Allocate from Item
                OMSFundAllocation.Amount = (-1) * dAmt;
                OMSFundAllocation.Periodicity = dMoveFromPeriodId;

                strMessage = "";
                strMessage += "DealerId-" + hUserId.Value.Trim() + " :: GroupId-" + hGroupId.Value.Trim() + " :: ";
                strMessage += "ClientRmsNo-" + strClientRMSNo.Trim() + " :: GWRmsNo-" + strDealerId.Trim() + "_" + strClientRMSNo.Trim() + " :: ";
                strMessage += "UtilizedAmount-0 :: ManagerId-" + hManagerIP.Value.Trim() + " :: ";
                strMessage += "Periodicity-" + dMoveFromPeriodId.ToString() + " :: Amount-[" + (-1) * dAmt + "]" ;
                LogWriter.WriteLog("FundAllocation.aspx", "Fund Allocation Message for Periodicity", strMessage, "PG");

                // Insert fund allocation request for the from Item
                strQuery = "Exec stp_PGInsertFromPeriodicityWDRequest " + dMoveFromPeriodId + ", '" + EscapeSqlValue(strMoveFromPeriodName) + "', " +
                    "'" + EscapeSqlValue(hUserId.Value.Trim()) + "', " + dAmt + ", '" + EscapeSqlValue(strClientRMSNo) + "', " +
                    "'" + EscapeSqlValue(hUserId.Value.Trim()) + "', '" + EscapeSqlValue(hGroupId.Value.Trim()) + "' ";

                // The debit request is inserted before it is sent to OMS, so the status poll has a
                // record to look up.
                aDbCmd.CommandText = strQuery;
                aDbCmd.ExecuteNonQuery();
                if (objUser.OdinUser)
                {
                    aDbCmdOdin.CommandText = strQuery;
                    aDbCmdOdin.ExecuteNonQuery();
                }

                // A false result here stops the transfer before polling, with nothing sent for the
                // destination.
                bMemberOMSUpdateCall = OMSFundAllocation.SendDataToOMS(objUser.ManagerVersion);
                if (bMemberOMSUpdateCall)
                {
                    // The configured counter sets the number of polls. Each poll sleeps 500 ms
                    // first, so a counter of 10 waits at least about five seconds before reporting
                    // "N". A counter of 0 skips the loop and reports "N" straight away.
                    int iLoop = Convert.ToInt32(PGConfigManager.PG_FVLOOPS_COUNTER.Trim());
                    string strRetSuccess = "N";
                    try
                    {
                        for (int i = 0; i < iLoop; i++)
                        {
                            strRetSuccess = CheckPeriodicityTransactionReqID(strClientRMSNo);
                            // "E" means the status lookup itself failed or threw, and polling
                            // stops with no credit sent.
                            if (strRetSuccess == "E")
                            {
                                lblPeriodMessage.Style.Add("color", "red");
                                lblPeriodMessage.Text = "Error occurred while processing the request";
                                LogWriter.WriteLog("FundAllocation.aspx", "CreateFundAllocationRequest", "Periodicity Success Flag is E", "PG");
                                break;
                            }
                            else if (strRetSuccess == "Y")
                            {
                                strRetSuccess = "Y";
                                //// Getting OMS Record Number for RMS Update Call
                                strQuery = "Exec stp_GetUniqueID " + iUIDLength + " ";
                                aDbCmd.CommandText = strQuery;
                                Object objOMSUniqueId1 = aDbCmd.ExecuteScalar();
                                string strClientRMSNo1 = objOMSUniqueId1.ToString();

                                OMSFundAllocation.GWRmsNo = strDealerId.Trim() + "_" + strClientRMSNo1.Trim();
                                OMSFundAllocation.Amount = dAmt;
                                OMSFundAllocation.Periodicity = dMoveToPeriodId;


                                strMessage = "";
                                strMessage += "DealerId-" + hUserId.Value.Trim() + " :: GroupId-" + hGroupId.Value.Trim() + " :: ";
                                strMessage += "ClientRmsNo-" + strClientRMSNo1.Trim() + " :: GWRmsNo-" + strDealerId.Trim() + "_" + strClientRMSNo1.Trim() + " :: ";
                                strMessage += "UtilizedAmount-0 :: ManagerId-" + hManagerIP.Value.Trim() + " :: ";
                                strMessage += "Periodicity-" + dMoveToPeriodId.ToString() + " :: Amount-[" + dAmt + "]" ;
                                LogWriter.WriteLog("FundAllocation.aspx", "Fund Allocation Message for Periodicity", strMessage, "PG");


                                // The credit insert passes the first RMS number strClientRMSNo,
                                // not strClientRMSNo1, and takes no amount argument.
                                strQuery = "Exec stp_PGInsertToPeriodicityWDRequest " + dMoveToPeriodId + ", '" + EscapeSqlValue(strMoveToPeriodName) + "', " +
                                    "'" + EscapeSqlValue(hUserId.Value.Trim()) + "', '" + EscapeSqlValue(strClientRMSNo) + "', " +
                                    "'" + EscapeSqlValue(hUserId.Value.Trim()) + "', '" + EscapeSqlValue(hGroupId.Value) + "' ";

                                aDbCmd.CommandText = strQuery;
                                aDbCmd.ExecuteNonQuery();
                                if (objUser.OdinUser)
                                {
                                    aDbCmdOdin.CommandText = strQuery;
                                    aDbCmdOdin.ExecuteNonQuery();
                                }

                                // The result of this second send alone decides between the success
                                // and error messages.
                                bMemberOMSUpdateCall = OMSFundAllocation.SendDataToOMS(objUser.ManagerVersion);
                                if (bMemberOMSUpdateCall)
                                {
                                    lblPeriodMessage.Style.Add("color", "green");
                                    lblPeriodMessage.Text = "Request for Allocating Funds has been successfully sent, click on Refresh to view updated Funds View";
                                    // On success the view is refreshed and both lists, balances
                                    // and the amount are reset, ready for the next transfer.
                                    CreateFundAllocationRequest(false);
                                    ddlMoveFromPeriod.SelectedIndex = 0;
                                    lblFromBalancePeriod.Text = strAvailMoveFromBalancePeriod = "0.00";
                                    ddlMoveToPeriod.SelectedIndex = 0;
                                    lblToBalancePeriod.Text = strAvailMoveToBalancePeriod = "0.00";
                                    txtPeriodAmount.Text = "";
                                }
                                else
                                {
                                    lblPeriodMessage.Style.Add("color", "red");
                                    lblPeriodMessage.Text = "Error occurred, while Allocating Funds";
                                }
                                // The loop ends after the credit leg whether or not its send
                                // succeeded, so the "N" message below does not overwrite the
                                // result.
                                break;
                            }
                            else
                                strRetSuccess = "N";
                        }

                        // Still "N" only when every poll returned "N"; "E" and "Y" have already
                        // set their own messages.
                        if (strRetSuccess == "N")
                        {
                            lblPeriodMessage.Style.Add("color", "red");
                            lblPeriodMessage.Text = "Error occurred while processing the request";
                            LogWriter.WriteLog("FundAllocation.aspx", "CreateFundAllocationRequest", "Periodicity Success Flag is N", "PG");
                        }
                    }
                    catch (Exception ex)
                    {
                        lblPeriodMessage.Style.Add("color", "red");
                        lblPeriodMessage.Text = "Error occurred while processing the request";
                        LogWriter.WriteLog("FundAllocation.aspx", "CreateFundAllocationRequest", ex.ToString().Trim(), "PG");
                    }
                }
                else
                {
                    lblPeriodMessage.Style.Add("color", "red");
                    lblPeriodMessage.Text = "Error occurred, while Allocating Funds";
                }
            }
            catch (Exception ex)
            {
                lblPeriodMessage.Style.Add("color", "red");
                lblPeriodMessage.Text = "Error occurred, while Allocating Funds";
                LogWriter.WriteLog("FundAllocation.aspx", "btnSubmitPeriodicity_Click", ex.ToString(), "PG");
            }
            finally
            {
                // Runs after every path, including the early return on manager status. The
                // unopened Odin connection is disposed without being closed.
                aDbCmd.Dispose();
                if (aDbConn.State != ConnectionState.Closed)
                    aDbConn.Close();
                aDbConn.Dispose();
                aDbCmdOdin.Dispose();
                if (aDbConnOdin.State != ConnectionState.Closed)
                    aDbConnOdin.Close();
                aDbConnOdin.Dispose();
            }
        }
        catch (Exception ex)
        {
            lblPeriodMessage.Style.Add("color", "red");
            lblPeriodMessage.Text = "Error occurred, while Allocating funds";
            LogWriter.WriteLog("FundAllocation.aspx", "btnSubmitPeriodicity_Click", ex.ToString(), "PG");
        }
    }

    /// <summary>
    /// Function to retrieve the periodicity from the database
    /// </summary>
    /// <param name="sTranReqID"></param>
    /// <returns>string</returns>
    private string CheckPeriodicityTransactionReqID(string sTranReqID)
    {
        string strReturn = "";
        try
        {

            #region "SP Call"
            string strQuery = "";
            int retValue1 = 0;
            string strErrMsg = "";
            // Each call waits half a second first, which spaces out the polls made by the submit
            // loop.
            System.Threading.Thread.Sleep(500);

            if (objUser == null)
                objUser = SessionManager.GetLoggedinUser;

            strQuery = "Exec stp_PGGetPeriodicityTxnId '" + EscapeSqlValue(sTranReqID.Trim()) + "' ";
            GenericDBManipulation.DataFetcher objDataFetcher = new GenericDBManipulation.DataFetcher(objUser.UserInfo.PGWDBConString);
            object objTxnStatus = objDataFetcher.ExecuteScalar(strQuery, ref retValue1, ref strErrMsg);
            string strTranId = "";
            objDataFetcher.CloseConnection();

            if (retValue1 == 0)
            {
                // A null scalar with a zero return code throws here, and the catch turns it into
                // "E".
                strTranId = objTxnStatus.ToString();

                if (strTranId.Trim() == "1")
                    strReturn = "Y";
                else
                    strReturn = "N";
            }
            else
            {
                strReturn = "E";
            }
            #endregion
        }
        catch (Exception ex)
        {
            LogWriter.WriteLog("FundAllocation.aspx", "CheckPeriodicityTransactionReqID", ex.ToString().Trim(), "PG");
            strReturn = "E";
        }
        return strReturn;
    }

    /// <summary>
    /// Doubles the single quotes of a value placed inside a quoted SQL literal
    /// </summary>
    /// <param name="strValue"></param>
    /// <returns>string</returns>
    private static string EscapeSqlValue(string strValue)
    {
        return strValue == null ? string.Empty : strValue.Replace("'", "''");
    }

    /// <summary>
    /// To Clear the transaction page
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnClear_Click(object sender, EventArgs e)
    {
        lblText.InnerText = "";
        lblMessage.Text = "";
        lblFromBalance.Text = "";
        strAvailMoveFromBalance = "0.00";
        lblFromBalance.Text = strAvailMoveFromBalance = "0.00";
        lblToBalance.Text = "";
        strAvailMoveToBalance = "0.00";
        lblToBalance.Text = strAvailMoveToBalance = "0.00";
        ddlMoveFrom.SelectedIndex = 0;
        ddlMoveTo.SelectedIndex = 0;
        txtAllocAmount.Text = "";
    }

    /// <summary>
    /// To Clear the Periodicity page
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnClearPeriod_Click(object sender, EventArgs e)
    {
        lblText.InnerText = "";
        lblMessage.Text = "";
        lblPeriodMessage.Text = "";
        MenuClick(1);
    }

    /// <summary>
    /// To refresh the Allocate funds page with latest details
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnRefresh_Click(object sender, EventArgs e)
    {
        // Reloads the create-request view first, then calls AllocateWithdraw.
        CreateFundAllocationRequest(false);
        AllocateWithdraw();
    }
    #endregion
    /// <summary>
    /// Plain wrapper over _passwordCaption with no checks.
    /// </summary>
    public string passwordCaption
    {
        get { return _passwordCaption; }
        set { _passwordCaption = value; }
    }

    #region Withdraw

    /// <summary>
    /// Reloads the account list only when the dynamic bank selection setting is "ON"; otherwise a
    /// change of bank leaves the account list as it is.
    /// </summary>
    protected void cmbBankSelection_SelectedIndexChanged(object sender, EventArgs e)
    {
        if (PGConfigManager.PG_DynamicBankSelectionKeyForFundWithdrawal == "ON")
        {
            string strBankId = cmbBankSelection.Items[cmbBankSelection.SelectedIndex].Value;
            FillBankAcct(strBankId);
        }
    }

    /// <summary>
    /// Fills ddlBankacct with the accounts the user holds at the given bank. Rows are limited to
    /// the product selected in ddlWDFrom or product '0', and to rows with bWithdrawAllowed true
    /// when that column exists. Each item's value is the account number and customer id joined by
    /// "#^#". The list always starts with a "Select Bank Account" item whose value is 0.
    /// </summary>
    private void FillBankAcct(string strBankId)
    {
        trAccountNo.Visible = true;
        ddlBankacct.Items.Clear();
        try
        {
            int nRetValue = 0;
            string strQuery = string.Empty;
            string strErrMsg = string.Empty;

            // Index 0 of the bank list is treated as nothing selected, so no query is run for it.
            if (cmbBankSelection.SelectedIndex > 0)
            {
                    if (objUser == null)
                        objUser = SessionManager.GetLoggedinUser;

                    GenericDBManipulation.DataFetcher objGDBMF = null;
                        objGDBMF = new GenericDBManipulation.DataFetcher(FT.GenericBL.GenericConfigManager.WEBADMIN_CONN_STRING);

                    DataSet dsBankIds = new DataSet();
                            strQuery = "Exec stp_GetUserBankDetailsForPG '" + EscapeSqlValue(hUserId.Value) + "', '" + EscapeSqlValue(strBankId) + "', '" + EscapeSqlValue(hGroupId.Value) + "'";
                            dsBankIds = objGDBMF.ExecuteDataSet(strQuery, ref nRetValue, ref strErrMsg);
                    objGDBMF.CloseConnection();

                    if (nRetValue == 0)
                    {
                        if (dsBankIds != null && dsBankIds.Tables[0].Rows.Count > 0 )
                        {
                            DataView dv = dsBankIds.Tables[0].DefaultView ;
                            // The filter uses the product value as it stands; the check for the
                            // column lets the same filter work whether the procedure returns
                            // bWithdrawAllowed or not.
                            if (dsBankIds.Tables[0].Columns.Contains("bWithdrawAllowed"))
                                dv.RowFilter = " nProductCode in ('" + ddlWDFrom.Items[ddlWDFrom.SelectedIndex].Value + "', '0') and (bWithdrawAllowed=TRUE or bWithdrawAllowed=True)";
                            else
                                dv.RowFilter = "nProductCode in ('" + ddlWDFrom.Items[ddlWDFrom.SelectedIndex].Value + "', '0')";

                            string[] cols = { "sAccountNo", "sCustomerId" };
                            // Passing true keeps only distinct account and customer pairs, so an
                            // account listed once per product shows up once.
                            DataTable dt = dv.ToTable(true, cols);

                            DataTable newDt = new DataTable();
                            newDt.Columns.Add(new DataColumn("sAccountNoCustId", typeof(string)));
                            newDt.Columns.Add(new DataColumn("sAccountNo", typeof(string)));
                            DataRow drNew = null;
                            foreach (DataRow dtRow in dt.Rows)
                            {
                                drNew = newDt.NewRow();
                                // Example: account "1234567890" with customer "C1" gives the value
                                // "1234567890#^#C1".
                                drNew["sAccountNoCustId"] = Convert.ToString(dtRow["sAccountNo"]) + "#^#" + Convert.ToString(dtRow["sCustomerId"]);
                                if (hidProduct.Value == "DIRECT")
                                {
                                    int nLen = 0;
                                    // For DIRECT only the last four digits are shown: "1234567890"
                                    // gives nLen 6 and shows "XXXXXX7890".
                                    nLen = Convert.ToString(dtRow["sAccountNo"]).Length - 4;
                                    string strAccNo = string.Empty;
                                    for (int i = 0; i < nLen; i++)
                                    {
                                        strAccNo = strAccNo + "X";
                                    }
                                    strAccNo = strAccNo + Convert.ToString(dtRow["sAccountNo"]).Substring(nLen, 4);
                                    drNew["sAccountNo"] = strAccNo;
                                }
                                else
                                {
                                    drNew["sAccountNo"] = Convert.ToString(dtRow["sAccountNo"]);
                                }
                                newDt.Rows.Add(drNew);
                            }

                            ddlBankacct.DataSource = newDt;
                            ddlBankacct.DataValueField = "sAccountNoCustId";
                            ddlBankacct.DataTextField = "sAccountNo";
                            ddlBankacct.DataBind();

                            ListItem defaultLstItem = new ListItem();
                            defaultLstItem.Value = "0";
                            defaultLstItem.Text = "Select Bank Account";
                            ddlBankacct.Items.Insert(0, defaultLstItem);
                            // A single account is selected automatically; newDt has one row, which
                            // sits at index 1 after the placeholder.
                            if (newDt.Rows.Count == 1)
                            {
                                ddlBankacct.SelectedIndex = 1;
                            }
                            else if (Session["PG_DEFAULT_BANK"] != null && Convert.ToString(Session["PG_DEFAULT_BANK"]).Equals(strBankId) &&
                                        Session["PG_DEFAULT_ACCNO"] != null && !Convert.ToString(Session["PG_DEFAULT_ACCNO"]).Equals(string.Empty))
                                    ddlBankacct.SelectedValue = Convert.ToString(Session["PG_DEFAULT_ACCNO"]);
                        }
                        else
                        {
                            ddlBankacct.Items.Clear();
                            ListItem defaultLstItem = new ListItem();
                            defaultLstItem.Value = "0";
                            defaultLstItem.Text = "Select Bank Account";
                            ddlBankacct.Items.Insert(0, defaultLstItem);
                        }
                    }
                    else
                        LogWriter.WriteLog("FundAllocation.aspx", "FillBankAcct", strErrMsg, "PG");
            }
            else
            {
                ListItem defaultLstItem = new ListItem();
                defaultLstItem.Value = "0";
                defaultLstItem.Text = "Select Bank Account";

                // ListItem equality compares both Text and Value, so this avoids a second
                // placeholder.
                if (!ddlBankacct.Items.Contains(defaultLstItem))
                    ddlBankacct.Items.Insert(0, defaultLstItem);
            }
        }
        catch (Exception ex)
        {
            LogWriter.WriteLog("FundAllocation.aspx", "FillBankAcct", ex.ToString(), "PG");
        }
    }
    #endregion
    #region For Dalvezo API Page
    /// <summary>
    /// To Check Dalvezo API Page
    /// </summary>
    /// <returns></returns>
    private bool CheckIfDalvezoAPIPage()
    {
        if (Request.Url != null && Request.Url.ToString().ToUpper().IndexOf("FundAllocationA".ToUpper()) != -1)
            return true;
        return false;
    }
    #endregion

}
