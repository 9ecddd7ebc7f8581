/*
 * Declares the page controls that the other parts of this partial class refer to, as protected
 * fields typed like those controls. A field's name has to equal a control's ID for the page to set
 * that field.
 */
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

// The controls of ~/PaymentGateway/FundAllocation.aspx that the code-behind uses and the designer file does not declare.
public partial class PaymentGateway_FundAllocation
{
    protected MultiView uvAccessDenied, uvErrMess, uvErrMessPaymenetReport, uvPaymentReport, mvwPaymentGateway;
    protected View vwProdAccessDenied, vwErrorMessage, vwProduct, vwFund;
    protected Label lblMessagePaymenetReport, lblTransacionType, lblClosingBalance, lblToClosingBalance;
    protected DropDownList ddlProductType, ddlToRegion;
    protected RadioButtonList rdbTransactionType, rdbFundType, rdoProducts;
    protected DataGrid dgCurrentAllocation, dgFundsReleased;
    /// <summary>
    /// dgPeriodicity is a GridView, while the other grids are DataGrids. eBuzzEngine's Bind accepts
    /// either kind.
    /// </summary>
    protected GridView dgPeriodicity;
    protected UpdatePanel udtpnlProducts, udtpnlmain;
    protected HiddenField SplitPageIndex, hFromEditMode, btnSubmittedPaymentGateway, btnSubmittedPeriodictyAllocation;
    protected HtmlGenericControl ValidateData, lblMessage;
    protected TextBox txtFromCents, txtToCents, txtNetBalance;
    protected HtmlTableCell tdHideCentValues;
    /// <summary>
    /// dsProduct1 is the product and region selector that reads balances through PGEngine.
    /// </summary>
    protected eBuzz.Controls.dsProduct dsProduct1;
}
