/*
 * Builds the fund allocation and withdrawal popup when it first loads. It picks a stylesheet by
 * product and device, then writes the user's dealer and group codes into session (SetOdinInfo)
 * before reading and checking them (GetDealerCodeDetails) and copying them into hidden fields for
 * the client. That order matters, because the check fails when the codes are missing from session.
 * Configuration flags decide which menu tabs appear, and the allocate and withdraw options are
 * enabled only when stored-procedure rows remain after filtering by the user's allowed products. A
 * postback only reloads the user, and any exception hides the menu through EnableDisableControls.
 */
using System;
using System.Collections;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;
using System.Text;
using System.Text.RegularExpressions;

using System.Data.SqlClient;
using FT;
using CommonMethods = FT.iNetNet.CommonMethods;
using FT.GenericBL;
using FT.TradingBL;
using Microsoft.Practices.EnterpriseLibrary.Data;

using System.Security.Cryptography;
using System.Net.Security;
using System.Net.Sockets;
using GenericDBManipulation;
using Newtonsoft.Json;
using PGRMS;
using FT.PaymentGateway;


public partial class PaymentGateway_FundAllocation : BasePage, System.Web.SessionState.IRequiresSessionState
{
    #region User defined variables
    clsPGFundAllocation OMSFundAllocation;

    /// <summary>
    /// Page fields are not kept across requests, so this starts null on every request and is
    /// fetched from SessionManager wherever it is first needed (Page_Load, SetOdinInfo).
    /// </summary>
    User objUser;

    protected long intFromPeriodicity = 0;
    protected long intToPeriodicity = 0;

    /// <summary>
    /// Set from device detection at the start of each request; the WMS and API-page branches below
    /// can later force IsMobileRequest to true.
    /// </summary>
    protected bool IsMobileRequest = false;
    protected bool IsTabletRequest = false;

    protected string strAvailMoveFromBalance;
    protected string strAvailMoveToBalance;
    protected string strAvailWDBalance;
    protected string strAvailMoveFromBalancePeriod;
    protected string strAvailMoveToBalancePeriod;
    #endregion

    #region Events
    /// <summary>
    /// This function is the enter point of FundAllocation.aspx
    /// this will popup the fund allocation screen
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        // Any exception from here down is caught at the end, logged, and answered by hiding the
        // menu, so a partly built page can be left without its tabs.
        try
        {
            IsMobileRequest = Utility.IsMobileDevice();
            IsTabletRequest = Utility.IsTabletDevice();

            // These client-side handlers are attached on every request, postbacks included,
            // because attributes added in code are not restored from view state.
            strCSS = Utility.IncludeCSS("Grid");
            hidErrMsgTitle.Value = ErrorMessageTitle;

            strProduct = Convert.ToString(Session["Product"]).Trim();

            txtAllocAmount.Attributes.Add("onkeypress", "javascript:return validatePrice(this,event);");
            ddlMoveFrom.Attributes.Add("onchange", "javascript:ChangeMoveFromProduct(this);");
            ddlMoveTo.Attributes.Add("onchange", "javascript:ChangeMoveToProduct(this);");

            passwordCaption = ConfigManager.ECIPHER_PASSWORD_CAPTION;
            hpGenerateCipher.Text = ConfigManager.GENERATE_CIPHER_CAPTION;
            Label1.Text = strOtpMsg;
            btnAuth.Text = ConfigManager.AUTHENTICATE_BUTTON_CAPTION;


            // Only these two format names change the pattern; any other value keeps whatever
            // strFormatter already held.
            if (strFormat == "INDIAN" || strFormat == "GLOBAL")
            {
                strFormatter = "#0,0.00";
            }

            // Group sizes {3, 2} put three digits in the first group and two in each group after
            // it. For example, 1234567 formatted with "#0,0.00" becomes "12,34,567.00" rather than
            // "1,234,567.00".
            info.NumberGroupSizes = new int[] { 3, 2 };

            if (!Page.IsPostBack)
            {
                // Clears the per-session caches so a fresh popup does not show balances from an
                // earlier visit.
                this.Session["ProductBalance"] = "";
                hdIndex.Value = "0";
                this.Session["RMSBasedFundsViewForAll"] = "";
                dvAllocateFund.Visible = false;
                lblText.InnerText = "";
                hidCSSFileName.Value = BasePage.CSSFolder + "styles.css";
                // WMS users outside the API page get the API stylesheet and button classes. On a
                // mobile device they also get a slimmer layout with the popup header, second-level
                // auth block and balance labels hidden. The API page check runs again in the
                // else-if below, so that branch is reached only when the first condition failed
                // because of the API page check.
                if (strProduct == "WMS" && CheckIfDalvezoAPIPage() == false)
                {
                    btnClear.Attributes.Add("class", "blue_btn");
                    btnRefresh.Attributes.Add("class", "red_btn");
                    hidCSSFileName.Value = BasePage.CSSFolder + "stylesapi.css";

                    if (Utility.DetectMobileDevice(true))
                    {
                        IsMobileRequest = true;
                        // popupHead hide
                        PopupHeader1.Visible = false;
                        divpopupSecondLevelAuth.Visible = false;
                        pnlcover.BorderStyle = BorderStyle.None;

                        gvProductBalance.Width = Unit.Percentage(70);

                        FTWebLiteral1.Visible = false;
                        lblFromBalance.Visible = false;
                        FTWebLiteral3.Visible = false;
                        lblToBalance.Visible = false;

                        FTWebLiteral6.Visible = false;
                        lblWDBalance.Visible = false;
                    }
                }
                else if (CheckIfDalvezoAPIPage() == true)
                {
                    // The API page uses its own stylesheet folder and swaps to the mobile
                    // stylesheet when a mobile device is detected.
                    hidCSSFileName.Value = ConfigManager.CSS_NETNET_FOLDER_PATH + "RL/styles.css";
                    if (Utility.DetectMobileDevice(true))
                    {
                        IsMobileRequest = true;
                        hidCSSFileName.Value = ConfigManager.CSS_NETNET_FOLDER_PATH + "RL/stylesM.css";
                    }
                }

                objUser = SessionManager.GetLoggedinUser;

                // Must run before GetDealerCodeDetails, which reads the DealerCode and GroupCode
                // session keys that SetOdinInfo writes.
                SetOdinInfo();
                // An empty configured caption falls back to the default label text.
                if (PGConfigManager.PG_ConfigurableSelectProductDisplayNameForFundWithdrawal == "")
                {
                    lblWithdrawFrom.Text = "Select Product";
                }
                else
                {
                    lblWithdrawFrom.Text = PGConfigManager.PG_ConfigurableSelectProductDisplayNameForFundWithdrawal;
                }

                // The same "ON" flag both shows the bank selection row and loads the
                // bank-to-product mapping; the account number row starts hidden either way.
                if (PGConfigManager.PG_DynamicBankSelectionKeyForFundWithdrawal == "ON")
                {
                    trBankSelection.Visible = true;
                }
                else
                {
                    trBankSelection.Visible = false;
                }
                trAccountNo.Visible = false;
                if (PGConfigManager.PG_DynamicBankSelectionKeyForFundWithdrawal == "ON")
                {
                    FillBankProductMapping();
                }

                //Get dealer and product details
                if (GetDealerCodeDetails() == "")
                {
                    //Redirect to Error page
                    Response.Redirect("Error.aspx", false);
                    // Redirect is called with endResponse false, so execution would carry on
                    // without this return and fill hidden fields from incomplete data.
                    return;
                }
                else
                {
                    // These hidden fields carry the validated session values to the client-side
                    // script.
                    hUserId.Value = strDealerID;
                    hGroupId.Value = strGroupID;

                    hDealerCode.Value = strDealerCode;
                    hGroupCode.Value = strGroupCode;
                    hManagerIP.Value = strManagerIP;

                    hProduct.Value = strProduct;
                    hKey.Value = strKey;

                }

                hdToPeriodicity.Value = "";
                hdFromPeriodicity.Value = "";
                // The configured product and periodicity flags are stored in hidden fields. The
                // checks below read them back from there, so client script sees the same values.
                hidProduct.Value = PGConfigManager.PG_FUNDALLOC_PRODUCT_FLAG;
                hidPeriodicity.Value = PGConfigManager.PG_FUNDALLOC_PERIODICITY_FLAG;

                // Shows the menu before any tab is removed; CreateFundAllocationRequest runs with
                // true before the menu is shaped.
                EnableDisableControls('E');
                CreateFundAllocationRequest(true);

                // If flag is turned off to show product in Allocation then hide this respective tab.
                if (hidProduct.Value.Trim() == "OFF")
                {
                    // Removing the first item shifts the periodicity tab to index 0. That is why
                    // the periodicity branches below select Items[0] but show view 1.
                    mnuProdPeriod.Items.Remove(mnuProdPeriod.Items[0]);
                    tblProduct.Style.Add("display", "none");

                
                }

                // If flag is turned off to show periodicity in Allocation then hide this respective tab.
                if (hidPeriodicity.Value.Trim() == "OFF")
                {
                    // The periodicity tab is found by its value "1" rather than by position,
                    // because the product tab may already have been removed.
                    mnuProdPeriod.Items.Remove(mnuProdPeriod.FindItem("1"));
                    tblPeriodicity.Style.Add("display", "none");
                   
                }
                else
                {
                    // 14022020 Added to show EQ as Exchange Wise
                    mnuProdPeriod.FindItem("1").Text = ConfigManager.EXCHANGE_CAPTION + " Wise";
                }

                // All three paths (Index present and non-blank, Index blank, Index absent) pick
                // the tab the same way. The product view (0) wins when its flag is ON; otherwise
                // the periodicity view (1) is shown and MenuClick runs for it. With both flags
                // OFF, no tab is selected.
                if (Request.QueryString["Index"] != null)
                {
                 
                    if (Request.QueryString["Index"].Trim() != "")
                    {
                        if (hidProduct.Value.Trim() == "ON")
                        {
                            mnuProdPeriod.Items[0].Selected = true;
                            mvwProdPeriodicity.ActiveViewIndex = 0;
                            
                        }
                        else if (hidPeriodicity.Value.Trim() == "ON")
                        {
                            mnuProdPeriod.Items[0].Selected = true;
                            mvwProdPeriodicity.ActiveViewIndex = 1;

                            // Only the periodicity view is passed through MenuClick here; the
                            // product view is shown without that call.
                            MenuClick(mvwProdPeriodicity.ActiveViewIndex);
                           
                        }
                    }
                    else
                    {
                      
                        if (hidProduct.Value.Trim() == "ON")
                        {
                            mnuProdPeriod.Items[0].Selected = true;
                            mvwProdPeriodicity.ActiveViewIndex = 0;
                          
                        }
                        else if (hidPeriodicity.Value.Trim() == "ON")
                        {
                            mnuProdPeriod.Items[0].Selected = true;
                            mvwProdPeriodicity.ActiveViewIndex = 1;

                            MenuClick(mvwProdPeriodicity.ActiveViewIndex);
                           
                        }
                    }
                }
                else
                {
                 
                    if (hidProduct.Value.Trim() == "ON")
                    {
                        mnuProdPeriod.Items[0].Selected = true;
                        mvwProdPeriodicity.ActiveViewIndex = 0;
                     
                    }
                    else if (hidPeriodicity.Value.Trim() == "ON")
                    {
                        mnuProdPeriod.Items[0].Selected = true;
                        mvwProdPeriodicity.ActiveViewIndex = 1;

                        MenuClick(mvwProdPeriodicity.ActiveViewIndex);
                    }
                }
                

                // This sets the starting state of the withdraw option, but the product checks
                // further down can set Items[1].Enabled again and override it.
                if (PGConfigManager.PG_WITHDRAWLFUND_FLAG == "ON")
                {
                    radAllocateWithdraw.Items[1].Enabled = true;
                }
                else
                {
                    radAllocateWithdraw.Items[1].Enabled = false;
                }
                lblMessage.Text = "";
                lblPeriodMessage.Text = "";
                // Guards against SetOdinInfo having failed before it assigned the field.
                if (objUser == null) { objUser = SessionManager.GetLoggedinUser; }
                // One DataFetcher runs both queries and is closed right after them in each branch
                // below.
                GenericDBManipulation.DataFetcher obj = new GenericDBManipulation.DataFetcher(objUser.UserInfo.PGWDBConString);
                DataTable dtProductsAL = new DataTable();
                DataTable dtProductsWD = new DataTable();
                string StrProdAL = "";
                string strProdWD = "";
                int count = 0;
                string strErrorMsg = "";
                string Condition = "";
                // Users with the OdinUser flag and all other users call the same two stored
                // procedures with different condition strings. The checks after the queries differ
                // only in the allocation rule.
                if (objUser.OdinUser == true)
                {
                    // Key "1" is added to the allowed products for these users when it is absent,
                    // so the count checks below always include it.
                    if (objUser.ProductsAllowed != null && !objUser.ProductsAllowed.ContainsKey("1"))
                    {
                        objUser.ProductsAllowed.Add("1", "NetNet");
                    }
                    Condition = "odin_user";
                    StrProdAL = "Exec stp_FundAllocConfigGetAllowedProductsAllocation " + "'" + Condition + "' ";
                    strProdWD = "Exec stp_FundAllocConfigGetAllowedProductsWithdrawal " + "'" + Condition + "' ";
                    dtProductsAL = obj.ExecuteTable(StrProdAL, ref count, ref strErrorMsg);
                    dtProductsWD = obj.ExecuteTable(strProdWD, ref count, ref strErrorMsg);
                    obj.CloseConnection();
                    // Allocation is disabled when the procedure returns no rows. With rows present
                    // but an empty allowed-product map, Items[0].Enabled keeps its earlier value.
                    if (dtProductsAL.Rows.Count == 0)
                    {
                        radAllocateWithdraw.Items[0].Enabled = false;
                    }
                    else
                    {
                        if (objUser.ProductsAllowed.Count > 0)
                        {
                            // Builds a DataTable filter that drops product ids tied to keys the
                            // user lacks. Key "2" counts only while
                            // IS_ONLY_RTA_DIRECT_TRANSFER_MODE is false, and key "3" always
                            // counts. The loop stops early once both are found.
                            StringBuilder strEnumProduct = new StringBuilder();
                            IEnumerator etr = objUser.ProductsAllowed.Keys.GetEnumerator();
                            bool eqproduct = false;
                            bool mfproduct = false;
                            while (etr.MoveNext())
                            {
                                if (etr.Current.ToString() == "2" && FT.GenericBL.MFConfigManager.IS_ONLY_RTA_DIRECT_TRANSFER_MODE == false)
                                {
                                    mfproduct = true;
                                }
                                else if (etr.Current.ToString() == "3")
                                {
                                    eqproduct = true;
                                }
                                if (eqproduct == true)
                                {
                                    if (mfproduct == true)
                                    {
                                        break;
                                    }
                                }
                            }
                            // Key "2" missing excludes id 7, key "3" missing excludes id 8, and
                            // both missing exclude both. When both keys are present, "-1" is used
                            // so the NOT IN list is never empty.
                            if (!mfproduct && !eqproduct)
                            {
                                strEnumProduct.Append("7,8,");
                            }
                            else if (!mfproduct)
                            {
                                strEnumProduct.Append("8,");
                            }
                            else if (!eqproduct)
                            {
                                strEnumProduct.Append("7,");
                            }
                            else
                            {
                                strEnumProduct.Append("-1,");
                            }
                            // Worked example: allowed keys {1, 3} with the mode flag false. Only
                            // eqproduct is set, so the builder holds "8,". Dropping the trailing
                            // comma gives "8", appending gives "8)", and the prefix insert gives
                            // "nFromProductId  not in (8)".
                            strEnumProduct.Remove(strEnumProduct.Length - 1, 1);
                            strEnumProduct.Append(")");
                            strEnumProduct.Insert(0, "nFromProductId  not in (");
                            // Select returns the matching rows; MoveNext on their enumerator is
                            // true when at least one row survives the filter, which enables
                            // allocation.
                            if (dtProductsAL.Select(strEnumProduct.ToString()).GetEnumerator().MoveNext())
                            {
                                radAllocateWithdraw.Items[0].Enabled = true;
                            }
                            else
                            {
                                radAllocateWithdraw.Items[0].Enabled = false;
                            }
                        }
                    }
                    // Withdrawal needs at least one procedure row and at least one allowed
                    // product. The filter below also tests the nFromProductId column of the
                    // withdrawal result.
                    if (dtProductsWD.Rows.Count == 0 || objUser.ProductsAllowed.Count == 0)
                    {
                        radAllocateWithdraw.Items[1].Enabled = false;
                    }
                    else
                    {
                        if (objUser.ProductsAllowed.Count > 0)
                        {
                            // Same key-to-exclusion rule as for allocation, applied to the
                            // withdrawal rows.
                            StringBuilder strEnumProduct = new StringBuilder();
                            IEnumerator etr = objUser.ProductsAllowed.Keys.GetEnumerator();
                            bool eqproduct = false;
                            bool mfproduct = false;
                            while (etr.MoveNext())
                            {
                                if (etr.Current.ToString() == "2" && FT.GenericBL.MFConfigManager.IS_ONLY_RTA_DIRECT_TRANSFER_MODE == false)
                                {
                                    mfproduct = true;
                                }
                                else if (etr.Current.ToString() == "3")
                                {
                                    eqproduct = true;
                                }
                                if (eqproduct == true)
                                {
                                    if (mfproduct == true)
                                    {
                                        break;
                                    }
                                }
                            }
                            if (!mfproduct && !eqproduct)
                            {
                                strEnumProduct.Append("7,8,");
                            }
                            else if (!mfproduct)
                            {
                                strEnumProduct.Append("8,");
                            }
                            else if (!eqproduct)
                            {
                                strEnumProduct.Append("7,");
                            }
                            else
                            {
                                strEnumProduct.Append("-1,");
                            }
                            strEnumProduct.Remove(strEnumProduct.Length - 1, 1);
                            strEnumProduct.Append(")");
                            strEnumProduct.Insert(0, "nFromProductId  not in (");
                            // With key "1" always present for these users, Count is at least one
                            // here. Whether withdraw is enabled depends only on a row surviving
                            // the filter.
                            if (dtProductsWD.Select(strEnumProduct.ToString()).GetEnumerator().MoveNext())
                            {
                                radAllocateWithdraw.Items[1].Enabled = true;
                            }
                            else
                            {
                                radAllocateWithdraw.Items[1].Enabled = false;
                            }
                        }
                    }
                }
                else
                {
                    // For other users key "1" is not added, so the allowed-product map is used
                    // exactly as SessionManager returned it.
                    Condition = "non_odinuser";
                    StrProdAL = "Exec stp_FundAllocConfigGetAllowedProductsAllocation " + "'" + Condition + "' ";
                    strProdWD = "Exec stp_FundAllocConfigGetAllowedProductsWithdrawal " + "'" + Condition + "' ";
                    dtProductsAL = obj.ExecuteTable(StrProdAL, ref count, ref strErrorMsg);
                    dtProductsWD = obj.ExecuteTable(strProdWD, ref count, ref strErrorMsg);
                    obj.CloseConnection();
                    // Allocation for these users needs at least two allowed products as well as
                    // procedure rows. A single product disables the option before any filtering.
                    if (dtProductsAL.Rows.Count == 0 || objUser.ProductsAllowed.Count == 0
                                || objUser.ProductsAllowed.Count == 1)
                    {
                        radAllocateWithdraw.Items[0].Enabled = false;
                    }
                    else
                    {
                        if (objUser.ProductsAllowed.Count > 0)
                        {
                            // Same exclusion rule as above: key "2" missing (or the mode flag set)
                            // excludes 7, key "3" missing excludes 8.
                            StringBuilder strEnumProduct = new StringBuilder();
                            IEnumerator etr = objUser.ProductsAllowed.Keys.GetEnumerator();
                            bool eqproduct = false;
                            bool mfproduct = false;
                            while (etr.MoveNext())
                            {
                                if (etr.Current.ToString() == "2" && FT.GenericBL.MFConfigManager.IS_ONLY_RTA_DIRECT_TRANSFER_MODE == false)
                                {
                                    mfproduct = true;
                                }
                                else if (etr.Current.ToString() == "3")
                                {
                                    eqproduct = true;
                                }
                                if (eqproduct == true)
                                {
                                    if (mfproduct == true)
                                    {
                                        break;
                                    }
                                }
                            }
                            if (!mfproduct && !eqproduct)
                            {
                                strEnumProduct.Append("7,8,");
                            }
                            else if (!mfproduct)
                            {
                                strEnumProduct.Append("8,");
                            }
                            else if (!eqproduct)
                            {
                                strEnumProduct.Append("7,");
                            }
                            else
                            {
                                strEnumProduct.Append("-1,");
                            }
                            strEnumProduct.Remove(strEnumProduct.Length - 1, 1);
                            strEnumProduct.Append(")");
                            strEnumProduct.Insert(0, "nFromProductId  not in (");
                            // An empty Select result disables allocation even when the procedure
                            // returned rows.
                            if (dtProductsAL.Select(strEnumProduct.ToString()).GetEnumerator().MoveNext())
                            {
                                radAllocateWithdraw.Items[0].Enabled = true;
                            }
                            else
                            {
                                radAllocateWithdraw.Items[0].Enabled = false;
                            }
                        }
                    }
                    // Withdrawal for these users needs only one allowed product, unlike
                    // allocation.
                    if (dtProductsWD.Rows.Count == 0 || objUser.ProductsAllowed.Count == 0)
                    {
                        radAllocateWithdraw.Items[1].Enabled = false;
                    }
                    else
                    {
                        if (objUser.ProductsAllowed.Count > 0)
                        {
                            // Same filter construction, this time applied to the withdrawal rows.
                            StringBuilder strEnumProduct = new StringBuilder();
                            IEnumerator etr = objUser.ProductsAllowed.Keys.GetEnumerator();
                            bool eqproduct = false;
                            bool mfproduct = false;
                            while (etr.MoveNext())
                            {
                                if (etr.Current.ToString() == "2" && FT.GenericBL.MFConfigManager.IS_ONLY_RTA_DIRECT_TRANSFER_MODE == false)
                                {
                                    mfproduct = true;
                                }
                                else if (etr.Current.ToString() == "3")
                                {
                                    eqproduct = true;
                                }
                                if (eqproduct == true)
                                {
                                    if (mfproduct == true)
                                    {
                                        break;
                                    }
                                }
                            }
                            if (!mfproduct && !eqproduct)
                            {
                                strEnumProduct.Append("7,8,");
                            }
                            else if (!mfproduct)
                            {
                                strEnumProduct.Append("8,");
                            }
                            else if (!eqproduct)
                            {
                                strEnumProduct.Append("7,");
                            }
                            else
                            {
                                strEnumProduct.Append("-1,");
                            }
                            strEnumProduct.Remove(strEnumProduct.Length - 1, 1);
                            strEnumProduct.Append(")");
                            strEnumProduct.Insert(0, "nFromProductId  not in (");
                            if (dtProductsWD.Select(strEnumProduct.ToString()).GetEnumerator().MoveNext())
                            {
                                radAllocateWithdraw.Items[1].Enabled = true;
                            }
                            else
                            {
                                radAllocateWithdraw.Items[1].Enabled = false;
                            }
                        }
                    }
                }

                // Opt is used as an item index. A non-numeric value throws FormatException and an
                // index outside the list throws ArgumentOutOfRangeException; either one lands in
                // the outer catch, which hides the menu. Selection does not check whether the
                // chosen item was disabled above.
                if (Request.QueryString["Opt"] != null)
                {
                    radAllocateWithdraw.Items[Convert.ToInt32(Request.QueryString["Opt"])].Selected = true;
                }
                else
                {
                    // Withdraw is preselected when no Opt is given.
                    radAllocateWithdraw.Items[1].Selected = true;
                }

                // Runs after the radio selection is set, so it acts on the chosen option.
                AllocateWithdraw();
                // For inactive users all three submit buttons are turned off after the rest of the
                // page is built, so nothing above can enable them again.
                if (IsInactiveUser)
                {
                    btnSubmit.Disabled = true;
                    btnSubmitPeriod.Enabled = false;
                    btnWDSubmit.Disabled = true;
                }
            }
            else
            {
                // On postback only the message is cleared and the user reloaded. Menu, options and
                // hidden fields come back from view state.
                lblText.InnerText = "";
                if (objUser == null) { objUser = SessionManager.GetLoggedinUser; }
                // Key "1" is added again on postback because later handlers may read the
                // allowed-product map, and it is added only when that map exists and lacks the
                // key.
                if (objUser.OdinUser == true && objUser.ProductsAllowed != null && !objUser.ProductsAllowed.ContainsKey("1"))
                {
                    objUser.ProductsAllowed.Add("1", "NetNet");
                }
            }

        }
        catch (Exception Ex)
        {
            // The exception is logged and the menu hidden, and the request finishes without
            // rethrowing.
            LogWriter.WriteLog("FundAllocation.aspx", "Page_Load", Ex.ToString(), "PG");
            EnableDisableControls('D');
            return;
        }
    }

    #endregion

    /// <summary>
    /// 'E' shows the menu and its cell by clearing display, and 'D' hides both. Any other character
    /// leaves the menu alone, hides the refresh button and shows the message label.
    /// </summary>
    private void EnableDisableControls(char cOpt)
    {
        try
        {
            if (cOpt == 'E')
            {
                mnuProdPeriod.Style.Add("display", "");
                tdMenu.Style.Add("display", "");

            }
            else if (cOpt == 'D')
            {
                mnuProdPeriod.Style.Add("display", "none");
                tdMenu.Style.Add("display", "none");

                
            }
            else
            {
                btnRefresh.Visible = false;
                lblMessage.Visible = true;

                
            }
        }
        catch (Exception ex)
        {
            // Failures here are logged and swallowed, so callers, including the Page_Load catch
            // block, never see them.
            LogWriter.WriteLog("FundAllocation.aspx", "EnableDisableControls", ex.ToString(), "PG");
            return;
        }
    }

    /// <summary>
    /// Checks the session values in a fixed order (product, user, group, key, dealer code, group
    /// code, manager) and copies each into the page's string fields. strErrorMsg starts as
    /// "Success" and becomes empty at the first missing value. Every later step is skipped once it
    /// is empty, so lblText keeps the first failure's message. An empty return means failure, and
    /// Page_Load then redirects to the error page.
    /// </summary>
    private string GetDealerCodeDetails()
    {
        string strErrorMsg = "Success";
        try
        {
            // Without a product in session no other value is read, and the method returns empty.
            if (Session["Product"] != null && Session["Product"].ToString().Length > 0)
            {
                //1.Get Product from Session variable
                strProduct = Session["Product"].ToString().Trim();
                LogWriter.WriteLog("FundAllocation.aspx", "GetDealerCodeDetails", "Product passed is : " + strProduct, "PG");

                //2.Get UserID from Session variable
                if (Session["UserID"] != null && Convert.ToString(Session["UserID"]).Length > 0)
                {
                    strDealerID = Convert.ToString(Session["UserID"]);
                }
                else
                {
                    LogWriter.WriteLog("FundAllocation.aspx", "GetDealerCodeDetails", "UserId is not passed", "PG");
                    lblText.InnerHtml = "UserId is not passed";
                    // Clearing the message here also skips the GroupId step and every step after
                    // it.
                    strErrorMsg = string.Empty;
                }

                if (strErrorMsg.Length > 0)
                {
                    if (Session["GroupId"] != null && Session["GroupId"].ToString().Length > 0)
                    {
                        strGroupID = Session["GroupId"].ToString().Trim();
                    }
                    else
                    {
                        LogWriter.WriteLog("FundAllocation.aspx", "GetDealerCodeDetails", "GroupId is not passed", "PG");
                        lblText.InnerHtml = "GroupId is not passed";
                        strErrorMsg = string.Empty;
                    }
                }

                //4.Get Key from Session variable if product is not NetNet
                if (strErrorMsg.Length > 0)
                {
                    //if product is  NetNet then pkey ignored.
                    if (Convert.ToString(Session["Product"]) != "NetNet")
                    {
                        // The key is checked only when the session product is not "NetNet". This
                        // comparison uses the untrimmed session value, while strProduct above was
                        // trimmed. The stored SessionID must equal the value
                        // CommonMethods.GetSessionId produces for this dealer and group, with both
                        // sides trimmed.
                        if (Session["SessionID"] == null)
                        {
                            LogWriter.WriteLog("FundAllocation.aspx", "GetDealerCodeDetails", "Key is not passed", "PG");
                            lblText.InnerHtml = "Key is not passed";
                            strErrorMsg = string.Empty;
                        }
                        else if (Session["SessionID"].ToString().Trim().Equals(CommonMethods.GetSessionId(strDealerID, strGroupID).Trim()) == false)
                        {
                            LogWriter.WriteLog("FundAllocation.aspx", "GetDealerCodeDetails", "Key is not passed", "PG");
                            lblText.InnerHtml = "Invalid Key passed";
                            strErrorMsg = string.Empty;
                        }
                        else
                        {
                            strKey = Session["SessionID"].ToString().Trim();
                        }
                    }
                }


                //5.Get DealerCode from Session variable
                if (strErrorMsg.Length > 0)
                {
                    // SetOdinInfo fills this key earlier in Page_Load; if that failed and nothing
                    // was stored before, the check stops here.
                    if (Session["DealerCode"] != null && Session["DealerCode"].ToString().Length > 0)
                    {
                        strDealerCode = Session["DealerCode"].ToString().Trim();
                    }
                    else
                    {
                        LogWriter.WriteLog("FundAllocation.aspx", "GetDealerCodeDetails", "Dealer Code is not passed", "PG");
                        lblText.InnerHtml = "Dealer Code is not passed";
                        strErrorMsg = string.Empty;
                    }
                }



                //6.Get GroupCode from Session variable
                if (strErrorMsg.Length > 0)
                {
                    if (Session["GroupCode"] != null && Session["GroupCode"].ToString().Length > 0)
                    {
                        strGroupCode = Session["GroupCode"].ToString().Trim();
                    }
                    else
                    {
                        LogWriter.WriteLog("FundAllocation.aspx", "GetDealerCodeDetails", "Group Code is not passed", "PG");
                        lblText.InnerHtml = "Group Code is not passed";
                        strErrorMsg = string.Empty;
                    }
                }
                //7.Get ManagerIP from Session variable
                if (strErrorMsg.Length > 0)
                {
                    // The ManagerId session value is stored in the field named strManagerIP, which
                    // Page_Load copies to hManagerIP.
                    if (Session["ManagerId"] != null && Session["ManagerId"].ToString().Length > 0)
                    {
                        strManagerIP = Session["ManagerId"].ToString().Trim();
                    }
                    else
                    {
                        LogWriter.WriteLog("FundAllocation.aspx", "GetDealerCodeDetails", "Manager IP is not passed", "PG");
                        lblText.InnerHtml = "Manager IP is not passed";
                        strErrorMsg = string.Empty;
                    }
                }
            }
            else
            {
                LogWriter.WriteLog("FundAllocation.aspx", "GetDealerCodeDetails", "Product is not passed", "PG");
                lblText.InnerHtml = "Product is not passed";
                strErrorMsg = string.Empty;
            }

            // A non-empty message is reset to "Success" only when strDealerID is also non-empty.
            if (strErrorMsg.Length > 0 && strDealerID.Length > 0)
            {
                strErrorMsg = "Success";
            }
        }
        catch (Exception Ex)
        {
            LogWriter.WriteLog("FundAllocation.aspx", "GetDealerCodeDetails", Ex.ToString(), "PG");
            // An exception anywhere in the checks also returns empty, so Page_Load treats it as
            // missing data.
            strErrorMsg = string.Empty;
        }
        return strErrorMsg;

    }


    /// <summary>
    /// Looks up the dealer and group codes for the logged-in user and stores them in session for
    /// GetDealerCodeDetails to read.
    /// </summary>
    private void SetOdinInfo()
    {


        try
        {
            if (objUser == null) { objUser = SessionManager.GetLoggedinUser; }
            // The database comes from the user's OM connection string. ExecuteDataSet here takes
            // the stored procedure name followed by its parameter values in order: user id, then
            // group id, both trimmed.
            Database oOMDB = DatabaseFactory.CreateDatabase(objUser.UserInfo.OMConString, true);
            DataSet dsDealerDetails = oOMDB.ExecuteDataSet("stp_GetDealerCodeDetails",
                                                objUser.UserId.Trim(),
                                                objUser.GroupId.Trim());

            // Only the table count is checked. An empty first table throws on Rows[0] and is
            // caught below, leaving the DealerCode and GroupCode session keys at their earlier
            // values, which may be empty.
            if (dsDealerDetails != null && dsDealerDetails.Tables.Count > 0)
            {
                this.Session["DealerCode"] = Convert.ToString(dsDealerDetails.Tables[0].Rows[0]["sDealerCode"]);
                this.Session["GroupCode"] = Convert.ToString(dsDealerDetails.Tables[0].Rows[0]["sGroupCode"]);
            }
        }
        catch (Exception ex)
        {
            // The error is only logged, so Page_Load carries on, and a missing code surfaces later
            // as a GetDealerCodeDetails failure.
            LogWriter.WriteLog("FundAllocation.aspx", "SetOdinInfo", ex.ToString());
        }
    }
}
