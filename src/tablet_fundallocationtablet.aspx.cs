/*
 * Code-behind for a fund allocation page: it checks the signed-in user, chooses a view, and binds
 * allocation, released-fund and periodicity grids from numbered tables of a DataSet returned by
 * PGEngine. Page state survives postbacks through ViewState-backed properties rather than fields.
 * On first load, Page_Load loads product types, then fetches allocation tables and passes them to
 * BindData, unless table 4 carries a message. Later postbacks rebind the grids from the radio
 * list, the View button, the periodicity dropdown and the periodicity submit. Exceptions in most
 * handlers are caught and reported through eBuzzEngine.SendMessage instead of being rethrown.
 */
using System;
using System.Data;
using System.Resources;
using System.Collections;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Xsl;
using System.Net.Mail;
using System.Security.Cryptography;
using System.Web.Mail;
using System.Security.Cryptography.X509Certificates;

using eBuzz;
using eBuzz.Controls;
using eBuzz.Engines;
using eBuzz.Commons;


public partial class PaymentGateway_FundAllocation : TabletBase
{
    #region Variables
    public string refno = "1017053682";
    public string uploadfiles;
    public DataSet DsData;

    public DataSet mdsDetail;
    eBuzzEngine engine = new eBuzzEngine();
    /// <summary>
    /// This instance is used only for InsertPartialPGFundPeriodicity; the other PGEngine calls in
    /// this class are static.
    /// </summary>
    PGEngine pgengine = new PGEngine();
    DataSet dsTmp;
    DataView dv1;
    DataSet ds;
    /// <summary>
    /// mdtblProduct through mdtblProduct7 keep DataTables in ViewState so they survive postbacks. A
    /// getter returns null until its table has been set, and each stored table adds to the page's
    /// serialized state.
    /// </summary>
    DataTable mdtblProduct
    {
        set
        {
            ViewState["mdtblProduct"] = value;
        }
        get
        {
            return (DataTable)ViewState["mdtblProduct"];
        }
    }
    DataTable mdtblProduct1
    {
        set
        {
            ViewState["mdtblProduct1"] = value;
        }
        get
        {
            return (DataTable)ViewState["mdtblProduct1"];
        }
    }
    DataTable mdtblProduct2
    {
        set
        {
            ViewState["mdtblProduct2"] = value;
        }
        get
        {
            return (DataTable)ViewState["mdtblProduct2"];
        }
    }
    DataTable mdtblProduct3
    {
        set
        {
            ViewState["mdtblProduct3"] = value;
        }
        get
        {
            return (DataTable)ViewState["mdtblProduct3"];
        }
    }
    DataTable mdtblProduct4
    {
        set
        {
            ViewState["mdtblProduct4"] = value;
        }
        get
        {
            return (DataTable)ViewState["mdtblProduct4"];
        }
    }
    DataTable mdtblProduct5
    {
        set
        {
            ViewState["mdtblProduct5"] = value;
        }
        get
        {
            return (DataTable)ViewState["mdtblProduct5"];
        }
    }
    DataTable mdtblProduct6
    {
        set
        {
            ViewState["mdtblProduct6"] = value;
        }
        get
        {
            return (DataTable)ViewState["mdtblProduct6"];
        }
    }
    DataTable mdtblProduct7
    {
        set
        {
            ViewState["mdtblProduct7"] = value;
        }
        get
        {
            return (DataTable)ViewState["mdtblProduct7"];
        }
    }
    /// <summary>
    /// Convert.ToString of a missing entry returns an empty string, so this never returns null.
    /// </summary>
    protected string menuid
    {
        set
        {
            ViewState["menuid"] = value;
        }
        get
        {
            return Convert.ToString(ViewState["menuid"]);
        }
    }
    /// <summary>
    /// Convert.ToInt32 of a missing entry returns 0. Unset integer properties such as this one,
    /// mintemploginid and UserID therefore read as 0.
    /// </summary>
    protected int userregionid
    {
        set
        {
            ViewState["userregionid"] = value;
        }
        get
        {
            return Convert.ToInt32(ViewState["userregionid"]);
        }
    }

    protected int mintemploginid
    {
        set
        {
            ViewState["mintemploginid"] = value;
        }
        get
        {
            return Convert.ToInt32(ViewState["mintemploginid"]);
        }
    }
    /// <summary>
    /// UserID and mintemploginid are set only on the first load with exactly one product row, and
    /// later postbacks read them back from ViewState.
    /// </summary>
    protected int UserID
    {
        set
        {
            ViewState["UserID"] = value;
        }
        get
        {
            return Convert.ToInt32(ViewState["UserID"]);
        }
    }

    /// <summary>
    /// Returns DateTime.MinValue (default) when nothing has been stored or the stored value prints
    /// as an empty string. Otherwise it converts the stored value back to a DateTime.
    /// </summary>
    DateTime Fromdate
    {
        set
        {
            ViewState["Fromdate"] = value;
        }
        get
        {
            if ((ViewState["Fromdate"] != null) && (ViewState["Fromdate"].ToString() != ""))
            {
                return Convert.ToDateTime(ViewState["Fromdate"]);
            }
            else
            {
                return default(DateTime);
            }
        }
    }
    DateTime Todate
    {
        set
        {
            ViewState["Todate"] = value;
        }
        get
        {
            if ((ViewState["Todate"] != null) && (ViewState["Todate"].ToString() != ""))
            {
                return Convert.ToDateTime(ViewState["Todate"]);
            }
            else
            {
                return default(DateTime);
            }
        }
    }
    /// <summary>
    /// Same guard as the date properties: an unset or empty entry reads as 0 instead of throwing.
    /// </summary>
    decimal TotalAmountTo
    {
        set
        {
            ViewState["TotalAmountTo"] = value;
        }
        get
        {
            if ((ViewState["TotalAmountTo"] != null) && (ViewState["TotalAmountTo"].ToString() != ""))
            {
                return Convert.ToDecimal(ViewState["TotalAmountTo"]);
            }
            else
            {
                return 0;
            }
        }
    }
    decimal TotalAmountFrom
    {
        set
        {
            ViewState["TotalAmountFrom"] = value;
        }
        get
        {
            if ((ViewState["TotalAmountFrom"] != null) && (ViewState["TotalAmountFrom"].ToString() != ""))
            {
                return Convert.ToDecimal(ViewState["TotalAmountFrom"]);
            }
            else
            {
                return 0;
            }
        }
    }


    #endregion
    #region Events
    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            // A null employee ID for the session user means no access. The master page's message
            // label is set, the access-denied view is shown, the header control is hidden, and the
            // return skips all binding.
            if (UserInfo.GetEmpId(Session["UserCode"].ToString()) == null)
            {
                System.Web.UI.HtmlControls.HtmlGenericControl lblMessage =
                 (System.Web.UI.HtmlControls.HtmlGenericControl)Page.Master.FindControl("lblMessage");

                lblMessage.InnerHtml = "Access denied. Please contact Admin.";
                uvAccessDenied.ActiveViewIndex = 1;
                uvErrMess.ActiveViewIndex = 0;
                Control MyHeader = Page.Master.FindControl("header");

                MyHeader.FindControl("wctHeader").Visible = false;
                return;
            }
            // Binding happens only on the first request. On postbacks the grids and dropdowns keep
            // their values through ViewState.
            if (!IsPostBack)
            {
                DsData = PGEngine.GetPGProducts("-2", "", "", int.Parse(HttpContext.Current.Session["RoleId"].ToString()), int.Parse(UserInfo.GetEmpId(Session["UserCode"].ToString()).ToString()));
                // The row count of table 5 picks the view. Zero rows shows vwProdAccessDenied,
                // exactly one row loads the product view and data, and two or more rows show
                // vwErrorMessage.
                if (DsData.Tables[5].Rows.Count == 0)
                {
                    mvwProdPeriodicity.SetActiveView(vwProdAccessDenied);
                }
                else if (DsData.Tables[5].Rows.Count == 1)
                {
                    mvwProdPeriodicity.SetActiveView(vwProduct);
                    mintemploginid = int.Parse(UserInfo.GetEmpId(Session["UserCode"].ToString()).ToString());
                    UserID = int.Parse(UserInfo.GetUserId(Session["UserCode"].ToString()).ToString());
                    EditFundAllocatoinDisable();
                    BindSearchCriteria();
                    uvErrMessPaymenetReport.ActiveViewIndex = 0;
                    // DsData is reused for the allocation tables. If table 4 has any rows, the
                    // first cell of its first row is shown as a message and the grids are not
                    // bound.
                    DsData = PGEngine.GetPGAllocationFromTables(int.Parse(UserInfo.GetEmpId(Session["UserCode"].ToString()).ToString()), dsProduct1.fcRegionID, ddlProductType.SelectedValue);
                    if (DsData.Tables[4].Rows.Count > 0)
                    {
                        lblMessagePaymenetReport.Text = DsData.Tables[4].Rows[0][0].ToString();
                        uvErrMessPaymenetReport.ActiveViewIndex = 1;
                    }
                    else
                    {
                        BindData(DsData);
                    }
                    // Index 0 is paired with "Release From", the same mapping
                    // rdbTransactionType_SelectedIndexChanged applies.
                    rdbTransactionType.SelectedIndex = 0;
                    lblTransacionType.Text = "Release From";
                }
                else
                {
                    mvwProdPeriodicity.SetActiveView(vwErrorMessage);
                }
            }
        }
        catch (Exception ex)
        {
            eBuzzEngine.SendMessage(ex.Message, ex.StackTrace, Session["UserCode"].ToString(), "Page_PreRender", "PaymentGateway_FundAllocation.aspx", ex.Source);
        }
    }
    /// <summary>
    /// Repeats the allocation fetch from Page_Load. uvErrMessPaymenetReport and uvPaymentReport are
    /// switched in opposite directions: a message row shows the message and hides the report, and
    /// data binds the grids and shows the report.
    /// </summary>
    protected void btnView_Click(object sender, EventArgs e)
    {
        try
        {
            DsData = PGEngine.GetPGAllocationFromTables(int.Parse(UserInfo.GetEmpId(Session["UserCode"].ToString()).ToString()), dsProduct1.fcRegionID, ddlProductType.SelectedValue);
            if (DsData.Tables[4].Rows.Count > 0)
            {
                lblMessagePaymenetReport.Text = DsData.Tables[4].Rows[0][0].ToString();
                uvErrMessPaymenetReport.ActiveViewIndex = 1;
                uvPaymentReport.ActiveViewIndex = 0;
            }
            else
            {
                BindData(DsData);
                uvErrMessPaymenetReport.ActiveViewIndex = 0;
                uvPaymentReport.ActiveViewIndex = 1;
            }
        }
        catch (Exception ex)
        {
            eBuzzEngine.SendMessage(ex.Message, ex.StackTrace, Session["UserCode"].ToString(), "btnView_Click", "PaymentGateway_FundAllocation.aspx", ex.Source);
        }
    }

    protected void dgFundAllocation_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        try
        {
            // Only data rows get the hover and click script, so the header and footer rows stay
            // inert.
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                e.Row.Attributes.Add("onmouseover", "this.style.backgroundColor='#A3A3E3'");

                e.Row.Attributes.Add("onmouseout", "this.style.backgroundColor='#FFFFFF'");

                // Passes the zero-based row index to the client function. For example, the third
                // data row produces "return Getvalues(2);".
                e.Row.Attributes.Add("onclick", "return Getvalues(" + e.Row.RowIndex.ToString() + ");");
            }
        }
        catch (Exception ex)
        {
            eBuzzEngine.SendMessage(ex.Message, ex.StackTrace, Session["UserCode"].ToString(), "dgUserRegions_RowDataBound", "sa_adduserproducts_br.aspx", ex.Source);
        }
    }
    /// <summary>
    /// Builds a client onclick call for spnAction from thirteen label texts. Only the fund type is
    /// quoted, so every other label must render as a valid script literal, such as a number, for
    /// the call to parse. If a label is missing, the exception is reported and no onclick is
    /// attached.
    /// </summary>
    protected void dgCurrentAllocation_ItemDataBound(object sender, DataGridItemEventArgs e)
    {
        try
        {
            Label lblSno = (Label)e.Item.FindControl("lblSno");
            Label lblFundType = (Label)e.Item.FindControl("ChildlblFundType");
            Label lblIndent = (Label)e.Item.FindControl("ChildlblIndent");
            Label lblMemo = (Label)e.Item.FindControl("ChildlblMemo");
            Label lblProductId = (Label)e.Item.FindControl("ChildlblProductId");
            Label lblToRegionId = (Label)e.Item.FindControl("ChildlblToRegionId");
            Label lblFromRegionId = (Label)e.Item.FindControl("ChildlblFromRegionId");
            Label lblOpeningBalance = (Label)e.Item.FindControl("ChildlblOpeningBalance");
            Label lblFromClose = (Label)e.Item.FindControl("ChildlblFromClose");
            Label lblToClose = (Label)e.Item.FindControl("ChildlblToClose");
            Label lblToOpeningBalance = (Label)e.Item.FindControl("ChildlblToOpeningBalance");
            Label lblFromCents = (Label)e.Item.FindControl("ChildlblFromCents");
            Label lblToCents = (Label)e.Item.FindControl("ChildlblToCents");
            HtmlGenericControl spnAction = (HtmlGenericControl)e.Item.FindControl("spnAction");

            if (e.Item.ItemType == ListItemType.AlternatingItem)
            {
                spnAction.Attributes.Add("onclick", "EditCurrentAllocatoin(" + lblSno.Text + ", '" + lblFundType.Text + "', " + lblIndent.Text + ", " + lblMemo.Text + "," + lblProductId.Text + ", " + lblToRegionId.Text + ", " + lblFromRegionId.Text + ", " + lblOpeningBalance.Text + ", " + lblFromClose.Text + ", " + lblToClose.Text + ", " + lblToOpeningBalance.Text + "," + lblFromCents.Text + "," + lblToCents.Text + ");");
            }
            else
            {
                spnAction.Attributes.Add("onclick", "EditCurrentAllocatoin(" + lblSno.Text + ", '" + lblFundType.Text + "', " + lblIndent.Text + ", " + lblMemo.Text + "," + lblProductId.Text + ", " + lblToRegionId.Text + ", " + lblFromRegionId.Text + ", " + lblOpeningBalance.Text + ", " + lblFromClose.Text + ", " + lblToClose.Text + ", " + lblToOpeningBalance.Text + "," + lblFromCents.Text + "," + lblToCents.Text + ");");
            }
        }
        catch (Exception Ex)
        {
            eBuzzEngine.SendMessage(Ex.Message, Ex.StackTrace, Session["UserCode"].ToString(), "dgCurrentAllocation_ItemDataBound", "PaymentGateway_FundAllocation.aspx", Ex.Source);
        }
    }

    #endregion

    #region Operations

    /// <summary>
    /// Needs at least seven tables: table 0 feeds dgCurrentAllocation, table 3 feeds
    /// dgFundsReleased and table 6 feeds dgPeriodicity. When a source table is empty, an empty
    /// table carrying the column names is bound instead, so the grid binds with zero rows.
    /// </summary>
    void BindData(DataSet ds)
    {
        try
        {
            if (ds.Tables[0].Rows.Count > 0)
            {
                eBuzzEngine.BindDataSet2GridView(ds.Tables[0], dgCurrentAllocation);
                // The footer is switched on only on this path, when current allocation rows exist.
                dgCurrentAllocation.ShowFooter = true;
            }
            else
            {
                DataTable dt = new DataTable();
                dt.Columns.Add("PgTransactionId");
                dt.Columns.Add("RegionId");
                dt.Columns.Add("RegionName");
                dt.Columns.Add("ProductId");
                dt.Columns.Add("ProductName");
                dt.Columns.Add("OpeningBalance");
                dt.Columns.Add("Indent");
                dt.Columns.Add("NetBalance");
                dt.Columns.Add("Fromclose");
                dt.Columns.Add("Toclose");
                eBuzzEngine.BindDataTable2GridView(dt, dgCurrentAllocation);
            }
            if (ds.Tables[3].Rows.Count > 0)
            {
                eBuzzEngine.BindDataSet2GridView(ds.Tables[3], dgFundsReleased);
            }
            else
            {
                DataTable dt = new DataTable();
                dt.Columns.Add("FundType");
                dt.Columns.Add("ToRegion");
                dt.Columns.Add("FromRegion");
                dt.Columns.Add("ProductName");
                dt.Columns.Add("OpeningBalance");
                dt.Columns.Add("Indent");
                dt.Columns.Add("NetBalance");
                dt.Columns.Add("Fromclose");
                dt.Columns.Add("Toclose");
                eBuzzEngine.BindDataTable2GridView(dt, dgFundsReleased);
            }

            if (ds.Tables[6].Rows.Count > 0)
            {
                eBuzzEngine.BindDataSet2GridView(ds.Tables[6], dgPeriodicity);
            }
            else
            {
                DataTable dt = new DataTable();
                dt.Columns.Add("FromBalancePeriodicity");
                dt.Columns.Add("ToBalancePeriodicity");
                dt.Columns.Add("MoveToPeriodicity");
                // Amount is typed decimal and CreatedDate DateTime. The other added columns
                // default to string.
                dt.Columns.Add("Amount", typeof(decimal));
                dt.Columns.Add("CreatedBy");
                dt.Columns.Add("CreatedDate", typeof(DateTime));
                eBuzzEngine.BindDataTable2GridView(dt, dgPeriodicity);
            }
        }
        catch (Exception ex)
        {
            eBuzzEngine.SendMessage(ex.Message, ex.StackTrace, Session["UserCode"].ToString(), "BindData", "PaymentGateway_FundAllocation.aspx", ex.Source);
        }
    }
    #endregion

    #region Added

    /// <summary>
    /// Creates the Hashtable in ViewState on first read, so callers never get null.
    /// </summary>
    private Hashtable SortedColumns
    {
        get
        {
            if (ViewState["SortedColumns"] == null)
                ViewState["SortedColumns"] = new Hashtable();

            return (Hashtable)ViewState["SortedColumns"];
        }
    }
    /// <summary>
    /// Binds product types with ProductTypeName as text and PGProductID as value. The "All" item
    /// with value "0" is inserted after DataBind because DataBind replaces the existing items.
    /// </summary>
    void BindSearchCriteria()
    {
        try
        {
            ddlProductType.DataSource = LoadProductTypes().Tables[0];
            ddlProductType.DataTextField = "ProductTypeName";
            ddlProductType.DataValueField = "PGProductID";
            ddlProductType.DataBind();
            ddlProductType.Items.Insert(0, "All");
            ddlProductType.Items[0].Value = "0";
        }
        catch (Exception Ex)
        {
            eBuzzEngine.SendMessage(Ex.Message, Ex.StackTrace, Session["UserCode"].ToString(), "BindSearchCriteria", "PaymentGateway_FundAllocation.aspx", Ex.Source);
        }
    }
    /// <summary>
    /// Returns table 0 of the states DataSet from a new eBuzzEngine instance.
    /// </summary>
    private DataTable StateData()
    {
        eBuzzEngine engobj = new eBuzzEngine();
        DataSet MdtblStateControl = engobj.GetAllStates();
        return MdtblStateControl.Tables[0];
    }

    /// <summary>
    /// Locks the product type dropdown and copies its selected value into dsProduct1 before hiding
    /// that control. Update() refreshes udtpnlProducts during a partial postback, which requires
    /// that panel's UpdateMode to be Conditional.
    /// </summary>
    protected void EditFundAllocatoinDisable()
    {
        ddlProductType.Enabled = false;
        dsProduct1.SetProductDDL = ddlProductType.SelectedValue;
        dsProduct1.Visible = false;
        udtpnlProducts.Update();
    }

    /// <summary>
    /// The argument chooses both the status flag and the source table. 1 uses ReleaseTo with table
    /// 1; any other value uses ReleaseFrom with table 2. Nothing is bound unless the argument
    /// equals the radio list's current index, which holds when called from
    /// rdbTransactionType_SelectedIndexChanged.
    /// </summary>
    void BindGrid(int Fromtable)
    {
        if (Fromtable == 1)
        {
            if (Fromtable == rdbTransactionType.SelectedIndex)
            {
                try
                {
                    int StatusFlag = (int)PGEngine.PGModuleList.ReleaseTo;
                    ds = PGEngine.GetAllocatedProductDetails(dsProduct1.fcProductID, int.Parse(UserInfo.GetRegionId(Session["UserCode"].ToString()).ToString()), StatusFlag, int.Parse(UserInfo.GetEmpId(Session["UserCode"].ToString()).ToString()), Session["RoleFlag"].ToString(), dsProduct1.fcRegionID);
                    if (ds.Tables[1].Rows.Count > 0)
                    {
                        // Keeps the bound table in ViewState across postbacks. Any stored sort
                        // expression, for example "RegionName DESC", is applied to the view before
                        // binding.
                        ViewState["dataSource"] = ds.Tables[1];
                        dv1 = new DataView(ds.Tables[1]);

                        if (ViewState["sort"] != null)
                            dv1.Sort = ViewState["sort"] as string;

                        eBuzzEngine.BindDataView2GridView(dv1, dgFundsReleased);

                    }
                    else
                    {
                        DataTable dt = new DataTable();
                        // Binding an empty table clears rows left over from an earlier bind.
                        eBuzzEngine.BindDataTable2GridView(dt, dgFundsReleased);
                    }

                }
                catch (Exception Ex)
                {
                    eBuzzEngine.SendMessage(Ex.Message, Ex.StackTrace, Session["UserCode"].ToString(), "BindGrid", "PaymentGateway_FundAllocation.aspx", Ex.Source);

                }
            }

        }
        else
        {
            if (Fromtable == rdbTransactionType.SelectedIndex)
            {
                try
                {
                    int StatusFlag = (int)PGEngine.PGModuleList.ReleaseFrom;
                    ds = PGEngine.GetAllocatedProductDetails(dsProduct1.fcProductID, int.Parse(UserInfo.GetRegionId(Session["UserCode"].ToString()).ToString()), StatusFlag, int.Parse(UserInfo.GetEmpId(Session["UserCode"].ToString()).ToString()), Session["RoleFlag"].ToString(), dsProduct1.fcRegionID);
                    if (ds.Tables[2].Rows.Count > 0)
                    {
                        ViewState["dataSource"] = ds.Tables[2];
                        dv1 = new DataView(ds.Tables[2]);

                        if (ViewState["sort"] != null)
                            dv1.Sort = ViewState["sort"] as string;

                        eBuzzEngine.BindDataView2GridView(dv1, dgFundsReleased);

                    }
                    else
                    {
                        DataTable dt = new DataTable();
                        eBuzzEngine.BindDataTable2GridView(dt, dgFundsReleased);
                    }

                }
                catch (Exception Ex)
                {
                    eBuzzEngine.SendMessage(Ex.Message, Ex.StackTrace, Session["UserCode"].ToString(), "BindGrid", "PaymentGateway_FundAllocation.aspx", Ex.Source);

                }
            }

        }
    }

    public DataSet LoadProductTypes()
    {
        string PGUnits = null;
        // PGUnits is passed as null. The result feeds BindSearchCriteria, which reads its table 0.
        return PGEngine.GetPGProducts("-1", "", PGUnits, int.Parse(HttpContext.Current.Session["RoleId"].ToString()), int.Parse(UserInfo.GetEmpId(Session["UserCode"].ToString()).ToString()));
    }
    protected void rdbTransactionType_SelectedIndexChanged(object sender, EventArgs e)
    {
        // Index 0 maps to "Release From" and every other index maps to "Release To". The grid is
        // then rebound for that index.
        if (rdbTransactionType.SelectedIndex == 0)
        {
            lblTransacionType.Text = "Release From";
        }
        else
        {

            lblTransacionType.Text = "Release To";

        }
        BindGrid(rdbTransactionType.SelectedIndex);
    }
    protected void dgFundsReleased_ItemDataBound(object sender, DataGridItemEventArgs e)
    {
        // Only item and alternating item rows get hover script; header, footer and edit rows are
        // skipped.
        if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
        {
            e.Item.Attributes.Add("onmouseover", "this.style.backgroundColor='#A3A3E3'");

            e.Item.Attributes.Add("onmouseout", "this.style.backgroundColor='#FFFFFF'");

        }
    }
    protected void dgFundsReleased_PreRender(object sender, EventArgs e)
    {
        // When no row is being edited, the footer height is 0 and there are items, this stores the
        // grid name, page count, current page and two markers. For example, page 0 of 3 gives
        // "dgFundsReleased,3,0,No,N".
        if (dgFundsReleased.EditItemIndex == -1 && dgFundsReleased.FooterStyle.Height.Value == 0 && dgFundsReleased.Items.Count > 0) SplitPageIndex.Value = "dgFundsReleased" + "," + dgFundsReleased.PageCount + "," + dgFundsReleased.CurrentPageIndex + "," + "No" + "," + "N";
        foreach (DataGridItem dgi in dgFundsReleased.Items)
        {
            // Writes only while the value is still empty, so the first Item or EditItem row wins.
            // Its index and first cell text are recorded, for example
            // "dgFundsReleased,3,0,0,<first cell text>"; alternating rows never qualify.
            if (SplitPageIndex.Value == "")
            {
                if (dgi.ItemType == ListItemType.Item || dgi.ItemType == ListItemType.EditItem) SplitPageIndex.Value = "dgFundsReleased" + "," + dgFundsReleased.PageCount + "," + dgFundsReleased.CurrentPageIndex + "," + dgi.ItemIndex + "," + dgi.Cells[0].Text;
            }
        }
    }

    protected void dgCurrentAllocation_ItemCommand(object source, DataGridCommandEventArgs e)
    {
        if (e.CommandName == "Edit")
        {
            ValidateData.InnerHtml = "";
            int StatusFlag = 5;
            // An empty or "0" command argument stops the edit with a prompt to select a product
            // type. The return also skips setting ddlToRegion and the edit-mode flag below.
            if ((!(string.IsNullOrEmpty(e.CommandArgument.ToString()))) && (e.CommandArgument.ToString() != "0"))
            {
                dsProduct1.SetProductDDL = ((Label)e.Item.FindControl("ChildlblProductId")).Text;
                dsProduct1.SetRegionDDL = ((Label)e.Item.FindControl("ChildlblToRegionId")).Text;
                dsProduct1.SetRegionDDL = ((Label)e.Item.FindControl("ChildlblFromRegionId")).Text;
                lblClosingBalance.Text = ((Label)e.Item.FindControl("ChildlblFromClose")).Text;
                lblToClosingBalance.Text = ((Label)e.Item.FindControl("ChildlblToClose")).Text;

                dsProduct1.SetProductDDL = ((Label)e.Item.FindControl("ChildlblProductId")).Text;


                string[] ProductId = new string[1];
                ProductId[0] = ((Label)e.Item.FindControl("ChildlblProductId")).Text;

                string[] FromRegionId = new string[1];
                FromRegionId[0] = ((Label)e.Item.FindControl("ChildlblFromRegionId")).Text;

                string[] ToRegionId = new string[1];
                ToRegionId[0] = ((Label)e.Item.FindControl("ChildlblToRegionId")).Text;

                string[] OpBal = new string[1];
                // An empty bound cell renders as "&nbsp;". That text is read as an opening balance
                // of "0", and below as blank cents text.
                OpBal[0] = (((Label)e.Item.FindControl("ChildlblOpeningBalance")).Text == "&nbsp;" ? "0" : ((Label)e.Item.FindControl("ChildlblOpeningBalance")).Text);
                dsProduct1.SetOpeningBalance = OpBal;
                dsProduct1.SetToOpeningBalance(StatusFlag, 0, FromRegionId, ToRegionId);
                dsProduct1.SetOpeningBalance = OpBal;
                dsProduct1.SetToOpeningBalance(StatusFlag, 0, FromRegionId, ToRegionId);

                txtFromCents.Text = ((Label)e.Item.FindControl("ChildlblFromCents")).Text == "&nbsp;" ? "" : ((Label)e.Item.FindControl("ChildlblFromCents")).Text;
                txtToCents.Text = ((Label)e.Item.FindControl("ChildlblToCents")).Text == "&nbsp;" ? "" : ((Label)e.Item.FindControl("ChildlblToCents")).Text;

                udtpnlProducts.Update();
                dsProduct1.Visible = false;

                // Switches the main view to the fund form and refreshes udtpnlmain so the change
                // reaches a partial postback.
                mvwPaymentGateway.SetActiveView(vwFund);
                udtpnlmain.Update();

                // Only "Opening Balance" makes the net balance editable and hides the cent fields.
                // Indent and every other fund type leave it read-only.
                if (rdbFundType.SelectedValue == "Opening Balance")
                {
                    txtNetBalance.Enabled = true;
                    tdHideCentValues.Visible = false;
                }
                else if (rdbFundType.SelectedValue == "Indent")
                {
                    txtNetBalance.Enabled = false;
                }
                else
                {
                    txtNetBalance.Enabled = false;

                }

                ddlProductType.SelectedValue = dsProduct1.fcProductTypeID;
                dsProduct1.SetProductDDL = ((Label)e.Item.FindControl("ChildlblProductId")).Text;
                // Selects the rdoProducts item whose value equals the product ID. If several
                // match, the last one stays selected; if none match, the selection is unchanged.
                for (int count = 0; count < rdoProducts.Items.Count; count++)
                {
                    if (dsProduct1.fcProductID == rdoProducts.Items[count].Value)
                    {
                        rdoProducts.SelectedIndex = count;
                    }
                }
            }
            else
            {
                ValidateData.InnerHtml = "Please select Product Type";
                return;
            }
            ddlToRegion.SelectedValue = ((Label)e.Item.FindControl("ChildlblToRegionId")).Text;
            // Records in a hidden field that the fund form was opened from a grid row.
            hFromEditMode.Value = "True";
        }
        else if (e.CommandName == "Return")
        {
            // Clears edit mode on the grid; no rebind happens in this branch.
            dgCurrentAllocation.EditItemIndex = -1;
        }
    }

    protected void btnSubmit_Click(object sender, EventArgs e)
    {
        // Sets the hidden marker to "1"; no data is saved on the server here.
        btnSubmittedPaymentGateway.Value = "1";
    }
    protected void dgCurrentAllocation_DataBound(object sender, EventArgs e)
    {
        // Hides, rather than removes, each row whose fund type label in cell 1 reads "Online".
        // Hidden rows still count in Items.
        for (int i = dgCurrentAllocation.Items.Count - 1; i >= 0; i--)
        {
            DataGridItem dgi = dgCurrentAllocation.Items[i];
            Label lblOnlineMode = (Label)dgi.Cells[1].FindControl("lblFundType");
            if(lblOnlineMode.Text == "Online")
            {
                dgi.Visible = false;
            }
        }
    }
    protected void ddlMoveToPeriodicity_SelectedIndexChanged(object sender, EventArgs e)
    {
        // Loads the balance for the selected target period. The first row of table 0 must exist
        // and carry a ToBalance column.
        DsData = PGEngine.GetPGFundPeriodicity(int.Parse(UserInfo.GetEmpId(Session["UserCode"].ToString()).ToString()), dsProduct1.fcRegionID, ddlProductType.SelectedValue, ddlMoveToPeriod.SelectedValue);

        // Rounds to two places with the default to-even rule. For example, 1234.565 displays as
        // 1234.56 and 1234.567 as 1234.57.
        lblToBalancePeriod.Text = Math.Round(Convert.ToDecimal(DsData.Tables[0].Rows[0]["ToBalance"]), 2).ToString();
        lblMessage.InnerHtml = "";
        // Clears the amount after each period change, so an amount typed for one period is not
        // submitted for another.
        txtPeriodAmount.Text = "";
    }
    protected void btnSubmitPeriodicity_Click(object sender, EventArgs e)
    {
        try
        {
            // Marks the hidden field "2" before the insert, so it is set even when the insert
            // fails.
            btnSubmittedPeriodictyAllocation.Value = "2";
            int Result;
            // Every role except FinanceHO passes its employee ID as the final argument; FinanceHO
            // passes 0.
            if (!(UserInfo.GetRoleId(Session["UserCode"].ToString()) == (int)eBuzzEngine.UserRoles.FinanceHO))
            {
                // decimal.Parse throws on an empty or non-numeric amount. The catch below then
                // reports the error and no insert or rebind takes place.
                Result = pgengine.InsertPartialPGFundPeriodicity(int.Parse(UserInfo.GetEmpId(Session["UserCode"].ToString()).ToString()), dsProduct1.fcRegionID, ddlProductType.SelectedValue, ddlMoveFromPeriod.SelectedValue, ddlMoveToPeriod.SelectedValue, decimal.Parse(txtPeriodAmount.Text), int.Parse(UserInfo.GetEmpId(Session["UserCode"].ToString()).ToString()));
            }
            else
            {
                Result = pgengine.InsertPartialPGFundPeriodicity(int.Parse(UserInfo.GetEmpId(Session["UserCode"].ToString()).ToString()), dsProduct1.fcRegionID, ddlProductType.SelectedValue, ddlMoveFromPeriod.SelectedValue, ddlMoveToPeriod.SelectedValue, decimal.Parse(txtPeriodAmount.Text), 0);
            }

            // Only a result of 1 sets the success text; any other result leaves the message label
            // unchanged.
            if (Result == 1)
            {
                lblPeriodMessage.Text = "Periodicity Allocation Submitted Successfully";
            }
            // Reloads and rebinds every grid after the insert, whatever the result, so
            // dgPeriodicity reflects the stored rows.
            DsData = PGEngine.GetPGAllocationFromTables(int.Parse(UserInfo.GetEmpId(Session["UserCode"].ToString()).ToString()), dsProduct1.fcRegionID, ddlProductType.SelectedValue);
            BindData(DsData);
        }
        catch (Exception ex)
        {
            eBuzzEngine.SendMessage(ex.Message, ex.StackTrace, Session["UserCode"].ToString(), "btnSubmitPeriodicity_Click", "PaymentGateway_FundAllocation", ex.Source);
        }
    }
    #endregion
}
