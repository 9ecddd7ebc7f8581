/// <summary>
/// PaymentGateway_FundAllocation class: the controls of ~/tablet/fundallocationtablet.aspx
/// that the code-behind uses and tablet_fundallocationtablet.aspx.designer.cs does not declare.
/// </summary>
/// <remarks>
/// Auto-generated partial class.
/// </remarks>
public partial class PaymentGateway_FundAllocation {

    protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
    protected global::System.Web.UI.HtmlControls.HtmlForm frmPGFundAllocation;
    protected global::System.Web.UI.WebControls.PlaceHolder PopupHeader1;
    protected global::System.Web.UI.WebControls.PlaceHolder PGMenus1;
    protected global::FTWebControl.FTWebLiteral FTWebLiteral5;
    protected global::FTWebControl.FTWebLiteral FTWebLiteral13;
    protected global::FTWebControl.FTWebLiteral FTWebLiteral14;
    protected global::FTWebControl.FTWebLiteral tnc;
    protected global::System.Web.UI.ScriptManager ScriptManager1;
    protected global::System.Web.UI.UpdatePanel updProduct;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden hUserId;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden hGroupId;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden hDealerCode;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden hGroupCode;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden hManagerIP;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden hProduct;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden hKey;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden hdWDFlag;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden hdIndex;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden hidProduct;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden hidPeriodicity;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden hidErrMsgTitle;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden hidDefaultBank;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden hidCSSFileName;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden hdbalance;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden hdFromPeriodicity;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden hdToPeriodicity;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl divOdinY;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl divOdinN;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl lblText;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl tblProduct;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl dvAllocateFund;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl lblAMC;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl FTWebLiteral1;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl FTWebLiteral2;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl FTWebLiteral3;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl FTWebLiteral4;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl dvWithdrawFund;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl FTWebLiteral6;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl FTWebLiteral7;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl trBankSelection;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl lblSelectBank;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl trAccountNo;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl lblSelBankAcct;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl FTWebLiteral8;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl divpopupSecondLevelAuth;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl divDisplayCipher;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl divGenCipher;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl divDisclaimer;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl CustArea11Alloc;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl CustArea12Withdrawal;
    protected global::System.Web.UI.WebControls.RadioButtonList radAllocateWithdraw;
    protected global::System.Web.UI.WebControls.RadioButton RadioButton1;
    protected global::System.Web.UI.WebControls.RadioButton RadioButton2;
    protected global::System.Web.UI.WebControls.Menu mnuProdPeriod;
    protected global::System.Web.UI.WebControls.View vwProduct;
    protected global::System.Web.UI.WebControls.GridView gvProductBalance;
    protected global::System.Web.UI.WebControls.Repeater rptrProductBalance;
    protected global::System.Web.UI.WebControls.DropDownList ddlMoveFrom;
    protected global::System.Web.UI.WebControls.DropDownList ddlMoveTo;
    protected global::System.Web.UI.WebControls.DropDownList ddlWDFrom;
    protected global::System.Web.UI.WebControls.DropDownList cmbBankSelection;
    protected global::System.Web.UI.WebControls.DropDownList ddlBankacct;
    protected global::System.Web.UI.WebControls.TextBox txtAllocAmount;
    protected global::System.Web.UI.WebControls.TextBox txtWDAmount;
    protected global::System.Web.UI.WebControls.Label lblWithdrawFrom;
    protected global::System.Web.UI.WebControls.Label lblPGDOWNMsg;
    protected global::FTWebControl.FTWebLabel lblMessage;
    protected global::FTWebControl.FTWebLabel lblFromBalance;
    protected global::FTWebControl.FTWebLabel lblToBalance;
    protected global::FTWebControl.FTWebLabel lblWDBalance;
    protected global::FTWebControl.FTWebLabel lblAvailableFund1;
    protected global::FTWebControl.FTWebLabel lblAvailableFund;
    protected global::FTWebControl.FTWebLabel Label1;
    protected global::FTWebControl.FTWebLabel lblCipherMsg;
    protected global::System.Web.UI.HtmlControls.HtmlInputButton btnSubmit;
    protected global::System.Web.UI.HtmlControls.HtmlInputButton btnWDSubmit;
    protected global::FTWebControl.FTWebButton btnSubmitTemp;
    protected global::FTWebControl.FTWebButton btnClear;
    protected global::FTWebControl.FTWebButton btnRefresh;
    protected global::FTWebControl.FTWebButton btnWDSubmitTemp;
    protected global::FTWebControl.FTWebButton btnWDClear;
    protected global::FTWebControl.FTWebButton btnWDRefresh;
    protected global::FTWebControl.FTWebButton btnAuth;
    protected global::FTWebControl.FTWebButton btnCancl;
    protected global::FTWebControl.FTWebLinkButton hpGenerateCipher;
    protected global::System.Web.UI.HtmlControls.HtmlInputPassword txtOtp;
}
