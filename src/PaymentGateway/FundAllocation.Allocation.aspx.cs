/*
 * Code-behind for a page where a signed-in user either moves funds between products or withdraws
 * funds, switched by the radAllocateWithdraw radio list. AllocateWithdraw shows one panel and
 * hides the other, loads that mode's disclaimer, fills the first product list and rebuilds the
 * product balance grid. Choosing a source product loads its balance and the list of allowed
 * targets; choosing a target loads the target's balance. GetBalanceAmount turns stored procedure
 * rows into the smallest balance across the product's mapped periodicities, then subtracts a
 * configured reserve for most products. The handlers share the logged-in user object and the
 * strAvailMoveFromBalance and strAvailMoveToBalance fields, and each one logs its exceptions
 * instead of rethrowing them.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using FT;
using FT.TradingBL;
using FT.GenericBL;
using FT.PaymentGateway;
using System.Collections;
using System.Collections.Generic;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Text;
using FT.PGBL;
using System.Web.SessionState;
using System.Data;
using GenericDBManipulation;

/// <summary>
/// Purpose         :   To give the user permission to move the funds between products.
/// Desc            :   To provide for Withdrawal of fund for RMS e-trader
/// </summary>
public partial class PaymentGateway_FundAllocation : BasePage, IRequiresSessionState
{
    /// <summary>
    /// Datatable binding
    /// </summary>
    protected void gvProductBalance_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        try
        {
            // Header, data and footer rows get their first cell hidden, so that column's value is
            // rendered but not shown; pager and empty-data rows have a different cell layout and
            // are left alone.
            if (e.Row.RowType != DataControlRowType.Pager && e.Row.RowType != DataControlRowType.EmptyDataRow)
            {
                e.Row.Cells[0].Style.Add("display", "none");
            }
        }
        catch (Exception Ex)
        {
            LogWriter.WriteLog("FundAllocation.aspx", "gvProductBalance_RowDataBound", Ex.ToString(), "PG");
        }
    }

    /// <summary>
    /// A change of radio selection rebuilds the whole page state through AllocateWithdraw, so the
    /// two modes never share leftover inputs.
    /// </summary>
    protected void radAllocateWithdraw_SelectionChanges(object sender, EventArgs e)
    {
        AllocateWithdraw();
    }

    private void AllocateWithdraw()
    {
        // The submit button and downtime label are reset first because only the withdrawal branch
        // may disable them again; without this reset, a downtime block from an earlier withdrawal
        // view would persist.
        btnWDSubmit.Disabled = false;
        this.lblPGDOWNMsg.Visible = false;
        // Item 0 is the allocate option; any other selection falls through to the withdrawal
        // setup.
        if (radAllocateWithdraw.Items[0].Selected)
        {
            try
            {
                dvAllocateFund.Visible = true;
                dvWithdrawFund.Visible = false;
                gvProductBalance.Style.Add("display", "");
                HtmlGenericControl CustArea11 = null;
                HtmlGenericControl CustArea12 = null;
                if (this.FindControl("CustArea12Withdrawal") != null)
                {
                    CustArea12 = ((HtmlGenericControl)this.FindControl("CustArea12Withdrawal"));
                    CustArea12.Visible = false;
                }

                if (this.FindControl("CustArea11Alloc") != null)
                {
                    // The disclaimer text is read from the second column of the first returned
                    // row; with no rows the allocate area keeps its previous content and
                    // visibility.
                    DataTable dt = FT.GenericBL.GenericMethods.GetDisclaimerDetails("FundAllocation");
                    if (dt.Rows.Count >= 1)
                    {
                        string strText = dt.Rows[0][1].ToString();
                        CustArea11 = ((HtmlGenericControl)this.FindControl("CustArea11Alloc"));
                        CustArea11.InnerHtml = strText;
                        CustArea11.Visible = true;
                    }
                }
                FillMoveFromCombo();
                ddlMoveTo.Items.Clear();
                System.Web.UI.WebControls.ListItem _Item = new System.Web.UI.WebControls.ListItem();
                _Item.Value = "0";
                _Item.Text = "Select";
                ddlMoveTo.Items.Insert(0, _Item);
                // Each chained assignment resets both the shared balance field and its label to
                // "0.00", so no balance from an earlier selection survives a mode switch.
                lblFromBalance.Text = strAvailMoveFromBalance = "0.00";
                lblToBalance.Text = strAvailMoveToBalance = "0.00";
                txtAllocAmount.Text = "";
                lblMessage.Text = "";
                ddlMoveFrom.Focus();
                // The grid is rebuilt with argument 1 in allocate mode and 2 in withdrawal mode.
                CreateProductBalanceTable(1);
                mnuProdPeriod.FindItem("1").Selectable = true;
                mnuProdPeriod.FindItem("1").Enabled = true;
                tblPeriodicity.Style.Add("display", "");
            }
            catch (Exception Ex)
            {
                // Errors in both branches are logged under the names of the button handlers rather
                // than this method's name.
                LogWriter.WriteLog("FundAllocation.aspx", "btnAllocateFunds_Click", Ex.ToString(), "PG");
            }
        }
        else
        {
            try
            {
                dvAllocateFund.Visible = false;
                dvWithdrawFund.Visible = true;
                gvProductBalance.Style.Add("display", "");
                lblMessage.Text = "";
                HtmlGenericControl CustArea11 = null;
                HtmlGenericControl CustArea12 = null;
                if (this.FindControl("CustArea11Alloc") != null)
                {
                    CustArea11 = ((HtmlGenericControl)this.FindControl("CustArea11Alloc"));
                    CustArea11.Visible = false;
                }

                if (this.FindControl("CustArea12Withdrawal") != null)
                {
                    DataTable dt = FT.GenericBL.GenericMethods.GetDisclaimerDetails("FundWithdrawal");
                    if (dt.Rows.Count >= 1)
                    {
                        string strText = dt.Rows[0][1].ToString();
                        CustArea12 = ((HtmlGenericControl)this.FindControl("CustArea12Withdrawal"));
                        CustArea12.InnerHtml = strText;
                        CustArea12.Visible = true;
                    }
                }
                FillWithdrawFromCombo();
                txtWDAmount.Text = "";
                ddlWDFrom.Focus();
                CreateProductBalanceTable(2);
                // Periodicity menu item "1" and the periodicity table are usable only in allocate
                // mode; allocate mode turns them back on.
                mnuProdPeriod.FindItem("1").Selectable = false;
                mnuProdPeriod.FindItem("1").Enabled = false;
                tblPeriodicity.Style.Add("display", "none");

                // When the payment gateway reports downtime, its message is shown in red and
                // withdrawal submission is blocked. An empty result or any IsDownTime value other
                // than "true" (case-insensitive) leaves submission enabled.
                DataTable dtPGDownTime = PGCommonMethods.GetPGDownTime();
                if (dtPGDownTime.Rows.Count > 0)
                {
                    if (Convert.ToString(dtPGDownTime.Rows[0]["IsDownTime"]).ToLower() == "true")
                    {
                        this.lblPGDOWNMsg.Visible = true;
                        btnWDSubmit.Disabled = true;
                        this.lblPGDOWNMsg.Text = Convert.ToString(dtPGDownTime.Rows[0]["PGDowntimeMsg"]);
                        lblPGDOWNMsg.ForeColor = System.Drawing.Color.Red;
                    }
                }
            }

            catch (Exception Ex)
            {
                LogWriter.WriteLog("FundAllocation.aspx", "btnWithdrawFunds_Click", Ex.ToString(), "PG");
            }

        }
    }

    /// <summary>
    /// Initializing
    /// </summary>
    protected void btnAllocateFunds_Click(object sender, EventArgs e)
    {
        try
        {
            // This handler prepares the allocate panel and then calls AllocateWithdraw, which sets
            // everything up again according to radAllocateWithdraw. The final panel shown
            // therefore follows the radio selection, not this button.
            dvAllocateFund.Visible = true;
            dvWithdrawFund.Visible = false;
            gvProductBalance.Style.Add("display", "");
            lblMessage.Text = "";
            HtmlGenericControl CustArea11 = null;
            HtmlGenericControl CustArea12 = null;

            if (this.FindControl("CustArea12Withdrawal") != null)
            {
                CustArea12 = ((HtmlGenericControl)this.FindControl("CustArea12Withdrawal"));
                CustArea12.Visible = false;
            }

            if (this.FindControl("CustArea11Alloc") != null)
            {
                DataTable dt = FT.GenericBL.GenericMethods.GetDisclaimerDetails("FundAllocation");
                if (dt.Rows.Count >= 1)
                {
                    string strText = dt.Rows[0][1].ToString();
                    CustArea11 = ((HtmlGenericControl)this.FindControl("CustArea11Alloc"));
                    CustArea11.InnerHtml = strText;
                    CustArea11.Visible = true;
                }
            }

            FillMoveFromCombo();
            ddlMoveTo.Items.Clear();
            System.Web.UI.WebControls.ListItem _Item = new System.Web.UI.WebControls.ListItem();
            _Item.Value = "0";
            _Item.Text = "Select";
            ddlMoveTo.Items.Insert(0, _Item);
            lblFromBalance.Text = strAvailMoveFromBalance = "0.00";
            lblToBalance.Text = strAvailMoveToBalance = "0.00";

            txtAllocAmount.Text = "";
            ddlMoveFrom.Focus();
            lblMessage.Text = "";
            AllocateWithdraw();
        }
        catch (Exception Ex)
        {
            LogWriter.WriteLog("FundAllocation.aspx", "btnAllocateFunds_Click", Ex.ToString(), "PG");
        }
    }

    /// <summary>
    /// Fill the MoveFrom combo
    /// </summary>
    private void FillMoveFromCombo()
    {
        // Fills ddlMoveFrom with source products from stp_GetFromProductMaster, removing products
        // 7 and 8 according to the user's allowed products. A "Select" item with value "0" is
        // always placed first, even when nothing was bound.
        try
        {
            // objUser is loaded from the session only when it has not been set yet; later handlers
            // rely on it being filled here or by GetBalanceAmount.
            if (objUser == null)
            {
                objUser = FT.SessionManager.GetLoggedinUser;
            }

            DataTable dtMoveFrom = null;

            DataFetcher _objDataFetcher = new DataFetcher(objUser.UserInfo.PGWDBConString);
            DataTable dtTemp = new DataTable();
            string strQuery = "";
            int intErrorNo = 0;
            string strErrorDesc = "";
            string strPeriodicity = "A";
            // The procedure is called with periodicity "A".
            strQuery = "Exec stp_GetFromProductMaster '" + strPeriodicity + "' ";
            dtTemp = _objDataFetcher.ExecuteTable(strQuery, ref intErrorNo, ref strErrorDesc, 0);
            _objDataFetcher.CloseConnection();

            // With no allowed products, nothing is bound, and only the "Select" item is added on
            // top of whatever the list already holds.
            if (objUser.ProductsAllowed.Count > 0)
            {
                StringBuilder builder = new StringBuilder();

                IEnumerator _IEnumProds = objUser.ProductsAllowed.Keys.GetEnumerator();
                bool blnProd3 = false;
                bool blnProd2 = false;
                while (_IEnumProds.MoveNext())
                {
                    // Key "2" counts only when RTA-direct-transfer-only mode is off. Key "3"
                    // counts in any mode.
                    if (_IEnumProds.Current.ToString() == "2" && !MFConfigManager.IS_ONLY_RTA_DIRECT_TRANSFER_MODE)
                    {
                        blnProd2 = true;
                    }
                    else if (_IEnumProds.Current.ToString() == "3")
                    {
                        blnProd3 = true;
                    }

                    // The loop stops early once both flags are set, since nothing later can change
                    // the outcome.
                    if (blnProd3)
                    {
                        if (blnProd2)
                        {
                            break;
                        }
                    }
                }

                // A missing "2" excludes product 8, and a missing "3" excludes product 7. For
                // example, allowed keys {1, 3} exclude only 8, and keys {1} exclude both. When
                // both flags are set, the list holds -1, which keeps the filter valid while
                // excluding no real product id.
                if (!blnProd2 && !blnProd3)
                {
                    builder.Append(string.Format("{0},{1},", "7", "8"));
                }
                else if (!blnProd2)
                {
                    builder.Append(string.Format("{0},", "8"));
                }
                else if (!blnProd3)
                {
                    builder.Append(string.Format("{0},", "7"));
                }
                else
                {
                    builder.Append(string.Format("{0},", -1));
                }


                // The trailing comma is dropped and the expression is wrapped, so "7,8," becomes
                // "nFromProductId  not in (7,8)" for DataTable.Select.
                builder.Remove(builder.Length - 1, 1);
                builder.Append(")");
                builder.Insert(0, "nFromProductId  not in (");
                IEnumerator i = dtTemp.Select(builder.ToString()).GetEnumerator();

                if (dtMoveFrom == null)
                {
                    dtMoveFrom = new DataTable();
                }
                // Clone copies only the schema; the selected rows are added as value arrays
                // because a DataRow cannot belong to two tables.
                dtMoveFrom = dtTemp.Clone();
                while (i.MoveNext())
                {
                    DataRow dr = (DataRow)i.Current;
                    dtMoveFrom.Rows.Add(dr.ItemArray);
                }


                if (dtMoveFrom != null)
                {
                    ddlMoveFrom.DataValueField = "nFromProductId";
                    ddlMoveFrom.DataTextField = "sProductName";
                    ddlMoveFrom.DataSource = dtMoveFrom;
                    ddlMoveFrom.DataBind();
                    dtMoveFrom.Dispose();
                    dtTemp.Dispose();
                }
                else
                {
                    ErrorLog.WriteLog("FundsView.aspx", "FillMoveFromCombo", "error in executing STP");
                }
            }

            // Value "0" marks "no product chosen"; ddlMoveFrom_SelectedIndexChanged tests for
            // exactly this value.
            System.Web.UI.WebControls.ListItem item = new System.Web.UI.WebControls.ListItem();
            item.Value = "0";
            item.Text = "Select";
            ddlMoveFrom.Items.Insert(0, item);
        }
        catch (Exception ex)
        {
            LogWriter.WriteLog("FundAllocation.aspx", "FillMoveFromCombo", ex.ToString(), "PG");
        }
    }

    /// <summary>
    /// Retrieve the balance
    /// </summary>
    private double GetBalanceAmount(int intProductId, string strBckOffAmt = "-1")
    {
        // Returns the usable balance for a product. First it collects the product's mapped
        // periodicity ids from stp_GetMappedPeriodicity. Then it reads balance rows, either from
        // an RMS procedure (or its cached session copy) or, for products 7 and 8, from a separate
        // payment-gateway procedure. It keeps the smallest balance among rows whose nPeriodicity
        // is in the list. On any exception the balance becomes 0.
        double retAmount = 0;
        string strPeriodisity = string.Empty;

        try
        {
            string TradingMessage = "";
            if (objUser == null)
            {
                objUser = FT.SessionManager.GetLoggedinUser;
            }

            Database _objsqldb = null;

            _objsqldb = DatabaseFactory.CreateDatabase(GenericConfigManager.PG_CONN_STRING, true);
            // The procedure takes the product id and the user's ManagerVersion, and each returned
            // nPGPeriodicityId is appended with a trailing comma.
            DataSet dsPeriodicity = _objsqldb.ExecuteDataSet("stp_GetMappedPeriodicity",
                                       new object[2] { intProductId, objUser.ManagerVersion });

            if (dsPeriodicity != null)
            {
                for (int i = 0; i < dsPeriodicity.Tables[0].Rows.Count; i++)
                {
                    strPeriodisity = strPeriodisity + dsPeriodicity.Tables[0].Rows[i]["nPGPeriodicityId"] + ",";
                }
            }
            DataSet dsAvailableCash = null;
            // For example, "1,4," becomes "1,4". With no mapped periodicities the list becomes
            // "0", so the later filter only matches rows whose periodicity is 0.
            strPeriodisity = !string.IsNullOrEmpty(strPeriodisity) && strPeriodisity.Length > 0 ? strPeriodisity.Remove(strPeriodisity.Length - 1) : "0";
            if (intProductId != 7 && intProductId != 8)
            {
                // A non-empty dataset already stored in the session under
                // "RMSBasedFundsViewForAll" is reused instead of querying the order-management
                // database again.
                if (this.Session["RMSBasedFundsViewForAll"] != null && Convert.ToString(this.Session["RMSBasedFundsViewForAll"]) != "")
                {
                    dsAvailableCash = (DataSet)this.Session["RMSBasedFundsViewForAll"];
                }
                else
                {
                    _objsqldb = DatabaseFactory.CreateDatabase(objUser.UserInfo.OMConString, true);
                    dsAvailableCash = _objsqldb.ExecuteDataSet("stp_RMSBasedFundsViewForAll", new object[5] { objUser.UserId, objUser.GroupId, 0, -1, strBckOffAmt });
                }
            }
            else
            {
                _objsqldb = DatabaseFactory.CreateDatabase(GenericConfigManager.PG_CONN_STRING, true);
                dsAvailableCash = _objsqldb.ExecuteDataSet("stp_PGGetAvailableProductBalanceForMFIPO", new object[3] { objUser.UserId, objUser.GroupId, intProductId });
                // For products 7 and 8, the periodicity filter is the product id itself, replacing
                // the mapped list.
                strPeriodisity = intProductId.ToString();
            }

            if (dsAvailableCash != null && dsAvailableCash.Tables[0].Rows.Count > 0)
            {
                // The second column of the matching rows holds the amount, and the minimum wins.
                // Rows of 5000 and 3200 give 3200. If no row matches, the result stays 0.
                DataRow[] objRow = dsAvailableCash.Tables[0].Select("nPeriodicity in (" + strPeriodisity + ")");
                if (objRow.Length > 0)
                {
                    retAmount = Convert.ToDouble(objRow[0][1]);
                }
                for (int i = 0; i < objRow.Length; i++)
                {
                    if (retAmount > Convert.ToDouble(objRow[i][1]))
                    {
                        retAmount = Convert.ToDouble(objRow[i][1]);
                    }
                }
            }
            else
            {
                retAmount = 0;
                LogWriter.WriteLog("FundAllocation.aspx", "GetBalanceAmount", TradingMessage.Trim(), "PG");
            }
            dsAvailableCash.Dispose();
        }
        catch (Exception ex)
        {
            retAmount = 0;
            LogWriter.WriteLog("FundAllocation.aspx", "GetBalanceAmount", ex.ToString(), "PG");
        }

        // The reserve is applied outside the try block, so it also runs after a failure; a zero
        // balance then stays 0 because the reserve result never drops below 0.
        if (intProductId != 7 && intProductId != 8)
        {
            retAmount = Convert.ToDouble(TradingReserveBlockBalance(retAmount).ResponseObject);
        }
        return retAmount;
    }

    private GenericResponse TradingReserveBlockBalance(double TradingAvaliableFund)
    {
        // Subtracts the larger of two configured reserves from the available amount: a percentage
        // of it or a fixed absolute sum. For example, with 10000 available, 5 percent and a fixed
        // 1000, the percentage gives 500, so 1000 is taken and the result is "9000.00".
        GenericResponse _objGenericResponse = new GenericResponse();
        string TradingPercent = ConfigManager.RESERVE_BLOCK_FROM_ALLOCATION_FUND_SETTINGS_PERCENTAGE.Trim();
        string TradingFixedAmt = ConfigManager.RESERVE_BLOCK_FROM_ALLOCATION_FUND_SETTINGS_ABSOLUTE.Trim();

        double TradingBalPercentRecd = 0;
        int TradingBalAmtRecd = 0;
        double TradingBalPercent = 0;
        double TradingAvaliableAmt = TradingAvaliableFund;

        // An empty percentage setting leaves the percentage reserve at 0, and an empty absolute
        // setting leaves the fixed reserve at 0; with both empty the amount passes through
        // unchanged.
        if (TradingPercent.Length != 0)
        {
            TradingBalPercentRecd = Convert.ToDouble(TradingPercent);
            TradingBalPercent = ((TradingBalPercentRecd * TradingAvaliableAmt) / 100);
        }
        if (TradingFixedAmt.Length != 0)
        {
            TradingBalAmtRecd = Convert.ToInt32(TradingFixedAmt);
        }
        // If the two reserves are equal, the fixed amount is subtracted, which gives the same
        // result.
        if (TradingBalPercent > TradingBalAmtRecd)
        {
            TradingAvaliableAmt = TradingAvaliableAmt - TradingBalPercent;
        }
        else
        {
            TradingAvaliableAmt = TradingAvaliableAmt - TradingBalAmtRecd;
        }
        // The result never goes below zero. For example, 300 available with a fixed reserve of
        // 1000 gives 0.
        if (TradingAvaliableAmt < 0)
        {
            TradingAvaliableAmt = 0;
        }
        // The amount is returned as a two-decimal string, and GetBalanceAmount converts it back to
        // a double.
        _objGenericResponse.ResponseObject = TradingAvaliableAmt.ToString("0.00");
        return _objGenericResponse;
    }

    /// <summary>
    /// Combo change event
    /// </summary>
    protected void ddlMoveFrom_SelectedIndexChanged(object sender, EventArgs e)
    {
        try
        {
            DataTable dtMoveTo = new DataTable();
            // Value "0" is the "Select" placeholder; choosing it resets both balances and the
            // target list instead of querying anything.
            if (ddlMoveFrom.SelectedValue.Trim() != "0")
            {
                double dblAmount = GetBalanceAmount(Convert.ToInt32(ddlMoveFrom.SelectedValue), true);

                // With the "INDIAN" format, the strFormatter pattern is applied together with the
                // info format provider; otherwise only the pattern is used.
                if (strFormat == "INDIAN")
                {
                    strAvailMoveFromBalance = dblAmount.ToString(strFormatter, info);
                    lblFromBalance.Text = strAvailMoveFromBalance;
                }
                else
                {
                    strAvailMoveFromBalance = dblAmount.ToString(strFormatter);
                    lblFromBalance.Text = strAvailMoveFromBalance;
                }
                ddlMoveTo.Items.Clear();

                string strQuery = "";
                int intErrorNo = 0;
                string strErrorDesc = "";
                if (objUser == null)
                {
                    objUser = FT.SessionManager.GetLoggedinUser;
                }
                DataFetcher _objDataFetcher = new DataFetcher(objUser.UserInfo.PGWDBConString);
                // The target list depends on the chosen source id and periodicity "A".
                strQuery = "Exec stp_GetMoveToProductMaster " + Convert.ToInt32(ddlMoveFrom.SelectedValue.Trim()) + ",A";
                DataTable dtTemp = _objDataFetcher.ExecuteTable(strQuery, ref intErrorNo, ref strErrorDesc, 0);
                _objDataFetcher.CloseConnection();

                // Targets are filtered and bound only when the query reports error number 0;
                // otherwise the target list ends up holding only "Select".
                if (intErrorNo == 0)
                {
                    if (objUser.ProductsAllowed.Count > 0)
                    {
                        StringBuilder builder = new StringBuilder();

                        IEnumerator _IEnumProds = objUser.ProductsAllowed.Keys.GetEnumerator();
                        bool blnProd3 = false;
                        bool blnProd2 = false;
                        while (_IEnumProds.MoveNext())
                        {
                            if (_IEnumProds.Current.ToString() == "2" && !MFConfigManager.IS_ONLY_RTA_DIRECT_TRANSFER_MODE)
                            {
                                blnProd2 = true;
                            }
                            else if (_IEnumProds.Current.ToString() == "3")
                            {
                                blnProd3 = true;
                            }

                            if (blnProd3)
                            {
                                if (blnProd2)
                                {
                                    break;
                                }
                            }
                        }

                        // The same allowed-product rule used for source products removes products
                        // 7 and 8 from the targets, this time filtering on nToProductId.
                        if (!blnProd2 && !blnProd3)
                        {
                            builder.Append(string.Format("{0},{1},", "7", "8"));
                        }
                        else if (!blnProd2)
                        {
                            builder.Append(string.Format("{0},", "8"));
                        }
                        else if (!blnProd3)
                        {
                            builder.Append(string.Format("{0},", "7"));
                        }
                        else
                        {
                            builder.Append(string.Format("{0},", -1));
                        }

                        builder.Remove(builder.Length - 1, 1);
                        builder.Append(")");
                        builder.Insert(0, "nToProductId  not in (");
                        IEnumerator i = dtTemp.Select(builder.ToString()).GetEnumerator();

                        if (dtMoveTo == null)
                        {
                            dtMoveTo = new DataTable();
                        }
                        dtMoveTo = dtTemp.Clone();
                        while (i.MoveNext())
                        {
                            DataRow dr = (DataRow)i.Current;
                            dtMoveTo.Rows.Add(dr.ItemArray);
                        }

                        if (dtMoveTo != null)
                        {
                            ddlMoveTo.DataValueField = "nToProductId";
                            ddlMoveTo.DataTextField = "sProductName";
                            ddlMoveTo.DataSource = dtMoveTo;
                            ddlMoveTo.DataBind();
                            dtMoveTo.Dispose();
                            dtTemp.Dispose();
                        }
                        else
                        {
                            ErrorLog.WriteLog("FundsView.aspx", "FillMoveFromCombo", "error in executing STP");
                        }
                    }
                }
                System.Web.UI.WebControls.ListItem item = new System.Web.UI.WebControls.ListItem();
                item.Value = "0";
                item.Text = "Select";
                // A new source invalidates any previously chosen target, so the target balance
                // goes back to "0.00" and focus moves to the target list.
                lblToBalance.Text = strAvailMoveToBalance = "0.00";
                ddlMoveTo.Items.Insert(0, item);
                ddlMoveTo.Focus();
            }
            else
            {
                // Selecting the placeholder clears both balances and leaves the target list with
                // only "Select".
                lblFromBalance.Text = strAvailMoveFromBalance = "0.00";
                lblToBalance.Text = strAvailMoveToBalance = "0.00";
                ddlMoveTo.Items.Clear();
                System.Web.UI.WebControls.ListItem item = new System.Web.UI.WebControls.ListItem();
                item.Value = "0";
                item.Text = "Select";
                ddlMoveTo.Items.Insert(0, item);
            }
        }
        catch (Exception ex)
        {
            LogWriter.WriteLog("FundAllocation.aspx", "ddlMoveFrom_SelectedIndexChanged", ex.ToString(), "PG");
        }
    }

    /// <summary>
    /// Move to drop down event
    /// </summary>
    protected void ddlMoveTo_SelectedIndexChanged(object sender, EventArgs e)
    {
        try
        {
            // The amount box is enabled whenever the target changes, including when the
            // placeholder is chosen.
            txtAllocAmount.Enabled = true;
            if (ddlMoveTo.SelectedValue.Trim() != "0")
            {
                double dblAmount = GetBalanceAmount(Convert.ToInt32(ddlMoveTo.SelectedValue), false);
                if (strFormat == "INDIAN")
                {
                    strAvailMoveToBalance = dblAmount.ToString(strFormatter, info);
                    lblToBalance.Text = strAvailMoveToBalance;
                }
                else
                {
                    strAvailMoveToBalance = dblAmount.ToString(strFormatter);
                    lblToBalance.Text = strAvailMoveToBalance;
                }

                // The source balance is re-read from its label and reformatted with the fixed
                // "#0,0.00" pattern, whatever strFormat is; an empty label counts as 0.
                strAvailMoveFromBalance = Convert.ToDouble(lblFromBalance.Text == "" ? "0" : lblFromBalance.Text).ToString("#0,0.00");
                txtAllocAmount.Focus();
            }
            else
            {
                lblToBalance.Text = strAvailMoveToBalance = "0.00";
            }
        }
        catch (Exception ex)
        {
            LogWriter.WriteLog("FundAllocation.aspx", "ddlMoveTo_SelectedIndexChanged", ex.ToString(), "PG");
        }

    }
}
