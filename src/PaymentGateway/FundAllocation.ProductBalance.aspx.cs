/*
 * Builds the per-product balance table for the fund allocation or withdrawal page and binds it to
 * both the grid and the repeater. It reads the configured products from the payment gateway
 * database and, when a back office balance is configured, fetches the client's balance from the
 * back office gateway. It then loads the funds view from the user's own database, formats one
 * balance row per product, and filters out product ids 7 and 8 depending on the user's allowed
 * products. The result is kept in session under "ProductBalance", and any exception is logged
 * rather than rethrown.
 */
using System;
using System.Data;
using System.Collections;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;



using FT.TradingBL;
using FT.GenericBL;
using System.Xml.XPath;
using Microsoft.Practices.EnterpriseLibrary.Data;
using FT.PGBL;
using Newtonsoft.Json;
using System.Text;

public partial class PaymentGateway_FundAllocation : FT.PaymentGateway.BasePage
{
   
    /// <summary>
    /// A value of 1 selects the allocation product list; any other value selects the withdrawal
    /// configuration. The user object is rebuilt from the hidden user and group fields when it is
    /// not already loaded.
    /// </summary>
    protected void CreateProductBalanceTable(int nAllocationWithdraw)
    {
        try
        {
            string strClientBalance = "";
            // "-1" is the balance sent onward whenever no usable back office figure is found.
            string strClientInstrumentBalance = "-1";            
            gvProductBalance.Style.Add("display", "");
            if (objUser == null)
            {
                objUser = new FT.TradingBL.User(hUserId.Value, hGroupId.Value, false, true);
            }
            Database _db = null;
            _db = DatabaseFactory.CreateDatabase(FT.GenericBL.GenericConfigManager.PG_CONN_STRING, true);
            DataSet dsProductBalance = null;
            if (nAllocationWithdraw == 1)
            {
                // The stored procedure gets 1 for an OdinUser and 0 otherwise, so each kind of
                // user sees its own product set.
                if (objUser.OdinUser)
                    dsProductBalance = _db.ExecuteDataSet("stp_PGAllConfiguredProducts", 1);
                else
                    dsProductBalance = _db.ExecuteDataSet("stp_PGAllConfiguredProducts", 0);
            }
            else
            {
                if (objUser.OdinUser)
                    dsProductBalance = _db.ExecuteDataSet("stp_GetFundWithdrawConfig", 1);
                else
                    dsProductBalance = _db.ExecuteDataSet("stp_GetFundWithdrawConfig", 0);
            }
            DataTable dtProductBalance = null;

            DataTable dtFilteredProductBalance = new DataTable();
            dtFilteredProductBalance.Columns.Add("ProductName");
            dtFilteredProductBalance.Columns.Add("nAmount");
            dtFilteredProductBalance.Columns.Add("ProductId");
            dtFilteredProductBalance.Columns.Add("ProductAmount");
            dtFilteredProductBalance.Columns.Add("CutOffTime");
            if (dsProductBalance != null)
            {
                DataView dvNew = dsProductBalance.Tables[0].DefaultView;
                // Products 7 and 8 are left out only when deciding whether any product needs a
                // balance lookup. The loop below still adds a row for every product, including 7
                // and 8.
                dvNew.RowFilter = "sProductId not in (7, 8)";
                DataTable dtNew = dvNew.ToTable();
                if (dtNew != null && dtNew.Rows.Count > 0)
                {
                    // The back office is queried only for this vendor id and only when a gateway
                    // URL is set. Otherwise the instrument balance stays "-1".
                    if (GenericConfigManager.BACKOFFICE_VENDOR_ID == "TECHEXCEL")
                    {
                        if (GenericConfigManager.BACKOFFICE_GATEWAY_URL != null && GenericConfigManager.BACKOFFICE_GATEWAY_URL.Length > 0)
                        {
                            strClientBalance = PGCommonMethods.ProcessBackOfficeGatewayRequest(1, hUserId.Value, 0);
                    
                            if (strClientBalance.Length > 0)
                            {
                                dynamic dataObject = JsonConvert.DeserializeObject(strClientBalance);
                                // The "NetWMrg" value is read only when status is true and
                                // result.data exists. It is taken from the first data element, and
                                // "-" is treated the same as no balance ("-1").
                                if (Convert.ToBoolean(dataObject.status) && dataObject.result != null && dataObject.result.data != null)
                                {
                                    string strRealBal = Convert.ToString(dataObject.result.data[0]["NetWMrg"]);

                                    strClientInstrumentBalance = strRealBal == "-" ? "-1" : strRealBal;
                                }
                            }
                        }
                        else
                        {
                            FT.LogWriter.WriteLog("FundAllocation.aspx", "CreateProductBalanceTable ** Kinldy configure BackOffice Gateway URL", "PG");
                        }
                    }
                    DataSet dsWalletBalance = null;
                    Database _db1 = DatabaseFactory.CreateDatabase(objUser.UserInfo.OMConString, true);
                    // The back office balance is passed as the last argument. The returned dataset
                    // is stored in session under this key.
                    dsWalletBalance = _db1.ExecuteDataSet("stp_RMSBasedFundsViewForAll", objUser.UserId, objUser.GroupId, 0, -1, strClientInstrumentBalance);                    
                    Session["RMSBasedFundsViewForAll"] = dsWalletBalance;

                }
                double dClientBalance = 0;
                for (int i = 0; i < dsProductBalance.Tables[0].Rows.Count; i++)
                {
                    DataRow dr = dtFilteredProductBalance.NewRow();
                    dr["ProductName"] = Convert.ToString(dsProductBalance.Tables[0].Rows[i]["sProductName"]);
                    dr["ProductId"] = Convert.ToString(dsProductBalance.Tables[0].Rows[i]["sProductId"]);

                    // The balance for each product comes from GetBalanceAmount, which is given the
                    // product id and the back office balance string.
                    dClientBalance = GetBalanceAmount(Convert.ToInt32(dsProductBalance.Tables[0].Rows[i]["sProductId"]), strClientInstrumentBalance);

                    // The "INDIAN" format also passes the info format provider. Both amount
                    // columns get the same formatted text.
                    if (strFormat == "INDIAN")
                    {
                        dr["nAmount"] = dClientBalance.ToString(strFormatter, info);
                        dr["ProductAmount"] = dClientBalance.ToString(strFormatter, info);
                    }
                    else
                    {
                        dr["nAmount"] = dClientBalance.ToString(strFormatter);
                        dr["ProductAmount"] = dClientBalance.ToString(strFormatter);
                    }
                    
                    // Only some product sources return a cut-off time. When the column is missing,
                    // CutOffTime is left unset.
                    if (dsProductBalance.Tables[0].Columns.Contains("dtCutOffTime"))
                    {
                        dr["CutOffTime"] =  Convert.ToString(dsProductBalance.Tables[0].Rows[i]["dtCutOffTime"]);
                    }
                    dtFilteredProductBalance.Rows.Add(dr);

                }
            }

            if (objUser.ProductsAllowed != null && objUser.ProductsAllowed.Count > 0)
            {
                StringBuilder sb = new StringBuilder();
                System.Collections.IEnumerator en = objUser.ProductsAllowed.Keys.GetEnumerator();
                // A key of "2" sets bNoCMR only when IS_ONLY_RTA_DIRECT_TRANSFER_MODE is false. A
                // key of "3" sets bNoDemat. The loop stops early once both flags are set.
                bool bNoDemat = false, bNoCMR = false;
                while (en.MoveNext())
                {
                    if (en.Current.ToString() == "2" && FT.GenericBL.MFConfigManager.IS_ONLY_RTA_DIRECT_TRANSFER_MODE == false)
                        bNoCMR = true;
                    else if (en.Current.ToString() == "3")
                        bNoDemat = true;
                    if (bNoDemat == true)
                    {
                        if (bNoCMR == true)
                            break;
                    }
                    else { continue; }
                }
                // With neither flag set, ids 7 and 8 are excluded. With only bNoDemat set, 8 is
                // excluded. With only bNoCMR set, 7 is excluded. With both set, the filter uses
                // -1, which keeps every product row.
                if (bNoCMR == false && bNoDemat == false)
                {
                    sb.Append("7,8,");
                }
                else if (bNoCMR == false)
                {
                    sb.Append("8,");
                }
                else if (bNoDemat == false)
                {
                    sb.Append("7,");
                }
                else
                {
                    sb.Append("-1,");
                }

                // This drops the trailing comma and wraps the list. For example, "8," becomes the
                // filter "ProductId  not in (8)".
                sb.Remove(sb.Length - 1, 1);
                sb.Append(")");
                sb.Insert(0, "ProductId  not in (");
                IEnumerator e = dtFilteredProductBalance.Select(sb.ToString()).GetEnumerator();
                if (dtProductBalance == null)
                {
                    dtProductBalance = new DataTable();
                }
                // The clone copies the columns but no rows. The matching rows are then copied in
                // by value through ItemArray.
                dtProductBalance = dtFilteredProductBalance.Clone();
                while (e.MoveNext())
                {
                    DataRow dr = (DataRow)e.Current;
                    dtProductBalance.Rows.Add(dr.ItemArray);
                }
                dtFilteredProductBalance = dtProductBalance;
            }
            if (dtFilteredProductBalance != null)
            {
                // The same table goes into session and is bound to both the grid and the repeater,
                // so all three show the same rows.
                Session["ProductBalance"] = dtFilteredProductBalance;
                gvProductBalance.DataSource = dtFilteredProductBalance;
                gvProductBalance.DataBind();
                {
                    rptrProductBalance.DataSource = dtFilteredProductBalance;
                    rptrProductBalance.DataBind();

                }
                dtFilteredProductBalance.Dispose();
            }
            else
            {
                gvProductBalance.Style.Add("display", "none");
                FT.LogWriter.WriteLog("FundAllocation.aspx", "CreateProductBalanceTable", "PG");
            }
        }
        catch (Exception exe)
        {
            FT.LogWriter.WriteLog("FundAllocation.aspx", "CreateProductBalanceTable", exe.ToString(), "PG");
        }
    }
    
}
