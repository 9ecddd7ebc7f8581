/*
 * Builds part of the fund allocation page's server control tree. Each builder method creates one
 * control, assigns it to the matching page field so page code can reach it, sets its ID, styling
 * and client script hooks, and returns it to a parent builder. The parent adds it with
 * IParserAccessor.AddParsedSubObject, and the order of those calls is the render order, with
 * literal markup in between. divOdinY holds the script manager, the hidden fields and the product
 * UpdatePanel. divpopupSecondLevelAuth holds a second-level authentication popup, with an OTP box
 * and a cipher link, that stays hidden through CSS.
 */
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Newtonsoft.Json;
namespace ASP;
[System.Web.Script.Services.ScriptService]
public partial class tablet_fundallocationtablet_aspx
{
    /// <summary>
    /// The field is assigned before configuration, so lblMessage and the returned instance are the
    /// same object. TemplateControl is set to the page because this label is created inside the
    /// UpdatePanel's content template rather than directly under the page tree.
    /// </summary>
    private FTWebControl.FTWebLabel __BuildControllblMessage()
    {
        FTWebControl.FTWebLabel label = new FTWebControl.FTWebLabel();
        lblMessage = label;
        label.TemplateControl = this;
        label.ApplyStyleSheetSkin(this);
        label.ID = "lblMessage";
        label.CssClass = "tcR bd";
        return label;
    }

    /// <summary>
    /// CompiledTemplateBuilder calls this when updProduct instantiates its ContentTemplate, passing
    /// the panel's content container. Children render in the order added, so lblMessage comes after
    /// the menu controls and just before the closing markup.
    /// </summary>
    private void BuildProductPanelContent(Control container)
    {
        IParserAccessor parser = container;
        parser.AddParsedSubObject(__BuildControl__control21());
        parser.AddParsedSubObject(__BuildControlhdbalance());
        parser.AddParsedSubObject(__BuildControl__control22());
        parser.AddParsedSubObject(__BuildControllblText());
        parser.AddParsedSubObject(__BuildControl__control24());
        parser.AddParsedSubObject(__BuildControlradAllocateWithdraw());
        parser.AddParsedSubObject(__BuildControl__control28());
        parser.AddParsedSubObject(__BuildControl__control29());
        parser.AddParsedSubObject(__BuildControlRadioButton1());
        parser.AddParsedSubObject(__BuildControl__control30());
        parser.AddParsedSubObject(__BuildControlRadioButton2());
        parser.AddParsedSubObject(__BuildControl__control31());
        parser.AddParsedSubObject(__BuildControlmnuProdPeriod());
        parser.AddParsedSubObject(__BuildControl__control37());
        parser.AddParsedSubObject(__BuildControltdMenu());
        parser.AddParsedSubObject(__BuildControl__control132());
        parser.AddParsedSubObject(__BuildControllblMessage());
        // This literal writes a closing div tag, so it must stay the last child of the template.
        // Its TemplateControl is set for the same reason as lblMessage's.
        LiteralControl closing = new LiteralControl("\r\n                        </div>\r\n                    ");
        closing.TemplateControl = this;
        parser.AddParsedSubObject(closing);
    }

    /// <summary>
    /// The content is supplied as a template delegate instead of being built here. Fields assigned
    /// inside BuildProductPanelContent, such as lblMessage, stay unset until the panel instantiates
    /// its template.
    /// </summary>
    private UpdatePanel __BuildControlupdProduct()
    {
        UpdatePanel panel = new UpdatePanel();
        updProduct = panel;
        panel.ContentTemplate = new CompiledTemplateBuilder(BuildProductPanelContent);
        panel.ID = "updProduct";
        // Allocate / Withdraw also switch the disclaimer below the panel: full post-backs.
        panel.Triggers.Add(new PostBackTrigger { ControlID = "RadioButton1" });
        // RadioButton2 gets the same full post-back treatment as RadioButton1.
        panel.Triggers.Add(new PostBackTrigger { ControlID = "RadioButton2" });
        return panel;
    }

    /// <summary>
    /// The overflow auto style lets this container scroll when the panel content is wider or taller
    /// than the tablet view. The ScriptManager is added before updProduct because an UpdatePanel
    /// needs a ScriptManager that appears earlier on the page.
    /// </summary>
    private HtmlGenericControl __BuildControldivOdinY()
    {
        HtmlGenericControl div = new HtmlGenericControl("div");
        divOdinY = div;
        div.ID = "divOdinY";
        div.Attributes["style"] = "overflow: auto;";
        IParserAccessor parser = div;
        parser.AddParsedSubObject(__BuildControl__control4());
        parser.AddParsedSubObject(__BuildControlScriptManager1());
        parser.AddParsedSubObject(__BuildControl__control5());
        // The run of h- and hid-prefixed fields carries values such as user, group, dealer,
        // product and default bank between the server and client script. They are rendered outside
        // updProduct, so partial post-backs of the panel do not re-render them.
        parser.AddParsedSubObject(__BuildControlhUserId());
        parser.AddParsedSubObject(__BuildControl__control6());
        parser.AddParsedSubObject(__BuildControlhGroupId());
        parser.AddParsedSubObject(__BuildControl__control7());
        parser.AddParsedSubObject(__BuildControlhDealerCode());
        parser.AddParsedSubObject(__BuildControl__control8());
        parser.AddParsedSubObject(__BuildControlhGroupCode());
        parser.AddParsedSubObject(__BuildControl__control9());
        parser.AddParsedSubObject(__BuildControlhManagerIP());
        parser.AddParsedSubObject(__BuildControl__control10());
        parser.AddParsedSubObject(__BuildControlhProduct());
        parser.AddParsedSubObject(__BuildControl__control11());
        parser.AddParsedSubObject(__BuildControlhKey());
        parser.AddParsedSubObject(__BuildControl__control12());
        parser.AddParsedSubObject(__BuildControlhdWDFlag());
        parser.AddParsedSubObject(__BuildControl__control13());
        parser.AddParsedSubObject(__BuildControlhdIndex());
        parser.AddParsedSubObject(__BuildControl__control14());
        parser.AddParsedSubObject(__BuildControlhidProduct());
        parser.AddParsedSubObject(__BuildControl__control15());
        parser.AddParsedSubObject(__BuildControlhidPeriodicity());
        parser.AddParsedSubObject(__BuildControl__control16());
        parser.AddParsedSubObject(__BuildControlhidErrMsgTitle());
        parser.AddParsedSubObject(__BuildControl__control17());
        parser.AddParsedSubObject(__BuildControlhidDefaultBank());
        parser.AddParsedSubObject(__BuildControl__control18());
        parser.AddParsedSubObject(__BuildControlhidCSSFileName());
        parser.AddParsedSubObject(__BuildControl__control19());
        // updProduct is the last child. An asynchronous post-back refreshes only this region and
        // leaves the hidden fields and script manager above it untouched.
        parser.AddParsedSubObject(__BuildControlupdProduct());
        parser.AddParsedSubObject(new LiteralControl("\r\n            "));
        return div;
    }

    /// <summary>
    /// The caption text is fixed here. The value label that follows it starts empty, so the amount
    /// has to be set on it before rendering.
    /// </summary>
    private FTWebControl.FTWebLabel __BuildControllblAvailableFund1()
    {
        FTWebControl.FTWebLabel label = new FTWebControl.FTWebLabel();
        lblAvailableFund1 = label;
        label.ApplyStyleSheetSkin(this);
        label.ID = "lblAvailableFund1";
        label.CssClass = "innerlinks bd";
        label.Text = "Net Available Fund In Mutual Fund (Rs.)";
        return label;
    }

    private FTWebControl.FTWebLabel __BuildControllblAvailableFund()
    {
        FTWebControl.FTWebLabel label = new FTWebControl.FTWebLabel();
        lblAvailableFund = label;
        label.ApplyStyleSheetSkin(this);
        label.ID = "lblAvailableFund";
        label.CssClass = "innerlinks";
        return label;
    }

    /// <summary>
    /// Visible false on the server means this div and its labels are not written to the response at
    /// all. The CSS-hidden divs below are different: they are rendered with display none, so client
    /// script can reveal them.
    /// </summary>
    private HtmlGenericControl __BuildControldivOdinN()
    {
        HtmlGenericControl div = new HtmlGenericControl("div");
        divOdinN = div;
        div.ID = "divOdinN";
        div.Visible = false;
        IParserAccessor parser = div;
        parser.AddParsedSubObject(new LiteralControl("\r\n                "));
        parser.AddParsedSubObject(__BuildControllblAvailableFund1());
        parser.AddParsedSubObject(new LiteralControl("\r\n                "));
        parser.AddParsedSubObject(__BuildControllblAvailableFund());
        parser.AddParsedSubObject(new LiteralControl("\r\n            "));
        return div;
    }

    /// <summary>
    /// This label has no text here, so the popup heading is empty unless Text is assigned before
    /// rendering.
    /// </summary>
    private FTWebControl.FTWebLabel __BuildControlLabel1()
    {
        FTWebControl.FTWebLabel label = new FTWebControl.FTWebLabel();
        Label1 = label;
        label.ApplyStyleSheetSkin(this);
        label.ID = "Label1";
        label.CssClass = "tcR bd";
        return label;
    }

    /// <summary>
    /// The message starts as an empty string and sits inside divDisplayCipher, which is hidden
    /// until client script shows it.
    /// </summary>
    private FTWebControl.FTWebLabel __BuildControllblCipherMsg()
    {
        FTWebControl.FTWebLabel label = new FTWebControl.FTWebLabel();
        lblCipherMsg = label;
        label.ApplyStyleSheetSkin(this);
        label.ID = "lblCipherMsg";
        label.CssClass = "tcBk bd";
        label.Text = "";
        return label;
    }

    private HtmlGenericControl __BuildControldivDisplayCipher()
    {
        HtmlGenericControl div = new HtmlGenericControl("div");
        divDisplayCipher = div;
        div.Attributes["class"] = "row";
        div.ID = "divDisplayCipher";
        div.Attributes["style"] = "display: none";
        IParserAccessor parser = div;
        parser.AddParsedSubObject(new LiteralControl("\r\n                    "));
        parser.AddParsedSubObject(__BuildControllblCipherMsg());
        parser.AddParsedSubObject(new LiteralControl("\r\n                "));
        return div;
    }

    /// <summary>
    /// The password input type masks the OTP as it is typed. MaxLength 12 caps what the browser
    /// accepts, and autocomplete off keeps the browser from offering stored values.
    /// </summary>
    private HtmlInputPassword __BuildControltxtOtp()
    {
        HtmlInputPassword input = new HtmlInputPassword();
        txtOtp = input;
        input.Attributes["type"] = "password";
        input.ID = "txtOtp";
        input.Attributes["tabindex"] = "1";
        input.MaxLength = 12;
        input.Attributes["class"] = "txtboxSizeNormal";
        input.Attributes["autocomplete"] = "off";
        return input;
    }

    /// <summary>
    /// The button's post-back goes ahead only if AuthenticateOtp returns true; a false return
    /// cancels it. The page number constant tells the script which page is authenticating. TabIndex
    /// 2 follows the OTP box at 1, so keyboard focus moves from entry to submit.
    /// </summary>
    private FTWebControl.FTWebButton __BuildControlbtnAuth()
    {
        FTWebControl.FTWebButton button = new FTWebControl.FTWebButton();
        btnAuth = button;
        button.ApplyStyleSheetSkin(this);
        button.ID = "btnAuth";
        button.TabIndex = 2;
        button.CssClass = "btn1 pR3";
        button.OnClientClick = "javascript:return AuthenticateOtp(CONST_PGFUNDALLOCATION_PAGENO);";
        return button;
    }

    /// <summary>
    /// Cancel's return value decides the same way whether the button posts back. TabIndex 3 places
    /// it after Authenticate.
    /// </summary>
    private FTWebControl.FTWebButton __BuildControlbtnCancl()
    {
        FTWebControl.FTWebButton button = new FTWebControl.FTWebButton();
        btnCancl = button;
        button.ApplyStyleSheetSkin(this);
        button.ID = "btnCancl";
        button.Text = "Cancel";
        button.TabIndex = 3;
        button.CssClass = "btn pR3";
        button.OnClientClick = "javascript:return Cancel();";
        return button;
    }

    /// <summary>
    /// This link runs GenerateCipher with the same page constant as btnAuth. Its post-back happens
    /// only if the script returns true.
    /// </summary>
    private FTWebControl.FTWebLinkButton __BuildControlhpGenerateCipher()
    {
        FTWebControl.FTWebLinkButton link = new FTWebControl.FTWebLinkButton();
        hpGenerateCipher = link;
        link.ApplyStyleSheetSkin(this);
        link.ID = "hpGenerateCipher";
        link.Text = "Generate Cipher";
        link.TabIndex = 4;
        link.OnClientClick = "javascript:return GenerateCipher(CONST_PGFUNDALLOCATION_PAGENO);";
        return link;
    }

    /// <summary>
    /// The wrapper starts hidden with display none, so the cipher link appears only after client
    /// script changes the style.
    /// </summary>
    private HtmlGenericControl __BuildControldivGenCipher()
    {
        HtmlGenericControl div = new HtmlGenericControl("div");
        divGenCipher = div;
        div.Attributes["class"] = "row";
        div.ID = "divGenCipher";
        div.Attributes["style"] = "display: none";
        IParserAccessor parser = div;
        parser.AddParsedSubObject(new LiteralControl("\r\n                    "));
        parser.AddParsedSubObject(__BuildControlhpGenerateCipher());
        parser.AddParsedSubObject(new LiteralControl("\r\n                "));
        return div;
    }

    /// <summary>
    /// The literal's text becomes the visible label of the disclaimer anchor built in
    /// divDisclaimer.
    /// </summary>
    private FTWebControl.FTWebLiteral __BuildControltnc()
    {
        FTWebControl.FTWebLiteral literal = new FTWebControl.FTWebLiteral();
        tnc = literal;
        literal.ID = "tnc";
        literal.Text = "Disclaimer";
        return literal;
    }

    /// <summary>
    /// The anchor markup is split across two literals with tnc between them, so tnc's text becomes
    /// the link text. href is "#", and the onclick returns the result of OpenCipherTnC, which
    /// decides whether the browser also follows the "#" link. tabindex 5 ends the popup's tab
    /// order.
    /// </summary>
    private HtmlGenericControl __BuildControldivDisclaimer()
    {
        HtmlGenericControl div = new HtmlGenericControl("div");
        divDisclaimer = div;
        div.ID = "divDisclaimer";
        div.Attributes["style"] = "display: none;";
        IParserAccessor parser = div;
        parser.AddParsedSubObject(new LiteralControl("\r\n                    <a href=\"#\" class=\"lnkTxtB txtbd\" style=\"cursor: pointer;\" tabindex=\"5\" title=\"Terms & Conditions\"\r\n                        onclick=\"javascript:return OpenCipherTnC(); \">\r\n                        "));
        parser.AddParsedSubObject(__BuildControltnc());
        parser.AddParsedSubObject(new LiteralControl("</a>\r\n                "));
        return div;
    }

    /// <summary>
    /// The popup container is hidden with display none and shown by client script. Its children run
    /// in tab order from 1 to 5: OTP box, Authenticate, Cancel, Generate Cipher, then the
    /// disclaimer link.
    /// </summary>
    private HtmlGenericControl __BuildControldivpopupSecondLevelAuth()
    {
        HtmlGenericControl div = new HtmlGenericControl("div");
        divpopupSecondLevelAuth = div;
        div.ID = "divpopupSecondLevelAuth";
        div.Attributes["class"] = "popupSecondLevelAuth";
        div.Attributes["style"] = "display: none";
        IParserAccessor parser = div;
        parser.AddParsedSubObject(__BuildControlLabel1());
        parser.AddParsedSubObject(__BuildControldivDisplayCipher());
        parser.AddParsedSubObject(__BuildControltxtOtp());
        parser.AddParsedSubObject(__BuildControlbtnAuth());
        parser.AddParsedSubObject(__BuildControlbtnCancl());
        parser.AddParsedSubObject(__BuildControldivGenCipher());
        parser.AddParsedSubObject(__BuildControldivDisclaimer());
        // With a render method delegate set, the div's children are written by
        // __RenderdivpopupSecondLevelAuth instead of by default child rendering. The order and any
        // markup between the children depend on that method.
        div.SetRenderMethodDelegate(__RenderdivpopupSecondLevelAuth);
        return div;
    }
}
