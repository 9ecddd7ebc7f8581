/*
 * Loads bank and product mappings for a payment gateway page, fills the bank drop-downs, and shows
 * a client funds grid whose rows write balances back through a stored procedure.
 * FillBankProductMapping stores a three-table DataSet in Session under "BankProductMapping".
 * FillBankDropDown must run after it: it reads that DataSet and the product selected in ddlWDFrom,
 * narrows the banks by the user's bank details and bank template, and stores the result in Session
 * "BankList". It then calls CheckDefaultBank, which preselects a default bank only if that bank is
 * in the list. CreateFundAllocationRequest sends a request and, on "Y", runs the funds view query,
 * while gvFundAllocation_RowDataBound formats each row and saves amounts in paise through
 * UpdateTradingBalance; most methods log exceptions rather than raise them.
 */
using FT;
using FT.GenericBL;
using FT.iNetNet;
using FT.TradingBL;
using FTWebControl;
using GenericDBManipulation;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using CommonMethods = FT.iNetNet.CommonMethods;

public partial class PaymentGateway_FundAllocation : FT.PaymentGateway.BasePage
{
    #region Fill List
    /// <summary>
    /// The procedure's first three result tables are used. Table 0 is limited to the configured
    /// allowed banks. Table 1 keeps only the mapping rows whose sProductId and sMasterBankId pair
    /// appears in that limited list. Table 2 is copied unchanged. If anything throws, the error is
    /// logged and no Session entry is added, so FillBankDropDown then binds a null list.
    /// </summary>
    private void FillBankProductMapping()
    {
        string strSql = string.Empty;

        DataSet dsTemp = new DataSet();
        try
        {
            Database db = DatabaseFactory.CreateDatabase(GenericConfigManager.PG_CONN_STRING, true);
            //To get All banks
            dsTemp = db.ExecuteDataSet("stp_PGGetBankListMappedToProduct");

            DataView dvtmpBankList = dsTemp.Tables[0].DefaultView;
            // The configured bank list becomes the item list of an IN filter on sBankId, while the
            // matching below compares sMasterBankId.
            dvtmpBankList.RowFilter = "sBankId in (" + GenericMethods.FormatStringinInQueryFormat(PGConfigManager.PG_ALLOWEDBANKS) + ")";

            DataTable dtBankList = dvtmpBankList.ToTable();

            DataTable dtbb = dsTemp.Tables[1];
            // Rows are removed from a copy rather than from dtbb, because removing rows from the
            // table that the foreach is enumerating would break the enumeration.
            DataTable dtTemp = dtbb.Copy();
            DataRow[] drr;
            DataRow[] drr1;

            foreach (DataRow dr in dtbb.Rows)
            {
                // For example, a mapping row with product X and master bank B survives only if
                // dtBankList holds a row with both sProductId X and sMasterBankId B.
                drr = dtBankList.Select("sProductId = '" + dr["sProductId"] + "' and sMasterBankId = '" + dr["sMasterBankId"] + "'");

                if (drr == null || !(drr.Length > 0))
                {
                    drr1 = dtTemp.Select("sProductId = '" + dr["sProductId"] + "' and sMasterBankId = '" + dr["sMasterBankId"] + "'");
                    if (drr1 != null)
                    {
                        // Each unmatched source row removes one matching row from the copy, so
                        // duplicate unmatched rows in dtbb remove all of their copies.
                        dtTemp.Rows.Remove(drr1[0]);
                    }
                }
            }
            DataSet dsBankProductMapping = new DataSet();
            // dtBankList and dtTemp are new tables that belong to no DataSet. Table 2 is copied
            // because a table that still belongs to dsTemp cannot be added to a second DataSet.
            dsBankProductMapping.Tables.Add(dtBankList);
            dsBankProductMapping.Tables.Add(dtTemp);
            dsBankProductMapping.Tables.Add(dsTemp.Tables[2].Copy());
            Session.Add("BankProductMapping", dsBankProductMapping);
        }
        catch (Exception ex)
        {
            LogWriter.WriteLog("FundAllocation.aspx", "FillBankProductMapping", ex.ToString(), "PG");
        }
    }

    /// <summary>
    /// Narrows a bank table to the user's bank template. stp_WAGetUserBankTemplate is read for
    /// hUserId and hGroupId. When the first row's sBankList is not empty, it is pasted unchanged
    /// into "column in (...)", so it must already be a quoted, comma-separated list. For example,
    /// "sMasterBankId" with "'A','B'" gives "sMasterBankId in ('A','B')". With no template, an
    /// unfiltered copy is returned. On an exception, the result is an empty table with no columns.
    /// </summary>
    private DataTable CheckUserBankTemplate(DataTable dtBankList, string strColumnName)
    {
        DataTable dtTable = new DataTable();
        try
        {
            int iErrorCode = 0; string sErrorDesc = String.Empty, strQry = "";
            DataFetcher objDataFetcher = new DataFetcher(GenericConfigManager.WEBADMIN_CONN_STRING);
            // Single quotes in the ids are doubled so that each value stays inside its SQL string
            // literal.
            DataTable dt = objDataFetcher.ExecuteTable("Exec stp_WAGetUserBankTemplate '" + hUserId.Value.Replace("'", "''") + "', '" + hGroupId.Value.Replace("'", "''") + "'", ref iErrorCode, ref sErrorDesc, 0);
            objDataFetcher.CloseConnection();
            // The filter is set on the caller's table DefaultView, so it stays on that view after
            // this method returns.
            DataView dvBankList = dtBankList.DefaultView;
            if (dt != null && dt.Rows.Count > 0 && !string.IsNullOrEmpty(Convert.ToString(dt.Rows[0]["sBankList"])))
            {
                strQry = strColumnName + " in (" + Convert.ToString(dt.Rows[0]["sBankList"]) + ")";
                if (strQry.Length > 0)
                {
                    dvBankList.RowFilter = strQry;
                }
                dtTable = dvBankList.ToTable();
            }
            else
            {
                dtTable = dvBankList.ToTable();
            }
        }
        catch (Exception ex)
        {
            LogWriter.WriteLog("FundAllocation.aspx", "CheckUserBankTemplate", ex.ToString(), "PG");
        }
        return dtTable;
    }

    /// <summary>
    /// Applies the user's default bank for the product only when that bank's sBankId appears as an
    /// sMasterBankId in Session "BankList", the list just bound to cmbBankSelection. A match stores
    /// the bank and account in Session, selects the bank and runs the selection handler. No match,
    /// or no BankList, clears the Session values and hidDefaultBank. If the procedure returns no
    /// rows, the Session values are left as they were.
    /// </summary>
    private void CheckDefaultBank(string strProduct)
    {
        try
        {
            Database objDB = DatabaseFactory.CreateDatabase(GenericConfigManager.WEBADMIN_CONN_STRING, true);
            string strSQL = String.Empty;
            DataSet dsDefaultBank = objDB.ExecuteDataSet("stp_GetDefaultBankDetails", new object[] { hUserId.Value, hGroupId.Value, strProduct });
            string strDefaultBankCode = string.Empty;
            if (dsDefaultBank != null && dsDefaultBank.Tables[0].Rows.Count > 0)
            {
                if (Session["BankList"] != null)
                {
                    strDefaultBankCode = Convert.ToString(dsDefaultBank.Tables[0].Rows[0]["sBankId"]);
                    DataTable dtTable = new DataTable();
                    DataView dvBankList = ((DataTable)Session["BankList"]).DefaultView;
                    // This filter stays on the DefaultView of the table held in Session, so later
                    // readers of that view see only the default bank's rows.
                    dvBankList.RowFilter = "sMasterBankId = '" + strDefaultBankCode + "'";
                    dtTable = dvBankList.ToTable();
                    if (dtTable != null && dtTable.Rows.Count > 0)
                    {
                        Session["PG_DEFAULT_BANK"] = strDefaultBankCode;
                        // The account number and customer id are joined with "#^#", so account
                        // "123" and customer "C9" are stored as "123#^#C9".
                        Session["PG_DEFAULT_ACCNO"] = Convert.ToString(dsDefaultBank.Tables[0].Rows[0]["sAccountNo"]) + "#^#" + Convert.ToString(dsDefaultBank.Tables[0].Rows[0]["sCustomerId"]);
                        cmbBankSelection.SelectedValue = strDefaultBankCode;
                        hidDefaultBank.Value = strDefaultBankCode;

                        // The handler is called directly with null arguments after SelectedValue
                        // is set, so it sees the default bank as the selection and must not rely
                        // on sender or e.
                        cmbBankSelection_SelectedIndexChanged(null, null);
                    }
                    else
                    {
                        Session["PG_DEFAULT_BANK"] = "";
                        Session["PG_DEFAULT_ACCNO"] = "";
                        hidDefaultBank.Value = "";
                    }
                }
                else
                {
                    Session["PG_DEFAULT_BANK"] = "";
                    Session["PG_DEFAULT_ACCNO"] = "";
                    hidDefaultBank.Value = "";
                }
            }
        }
        catch (Exception ex)
        {
            LogWriter.WriteLog("FundAllocation.aspx", "CheckDefaultBank", ex.ToString(), "PG");
        }
    }

    /// <summary>
    /// Rebuilds cmbBankSelection from mapping table 1 for the product chosen in ddlWDFrom. Only
    /// banks returned by stp_WAGetUserBankDetails are kept, and of those only rows with
    /// bWithdrawAllowed true when that column exists. The user's bank template then narrows the
    /// list further. The result, null when no mapping is in Session, replaces Session "BankList"
    /// and is bound under a "Select Bank" item with value "0". CheckDefaultBank runs last.
    /// </summary>
    private void FillBankDropDown()
    {
        try
        {
            cmbBankSelection.Items.Clear();
            ddlBankacct.Items.Clear();

            DataTable dtResult = null;
            string strProductId = "0";

            if ((Session["BankProductMapping"] != null))
            {
                // With no selection SelectedIndex is -1 and this indexer throws, so the error is
                // logged and binding and the default bank step are skipped.
                strProductId = ddlWDFrom.Items[ddlWDFrom.SelectedIndex].Value;
                DataSet dsBankProductMapping = ((DataSet)Session["BankProductMapping"]);
                bool flgProduct = false;

                DataView dv = ((DataTable)Session["ProductMaster"]).DefaultView;
                dv.RowFilter = ("nFromProductId = '" + strProductId + "'");
                dv.ToTable();
                DataView dv1 = dsBankProductMapping.Tables[1].DefaultView;
                string strFilter = string.Empty;
                if (!flgProduct)
                {
                    string strSql = string.Empty;
                    string strBankList = string.Empty;
                    Database db = DatabaseFactory.CreateDatabase(GenericConfigManager.WEBADMIN_CONN_STRING, true);
                    DataSet dsUserBankTemplate = db.ExecuteDataSet("stp_WAGetUserBankDetails", hUserId.Value, hGroupId.Value, "", "", strProductId);

                    if ((dsUserBankTemplate.Tables.Count > 0) && (dsUserBankTemplate.Tables[0].Rows.Count > 0))
                    {
                        foreach (DataRow dr in dsUserBankTemplate.Tables[0].Rows)
                        {
                            if (dsUserBankTemplate.Tables[0].Columns.Contains("bWithdrawAllowed") == true)
                            {
                                // DBNull converts to an empty string, so the length test skips
                                // null values before the cast to bool.
                                if ((dr["bWithdrawAllowed"].ToString().Length > 0) && (((bool)dr["bWithdrawAllowed"]) == true))
                                    strBankList = strBankList + "'" + dr["sBankId"] + "',";
                            }
                            else
                            {
                                strBankList = strBankList + "'" + dr["sBankId"] + "',";
                            }

                        }
                        // The trailing comma is removed, so rows B1 and B2 give "'B1','B2',",
                        // which becomes "'B1','B2'" inside the IN clause.
                        if (strBankList.EndsWith(","))
                            strBankList = strBankList.Remove(strBankList.LastIndexOf(","), 1);
                        strFilter = "sProductId = '" + strProductId + "' and sMasterBankId in (" + strBankList + ")";

                    }
                    else
                    {
                        // With no bank rows for the user, only mapping rows whose product and bank
                        // ids are both empty can pass this filter.
                        strFilter = "sProductId = '' and sMasterBankId in ('')";
                    }
                }
                else
                {
                    strFilter = "sProductId = '" + strProductId + "' and sMasterBankId not in ('ATOMPGDC')";
                }
                if (strFilter.Length > 0)
                {
                    dv1.RowFilter = strFilter;
                }
                dtResult = dv1.ToTable();
                // The template filter runs only when rows remain, so an empty result is bound as
                // it is.
                if (dtResult != null && dtResult.Rows.Count > 0)
                {
                    dtResult = CheckUserBankTemplate(dtResult, "sMasterBankId");
                }
            }
            // Session.Add replaces any earlier "BankList", possibly with null, which
            // CheckDefaultBank treats as no list.
            Session.Add("BankList", dtResult);
            cmbBankSelection.DataSource = dtResult;
            cmbBankSelection.DataTextField = "sBankName";
            cmbBankSelection.DataValueField = "sMasterBankId";
            cmbBankSelection.DataBind();
            ListItem itemNull = new ListItem();
            itemNull.Value = "0";
            itemNull.Text = "Select Bank";
            cmbBankSelection.Items.Insert(0, itemNull);
            cmbBankSelection.SelectedIndex = (0);

            ListItem li = new ListItem();
            li.Value = "0";
            li.Text = "Select Bank Account No";
            ddlBankacct.Items.Clear();
            ddlBankacct.Items.Insert(0, li);
            ddlBankacct.SelectedIndex = (0);
            // strProductId is still "0" here when no mapping was in Session. The call comes after
            // binding so the default bank can be selected among the items just added.
            CheckDefaultBank(strProductId);
        }
        catch (Exception ex)
        {
            LogWriter.WriteLog("FundAllocation.aspx", "FillBankDropDown", ex.ToString(), "PG");
        }
    }
    /// <summary>
    /// Returns true only when the user's ManagerVersion is a key of
    /// MANAGER_VERSION_INTEGRATED_10X_LIST and INTEGRATED_MANAGER_B2 is exactly "ON", compared
    /// case-sensitively. Exceptions are passed up to the caller, whose own catch logs them.
    /// </summary>
    private bool CheckForIntegratedManager(User objUsr)
    {
        bool blnManager = false;
        try
        {
            if (GenericConfigManager.MANAGER_VERSION_INTEGRATED_10X_LIST.ContainsKey(objUsr.ManagerVersion))
            {
                if (ConfigManager.INTEGRATED_MANAGER_B2 == "ON")
                {
                    blnManager = true;
                }
            }
        }
        catch (Exception Ex)
        {
            throw Ex;
        }
        return blnManager;
    }

    /// <summary>
    /// Sends a request through one of two Reports generators, chosen by CheckForIntegratedManager,
    /// and reads its status string. When bCreateFundAllocTable is false, the request is still sent
    /// but its result is ignored. Otherwise "N" and "E" set lblText, and "Y" runs
    /// CreateFundAllocationTable.
    /// </summary>
    private void CreateFundAllocationRequest(bool bCreateFundAllocTable)
    {
        try
        {
            if (objUser == null)
                objUser = SessionManager.GetLoggedinUser;

            string request = "N";
            bool blnIntegrated = CheckForIntegratedManager(objUser);
            if (blnIntegrated)
            {
                int iMarketSegmentId = 2;
                int nMarketSegmentId = 0;
                long lPeriodicity = CommonMethods.GetAllExchangeCombinedPeriodicity(hUserId.Value.Trim(), objUser.ManagerVersion);

                // The user's segments are filtered to the combined periodicity. For example, a
                // periodicity of 5 gives "nPeriodicity = 5", and the first matching row supplies
                // nMarketSegmentId, which stays 0 when no row matches.
                DataView dv = Reports.GetSegmentForMarginReport(objUser.UserInfo.OMConString, hUserId.Value.Trim(), hGroupId.Value.Trim()).DefaultView;
                dv.RowFilter = "nPeriodicity = " + lPeriodicity;
                DataTable dt = dv.ToTable();
                if (dt != null && dt.Rows.Count > 0)
                {
                    nMarketSegmentId = Convert.ToInt32(dt.Rows[0]["nMarketSegmentId"]);
                }

                request = Reports.GenerateRMSQSReqForMarginReport(objUser.UserInfo.OMConString, hUserId.Value.Trim(), hGroupId.Value.Trim(), hDealerCode.Value.Trim(), hGroupCode.Value.Trim(), objUser.UserInfo.RMSMsmqpath, objUser.ManagerVersion, iMarketSegmentId, 7, nMarketSegmentId, 0);
            }
            int messageTypeForFundAlloc = 7;
            // Only one generator runs. request keeps its initial "N" only if the integrated path
            // throws before assignment, and that case goes to the catch anyway.
            if (!blnIntegrated)
                request = Reports.GenerateRMSQSRequest(objUser.UserInfo.OMConString, hUserId.Value.Trim(), hGroupId.Value.Trim(), hDealerCode.Value.Trim(),
                    hGroupCode.Value.Trim(), messageTypeForFundAlloc, objUser.UserInfo.RMSMsmqpath, objUser.ManagerVersion);

            if (bCreateFundAllocTable)
            {
                // The status is compared exactly, so any value other than "N", "E" or "Y" leaves
                // lblText unchanged.
                if (request == "N")
                {
                    lblText.InnerText = "No data found";
                }
                else if (request == "E")
                {
                    lblText.InnerText = "Error occurred while processing the request";
                }
                else if (request == "Y")
                {
                    CreateFundAllocationTable();
                }
            }

        }
        catch (Exception ex)
        {
            LogWriter.WriteLog("FundAllocation.aspx", "CreateFundAllocationRequest", ex.ToString().Trim(), "PG");
        }
    }

    /// <summary>
    /// Runs stp_GenerateClientFundsView for the client and group on the OM connection. When two
    /// result sets come back, the second is taken as the funds table; with one, the first is taken.
    /// A nonzero nErrorCode logs the returned description instead.
    /// </summary>
    protected void CreateFundAllocationTable()
    {
        try
        {
            if (objUser == null)
                objUser = SessionManager.GetLoggedinUser;

            DataFetcher objOMQry = new DataFetcher(objUser.UserInfo.OMConString);
            DataTable dtFundAllocation = new DataTable();
            string sQry = "";
            int nErrorCode = 0;
            string sErrorDesc = "";

            sQry = " Exec stp_GenerateClientFundsView @sClientId = '" + hUserId.Value.Trim().Replace("'", "''") + "', @sGroupId = '" + hGroupId.Value.Trim().Replace("'", "''") + "'";

            DataSet dsResults = objOMQry.ExecuteDataSet(sQry, ref nErrorCode, ref sErrorDesc);

            // With zero or more than two result tables, dtFundAllocation stays the empty table
            // created above.
            if (dsResults.Tables.Count == 1)
                dtFundAllocation = dsResults.Tables[0];
            else if (dsResults.Tables.Count == 2)
                dtFundAllocation = dsResults.Tables[1];

            if (nErrorCode == 0)
            {
                dtFundAllocation.Dispose();
            }
            else
            {
                LogWriter.WriteLog("FundAllocation.aspx", "CreateFundAllocationTable", sErrorDesc.Trim(), "PG");
            }
        }
        catch (Exception ex)
        {
            LogWriter.WriteLog("FundAllocation.aspx", "CreateFundAllocationTable", ex.ToString(), "PG");
        }
    }

    protected void CreateFundAllocationTable(long nPeriodicity)
    {
        try
        {
            if (objUser == null)
                objUser = SessionManager.GetLoggedinUser;

            DataFetcher objOMQry = new DataFetcher(objUser.UserInfo.OMConString);
            DataTable dtFundAllocation = new DataTable();
            string sQry;
            int nErrorCode = 0;
            string sErrorDesc = "";

            sQry = " Exec stp_GenerateClientFundsView @sClientId = '" + hUserId.Value.Trim().Replace("'", "''") + "', @sGroupId = '" + hGroupId.Value.Trim().Replace("'", "''") + "',@nSQLService = 0, @nPeriodicity = " + nPeriodicity;

            DataSet dsResults = objOMQry.ExecuteDataSet(sQry, ref nErrorCode, ref sErrorDesc);

            if (dsResults.Tables.Count == 1)
                dtFundAllocation = dsResults.Tables[0];
            else if (dsResults.Tables.Count == 2)
                dtFundAllocation = dsResults.Tables[1];

            if (nErrorCode == 0)
            {
                dtFundAllocation.Dispose();
            }
            else
            {
                LogWriter.WriteLog("FundAllocation.aspx", "CreateFundAllocationTable", sErrorDesc.Trim(), "PG");
            }
        }
        catch (Exception ex)
        {
            LogWriter.WriteLog("FundAllocation.aspx", "CreateFundAllocationTable", ex.ToString(), "PG");
        }
    }

    /// <summary>
    /// Header cells are translated through ResourceManager. In data rows the first three cells are
    /// bold, and the label in cell 1 decides both the formatting and any balance update. "For
    /// Trading" saves cell 4 with product code 2 and cell 3 with code 3. "For Transfer to
    /// MF/IPO/Withdrawal" shows the balance after the reserve but saves the unreduced balance with
    /// code 1. Any failure shows a red message and calls EnableDisableControls('P').
    /// </summary>
    protected void gvFundAllocation_RowDataBound(object sender, GridViewRowEventArgs e)
    {

        try
        {
            if (e.Row.RowType == DataControlRowType.Header)
            {
                for (int i = 0; i < e.Row.Cells.Count; i++)
                {
                    string resourcename = ResourceManager.GetCultureSpecificNames(e.Row.Cells[i].Text);
                    e.Row.Cells[i].Text = resourcename;
                }
            }

            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                e.Row.Cells[0].Style.Add("font-weight", "bold");
                e.Row.Cells[1].Style.Add("font-weight", "bold");
                e.Row.Cells[2].Style.Add("font-weight", "bold");

                if (e.Row.Cells[1].Text.Trim() == "For Trading")
                {
                    // An empty cell counts as 0, so an update is still sent with an amount of 0.
                    double iMFAmt = 0, iIPOAmt = 0;
                    if (e.Row.Cells[4].Text.Trim() != "")
                    {
                        iMFAmt = Convert.ToDouble(e.Row.Cells[4].Text.Trim());
                    }
                    iMFAmt *= 100; //to convert to paise
                    if (!UpdateTradingBalance(iMFAmt, 2))
                    {
                        EnableDisableControls('P');
                        lblMessage.Style.Add("color", "red");
                        lblMessage.Text = "Error updating MutualFund Balance";
                    }
                    else
                    {
                        lblMessage.Text = "";
                        EnableDisableControls('E');
                    }

                    if (e.Row.Cells[3].Text.Trim() != "")
                    {
                        iIPOAmt = Convert.ToDouble(e.Row.Cells[3].Text.Trim());
                    }
                    iIPOAmt *= 100;  //to convert to paise
                    if (!UpdateTradingBalance(iIPOAmt, 3))
                    {
                        EnableDisableControls('P');
                        lblMessage.Style.Add("color", "red");
                        lblMessage.Text = "Error updating IPO Balance";
                    }
                    else if (lblMessage.Text == "")
                    {
                        lblMessage.Text = "";
                        EnableDisableControls('E');
                    }
                }
                if (e.Row.Cells[1].Text.Trim() == "For Transfer to MF/IPO/Withdrawal")
                {
                    double flTradingBalance = 0;
                    if (e.Row.Cells[2].Text.Trim() != "")
                    {
                        flTradingBalance = Convert.ToDouble(e.Row.Cells[2].Text.Trim());
                    }
                    // The displayed amount has the reserve removed, but the saved amount is the
                    // original cell value. For example, 1000.00 with a 10% reserve and an absolute
                    // reserve of 50 shows 900.00 in cells 2 and 5 and saves 100000 paise.
                    double dbl =  GetTradingReserveBalaceAmount(flTradingBalance);
                    e.Row.Cells[2].Text = dbl.ToString("0.00");
                    e.Row.Cells[5].Text = dbl.ToString("0.00");
                    dbl = flTradingBalance * 100; //to convert to paise
                    dbl = Convert.ToDouble(FT.TradingBL.CommonMethods.FormatNumber(dbl, 2));
                    if (!UpdateTradingBalance(dbl, 1))
                    {
                        EnableDisableControls('P');
                        lblMessage.Style.Add("color", "red");
                        lblMessage.Text = "Error updating Trading Balance";
                    }
                    else
                    {
                        lblMessage.Text = "";
                        EnableDisableControls('E');
                    }
                    flTradingBalance = 0;
                }
                else if (e.Row.Cells[1].Text.Trim() == "Available Balance" || e.Row.Cells[1].Text.Trim() == "For Trading")
                {

                }
                else if (e.Row.Cells[1].Text.Trim() == "Deposit")
                {
                    // Deposit rows blank cell 0 and colour cells 1 to 5. ADD rows keep their cell
                    // 0 text and colour all six cells. Every other label gets the less colour.
                    e.Row.Cells[0].Text = "&nbsp;";
                    e.Row.Cells[1].Style.Add("color", PGConfigManager.FUNDSVIEW_ADD_COLOR);
                    e.Row.Cells[2].Style.Add("color", PGConfigManager.FUNDSVIEW_ADD_COLOR);
                    e.Row.Cells[3].Style.Add("color", PGConfigManager.FUNDSVIEW_ADD_COLOR);
                    e.Row.Cells[4].Style.Add("color", PGConfigManager.FUNDSVIEW_ADD_COLOR);
                    e.Row.Cells[5].Style.Add("color", PGConfigManager.FUNDSVIEW_ADD_COLOR);
                }
                else if (e.Row.Cells[0].Text.Trim() == "ADD")
                {
                    e.Row.Cells[0].Style.Add("color", PGConfigManager.FUNDSVIEW_ADD_COLOR);
                    e.Row.Cells[1].Style.Add("color", PGConfigManager.FUNDSVIEW_ADD_COLOR);
                    e.Row.Cells[2].Style.Add("color", PGConfigManager.FUNDSVIEW_ADD_COLOR);
                    e.Row.Cells[3].Style.Add("color", PGConfigManager.FUNDSVIEW_ADD_COLOR);
                    e.Row.Cells[4].Style.Add("color", PGConfigManager.FUNDSVIEW_ADD_COLOR);
                    e.Row.Cells[5].Style.Add("color", PGConfigManager.FUNDSVIEW_ADD_COLOR);
                }
                else
                {
                    e.Row.Cells[0].Style.Add("color", PGConfigManager.FUNDSVIEW_LESS_COLOR);
                    e.Row.Cells[1].Style.Add("color", PGConfigManager.FUNDSVIEW_LESS_COLOR);
                    e.Row.Cells[2].Style.Add("color", PGConfigManager.FUNDSVIEW_LESS_COLOR);
                    e.Row.Cells[3].Style.Add("color", PGConfigManager.FUNDSVIEW_LESS_COLOR);
                    e.Row.Cells[4].Style.Add("color", PGConfigManager.FUNDSVIEW_LESS_COLOR);
                    e.Row.Cells[5].Style.Add("color", PGConfigManager.FUNDSVIEW_LESS_COLOR);
                }
                // Each of these labels replaces cells 3 and 4 with "NA". The checks are
                // independent ifs, so they also apply to rows that took a branch above.
                if (e.Row.Cells[1].Text.Trim() == "Adhoc Deposit")
                {
                    e.Row.Cells[3].Text = "NA";
                    e.Row.Cells[4].Text = "NA";
                }
                if (e.Row.Cells[1].Text.Trim() == "Collateral Deposit")
                {
                    e.Row.Cells[3].Text = "NA";
                    e.Row.Cells[4].Text = "NA";
                }
                if (e.Row.Cells[1].Text.Trim() == "Credit For Sale Deposit")
                {
                    e.Row.Cells[3].Text = "NA";
                    e.Row.Cells[4].Text = "NA";
                }
                if (e.Row.Cells[1].Text.Trim() == "Margin")
                {
                    e.Row.Cells[3].Text = "NA";
                    e.Row.Cells[4].Text = "NA";
                }
                if (e.Row.Cells[1].Text.Trim() == "Booked Profit/Loss")
                {
                    e.Row.Cells[3].Text = "NA";
                    e.Row.Cells[4].Text = "NA";
                }
                if (e.Row.Cells[1].Text.Trim() == "Mark to Market Profit/Loss")
                {
                    e.Row.Cells[3].Text = "NA";
                    e.Row.Cells[4].Text = "NA";
                }
                if (e.Row.Cells[1].Text.Trim() == "Available Balance")
                {
                    // Available Balance rows keep only the columns 0 and 1 text.
                    e.Row.Cells[2].Text = "";
                    e.Row.Cells[3].Text = "";
                    e.Row.Cells[4].Text = "";
                    e.Row.Cells[5].Text = "";
                }
                if (e.Row.Cells[1].Text.Trim() == "Total Utilization")
                {
                    e.Row.Cells[3].Text = "NA";
                    e.Row.Cells[4].Text = "NA";
                }
                if (e.Row.Cells[1].Text.Trim() == "For Transfer to MF/IPO/Withdrawal")
                {
                    e.Row.Cells[3].Text = "NA";
                    e.Row.Cells[4].Text = "NA";
                }
                // Translation runs after all replacements, so "NA" and the reformatted amounts are
                // also passed through GetCultureSpecificNames.
                for (int i = 0; i < e.Row.Cells.Count; i++)
                {
                    string resourcename = ResourceManager.GetCultureSpecificNames(e.Row.Cells[i].Text);
                    e.Row.Cells[i].Text = resourcename;
                }
            }
        }
        catch (Exception ex)
        {
            LogWriter.WriteLog("FundAllocation.aspx", "gvFundAllocation_RowDataBound", ex.ToString(), "PG");
        }
    }

    /// <summary>
    /// Subtracts the larger of two reserves from the balance and floors the result at 0. One
    /// reserve is a percentage of the balance, the other an absolute amount, and each setting
    /// counts as 0 when empty. With 10% and 50: 1000 gives 900, 300 gives 250 because 30 is less
    /// than 50, and 40 gives 0. The absolute setting must parse as an integer, and a non-numeric
    /// setting throws to the caller's catch.
    /// </summary>
    private double GetTradingReserveBalaceAmount(double dblTradingBalanceAmt)
    {
        string strReserveBlockFromAllocationFundSettingsPercentage = ConfigManager.RESERVE_BLOCK_FROM_ALLOCATION_FUND_SETTINGS_PERCENTAGE.Trim();
        string strReserveBlockFromAllocationFundSettingsAbsolute = ConfigManager.RESERVE_BLOCK_FROM_ALLOCATION_FUND_SETTINGS_ABSOLUTE.Trim();
        double dblRBBFAFSPer = 0.00;
        int iRBBFAFSAbs = 0;
        double flResBalance = 0.00;

        double dblTBA = Convert.ToDouble(dblTradingBalanceAmt.ToString().Trim());

        if (strReserveBlockFromAllocationFundSettingsPercentage.Length != 0)
        {
            dblRBBFAFSPer = Convert.ToDouble(strReserveBlockFromAllocationFundSettingsPercentage);
            flResBalance = (dblRBBFAFSPer) * (dblTBA) / 100;
        }
        if (strReserveBlockFromAllocationFundSettingsAbsolute.Length != 0)
        {
            iRBBFAFSAbs = Convert.ToInt32(strReserveBlockFromAllocationFundSettingsAbsolute);
        }

        // When the two reserves are equal, the absolute amount is subtracted, which gives the same
        // result.
        if (flResBalance > iRBBFAFSAbs)
        {
            dblTBA -= flResBalance;
        }
        else
        {
            dblTBA -= iRBBFAFSAbs;
        }

        if (dblTBA < 0)
        {
            dblTBA = 0.00;
        }
        return dblTBA;
    }

    /// <summary>
    /// Runs stp_PGUpdateTradingBalance with the product code, client id, amount and group id on the
    /// PGWDB connection. For an OdinUser it runs the same statement again on the OM connection. It
    /// returns true only when every statement it ran reported error 0, and any exception returns
    /// false after logging.
    /// </summary>
    protected bool UpdateTradingBalance(double dblBalanceAmt, int iProductCode)
    {
        bool blnUpdateTradingBal = false;
        try
        {
            string strSqlUpdTradingBalance = "";
            int iErrorNo = 0;
            string strErrorMsg = "";
            // For example, code 1, client "A1", amount 100000 and group "G" build "Exec
            // stp_PGUpdateTradingBalance 1,'A1', 100000, 'G'".
            strSqlUpdTradingBalance = "Exec stp_PGUpdateTradingBalance " + iProductCode + ",'" + hUserId.Value.Trim().Replace("'", "''") + "', " + dblBalanceAmt + ", '" + hGroupId.Value.Trim().Replace("'", "''") + "'";
            if (objUser == null)
                objUser = SessionManager.GetLoggedinUser;
            DataFetcher objTradingQry = new DataFetcher(objUser.UserInfo.PGWDBConString);
            if (objUser == null)
                objUser = SessionManager.GetLoggedinUser;
            objTradingQry.ExecuteQuery(strSqlUpdTradingBalance, ref iErrorNo, ref strErrorMsg);
            objTradingQry.CloseConnection();
            if (iErrorNo == 0)
            {
                blnUpdateTradingBal = true;
            }
            else
            {
                blnUpdateTradingBal = false;
                LogWriter.WriteLog("FundAllocation.aspx", "UpdateTradingBalance", strErrorMsg.Trim(), "PG");
            }
            // The second update runs even if the first failed. iErrorNo and strErrorMsg are
            // overwritten by this call, and the result stays false whenever the first update
            // failed.
            if (objUser.OdinUser)
            {
                DataFetcher objTradingQryOdin = new DataFetcher(objUser.UserInfo.OMConString);
                objTradingQryOdin.ExecuteQuery(strSqlUpdTradingBalance, ref iErrorNo, ref strErrorMsg);
                objTradingQryOdin.CloseConnection();
                if (iErrorNo == 0 && blnUpdateTradingBal)
                {
                    blnUpdateTradingBal = true;
                }
                else
                {
                    blnUpdateTradingBal = false;
                    LogWriter.WriteLog("FundAllocation.aspx", "UpdateTradingBalance", strErrorMsg.Trim(), "PG");
                }
            }

        }
        catch (Exception ex)
        {
            blnUpdateTradingBal = false;
            LogWriter.WriteLog("FundAllocation.aspx", "UpdateTradingBalance", ex.ToString(), "PG");
        }
        return blnUpdateTradingBal;
    }
    #endregion
}
