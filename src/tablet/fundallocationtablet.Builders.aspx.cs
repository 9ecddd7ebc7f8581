/*
 * Builds part of the fund allocation tablet page's control tree. Each builder creates one control,
 * stores it in the page field of the same name, sets its ID and its starting text, and returns it
 * so a parent builder can add it with IParserAccessor.AddParsedSubObject. The tblProduct div holds
 * dvAllocateFund, which lays out the move-from and move-to columns, their balances, the amount
 * box, two hidden periodicity fields and the buttons, with LiteralControl markup between them. The
 * constructor sets the page's virtual path and fills the shared static string resource and file
 * dependencies on the first construction only.
 */
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using FTWebControl;

namespace ASP
{
    public partial class tablet_fundallocationtablet_aspx
    {
        /// <summary>
        /// Static flags are shared by every instance of the page class, so the resource reads in
        /// the constructor happen once per application domain, not once per request.
        /// </summary>
        private static bool @__initialized;
        private static object @__stringResource;
        private static object @__fileDependencies;

        public tablet_fundallocationtablet_aspx()
        {
            // Set before ReadStringResource and GetWrappedFileDependencies run, since both belong
            // to the page's template and are read through it.
            this.AppRelativeVirtualPath = "~/tablet/fundallocationtablet.aspx";
            // The first instance fills the statics; later instances skip this block and reuse the
            // stored values.
            if (!@__initialized)
            {
                @__stringResource = this.ReadStringResource();
                // An empty array lists no file dependencies for the page.
                @__fileDependencies = this.GetWrappedFileDependencies(new string[0]);
                @__initialized = true;
            }
        }

        private void @__PageInspector_SetTraceData(object[] @__traceData)
        {
        }

        /// <summary>
        /// A hidden input starts with only an ID and no value; its value comes later from page code
        /// or the browser.
        /// </summary>
        private static HtmlInputHidden CreateHidden(string id)
        {
            HtmlInputHidden hidden = new HtmlInputHidden();
            hidden.ID = id;
            return hidden;
        }

        private static FTWebLiteral CreateLiteral(string id, string text)
        {
            FTWebLiteral literal = new FTWebLiteral();
            literal.ID = id;
            literal.Text = text;
            return literal;
        }

        /// <summary>
        /// ApplyStyleSheetSkin runs first so that the CssClass and Text set after it replace any
        /// value the stylesheet theme's skin gives.
        /// </summary>
        private FTWebButton CreateButton(string id, string text)
        {
            FTWebButton button = new FTWebButton();
            button.ApplyStyleSheetSkin(this);
            button.ID = id;
            button.CssClass = "btn1";
            button.Text = text;
            return button;
        }

        /// <summary>
        /// The title is added empty. X-UA-Compatible IE=edge asks Internet Explorer for its newest
        /// document mode, and jQuery is loaded from the site's /scripts folder.
        /// </summary>
        private HtmlHead __BuildControlHead1()
        {
            HtmlHead head = new HtmlHead("head");
            Head1 = head;
            head.ID = "Head1";

            IParserAccessor parser = head;
            parser.AddParsedSubObject(new HtmlTitle());
            parser.AddParsedSubObject(new LiteralControl("\r\n    <meta http-equiv=\"X-UA-Compatible\" content=\"IE=edge\" />\r\n    <script type=\"text/javascript\" src=\"/scripts/jquery.min.js\"></script>\r\n"));
            return head;
        }

        // The product's popup header and menu user controls: their places in the tree.
        private PlaceHolder __BuildControlPopupHeader1()
        {
            PopupHeader1 = new PlaceHolder();
            PopupHeader1.ID = "PopupHeader1";
            return PopupHeader1;
        }

        private PlaceHolder __BuildControlPGMenus1()
        {
            PGMenus1 = new PlaceHolder();
            PGMenus1.ID = "PGMenus1";
            return PGMenus1;
        }

        /// <summary>
        /// Three captions that render next to each other; FTWebLiteral13 is the " - " between
        /// "Transfer Fund" and "Fund Allocation".
        /// </summary>
        private FTWebLiteral __BuildControlFTWebLiteral5() { return FTWebLiteral5 = CreateLiteral("FTWebLiteral5", "Transfer Fund"); }
        private FTWebLiteral __BuildControlFTWebLiteral13() { return FTWebLiteral13 = CreateLiteral("FTWebLiteral13", " - "); }
        private FTWebLiteral __BuildControlFTWebLiteral14() { return FTWebLiteral14 = CreateLiteral("FTWebLiteral14", "Fund Allocation"); }

        /// <summary>
        /// ASP.NET allows only one ScriptManager on a page, and the AJAX features of the page's
        /// controls need it.
        /// </summary>
        private ScriptManager __BuildControlScriptManager1()
        {
            ScriptManager manager = new ScriptManager();
            ScriptManager1 = manager;
            manager.ID = "ScriptManager1";
            return manager;
        }

        /// <summary>
        /// Each builder assigns the page field inside the return expression, so the field and the
        /// control in the tree are the same object.
        /// </summary>
        private HtmlInputHidden __BuildControlhUserId() { return hUserId = CreateHidden("hUserId"); }
        private HtmlInputHidden __BuildControlhGroupId() { return hGroupId = CreateHidden("hGroupId"); }
        private HtmlInputHidden __BuildControlhDealerCode() { return hDealerCode = CreateHidden("hDealerCode"); }
        private HtmlInputHidden __BuildControlhGroupCode() { return hGroupCode = CreateHidden("hGroupCode"); }
        private HtmlInputHidden __BuildControlhManagerIP() { return hManagerIP = CreateHidden("hManagerIP"); }
        private HtmlInputHidden __BuildControlhProduct() { return hProduct = CreateHidden("hProduct"); }
        private HtmlInputHidden __BuildControlhKey() { return hKey = CreateHidden("hKey"); }
        private HtmlInputHidden __BuildControlhdWDFlag() { return hdWDFlag = CreateHidden("hdWDFlag"); }
        private HtmlInputHidden __BuildControlhdIndex() { return hdIndex = CreateHidden("hdIndex"); }
        private HtmlInputHidden __BuildControlhidProduct() { return hidProduct = CreateHidden("hidProduct"); }
        private HtmlInputHidden __BuildControlhidPeriodicity() { return hidPeriodicity = CreateHidden("hidPeriodicity"); }
        private HtmlInputHidden __BuildControlhidErrMsgTitle() { return hidErrMsgTitle = CreateHidden("hidErrMsgTitle"); }
        private HtmlInputHidden __BuildControlhidDefaultBank() { return hidDefaultBank = CreateHidden("hidDefaultBank"); }
        private HtmlInputHidden __BuildControlhidCSSFileName() { return hidCSSFileName = CreateHidden("hidCSSFileName"); }

        /// <summary>
        /// Every call makes a new LiteralControl, because one control instance can have only one
        /// parent and so cannot appear at two places in the tree.
        /// </summary>
        private LiteralControl __BuildControl__control4() { return NewLine(16); }
        private LiteralControl __BuildControl__control5() { return NewLine(16); }
        private LiteralControl __BuildControl__control6() { return NewLine(16); }
        private LiteralControl __BuildControl__control7() { return NewLine(16); }
        private LiteralControl __BuildControl__control8() { return NewLine(16); }
        private LiteralControl __BuildControl__control9() { return NewLine(16); }
        private LiteralControl __BuildControl__control10() { return NewLine(16); }
        private LiteralControl __BuildControl__control11() { return NewLine(16); }
        private LiteralControl __BuildControl__control12() { return NewLine(16); }
        private LiteralControl __BuildControl__control13() { return NewLine(16); }
        private LiteralControl __BuildControl__control14() { return NewLine(16); }
        private LiteralControl __BuildControl__control15() { return NewLine(16); }
        private LiteralControl __BuildControl__control16() { return NewLine(16); }
        private LiteralControl __BuildControl__control17() { return NewLine(16); }
        private LiteralControl __BuildControl__control18() { return NewLine(16); }
        private LiteralControl __BuildControl__control19() { return NewLine(16); }

        /// <summary>
        /// Children render in the order they are added: grid spacer, balance grid, section spacer,
        /// then the allocation block.
        /// </summary>
        private HtmlGenericControl __BuildControltblProduct()
        {
            HtmlGenericControl container = new HtmlGenericControl("div");
            tblProduct = container;
            container.ID = "tblProduct";

            IParserAccessor parser = container;
            parser.AddParsedSubObject(BuildProductGridSpacer());
            parser.AddParsedSubObject(BuildProductBalanceGrid());
            parser.AddParsedSubObject(BuildMoveFromSectionSpacer());
            parser.AddParsedSubObject(__BuildControldvAllocateFund());
            parser.AddParsedSubObject(NewLine(64));
            return container;
        }

        /// <summary>
        /// The literal strings close and open the col_1_2 divs around the controls, so the add
        /// order must be kept. For example, the literal before FTWebLiteral3 closes the move-to
        /// column and opens "col_1_2 last pT2" for the to-balance. Moving one add call would leave
        /// the div tags unbalanced.
        /// </summary>
        private HtmlGenericControl __BuildControldvAllocateFund()
        {
            HtmlGenericControl container = new HtmlGenericControl("div");
            dvAllocateFund = container;
            container.ID = "dvAllocateFund";
            container.Attributes["class"] = "clear container clearfix pT1 fs11";

            IParserAccessor parser = container;
            parser.AddParsedSubObject(BuildMoveFromColumnOpening());
            parser.AddParsedSubObject(BuildMoveFromLabel());
            parser.AddParsedSubObject(BuildMoveFromListSpacer());
            parser.AddParsedSubObject(BuildMoveFromList());
            parser.AddParsedSubObject(BuildBalanceColumnOpening());
            parser.AddParsedSubObject(BuildBalanceLabel());
            parser.AddParsedSubObject(BuildBalanceLabelSpacer());
            parser.AddParsedSubObject(BuildFromBalanceLabel());
            parser.AddParsedSubObject(BuildMoveToColumnOpening());
            parser.AddParsedSubObject(BuildMoveToLabel());
            parser.AddParsedSubObject(BuildMoveToListSpacer());
            parser.AddParsedSubObject(BuildMoveToList());
            parser.AddParsedSubObject(new LiteralControl("\r\n                                                                        </div>\r\n                                                                        <div class=\"col_1_2 last pT2\">\r\n                                                                            "));
            // The caption is stored in FTWebLiteral3 and added in one step, as the other inline
            // builders here do.
            parser.AddParsedSubObject(FTWebLiteral3 = CreateCaption("FTWebLiteral3", "Balance (Rs.):"));
            parser.AddParsedSubObject(NewLine(76));
            parser.AddParsedSubObject(__BuildControllblToBalance());
            parser.AddParsedSubObject(new LiteralControl("\r\n                                                                        </div>\r\n                                                                        <div class=\"clear\"></div>\r\n                                                                        <div class=\"col_1_2\">\r\n                                                                            "));
            parser.AddParsedSubObject(FTWebLiteral4 = CreateCaption("FTWebLiteral4", "Amount (Rs.):"));
            parser.AddParsedSubObject(NewLine(76));
            parser.AddParsedSubObject(__BuildControltxtAllocAmount());
            parser.AddParsedSubObject(new LiteralControl("\r\n                                                                        </div>\r\n                                                                        "));
            // The from and to periodicity hidden fields sit between the amount box and the buttons
            // and render no visible output.
            parser.AddParsedSubObject(hdFromPeriodicity = CreateHidden("hdFromPeriodicity"));
            parser.AddParsedSubObject(NewLine(72));
            parser.AddParsedSubObject(hdToPeriodicity = CreateHidden("hdToPeriodicity"));
            parser.AddParsedSubObject(new LiteralControl("\r\n                                                                        <div class=\"col_1_2 last\">\r\n                                                                            "));
            // The visible Submit button is a plain HTML input whose onclick only returns the
            // result of the client function Submit(); no server Click handler is attached to it
            // here.
            parser.AddParsedSubObject(__BuildControlbtnSubmit());
            parser.AddParsedSubObject(NewLine(76));
            parser.AddParsedSubObject(__BuildControlbtnSubmitTemp());
            parser.AddParsedSubObject(new LiteralControl("\r\n\r\n                                                                            "));
            parser.AddParsedSubObject(__BuildControlbtnClear());
            parser.AddParsedSubObject(NewLine(76));
            parser.AddParsedSubObject(__BuildControlbtnRefresh());
            parser.AddParsedSubObject(new LiteralControl("\r\n                                                                        </div>\r\n                                                                    "));
            return container;
        }

        /// <summary>
        /// Shows "0.00" until page code sets the to-periodicity balance.
        /// </summary>
        private FTWebLabel __BuildControllblToBalance()
        {
            FTWebLabel label = new FTWebLabel();
            lblToBalance = label;
            label.ApplyStyleSheetSkin(this);
            label.ID = "lblToBalance";
            label.Text = "0.00";
            return label;
        }

        private TextBox __BuildControltxtAllocAmount()
        {
            TextBox textBox = new TextBox();
            txtAllocAmount = textBox;
            textBox.ApplyStyleSheetSkin(this);
            textBox.ID = "txtAllocAmount";
            // MaxLength renders as the input's maxlength, so the browser accepts at most 12
            // characters, for example "123456789.00".
            textBox.MaxLength = 12;
            return textBox;
        }

        private HtmlInputButton __BuildControlbtnSubmit()
        {
            HtmlInputButton button = new HtmlInputButton();
            btnSubmit = button;
            button.ID = "btnSubmit";
            button.Attributes["class"] = "btn1";
            button.Value = "Submit";
            button.Attributes["onclick"] = "javascript:return Submit();";
            return button;
        }

        /// <summary>
        /// The server-side submit button carries btnSubmit_Click. display:none hides it, but it is
        /// still rendered, so client script can still raise its postback.
        /// </summary>
        private FTWebButton __BuildControlbtnSubmitTemp()
        {
            btnSubmitTemp = CreateButton("btnSubmitTemp", "Submit");
            btnSubmitTemp.Attributes["style"] = "display:none";
            btnSubmitTemp.Click += btnSubmit_Click;
            return btnSubmitTemp;
        }

        /// <summary>
        /// Clear and Refresh are ordinary server buttons that post back to btnClear_Click and
        /// btnRefresh_Click.
        /// </summary>
        private FTWebButton __BuildControlbtnClear()
        {
            btnClear = CreateButton("btnClear", "Clear");
            btnClear.Click += btnClear_Click;
            return btnClear;
        }

        private FTWebButton __BuildControlbtnRefresh()
        {
            btnRefresh = CreateButton("btnRefresh", "Refresh");
            btnRefresh.Click += btnRefresh_Click;
            return btnRefresh;
        }

        private LiteralControl __BuildControl__control75() { return NewLine(64); }
        /// <summary>
        /// Opens the col_1_2 column; the literal from __control79 later closes it and opens the
        /// "col_1_2 last pT2" column.
        /// </summary>
        private LiteralControl __BuildControl__control76() { return new LiteralControl("\r\n                                                                    <div class=\"col_1_2\">\r\n                                                                        "); }
        private LiteralControl __BuildControl__control77() { return NewLine(72); }
        private LiteralControl __BuildControl__control78() { return NewLine(72); }
        private LiteralControl __BuildControl__control79() { return new LiteralControl("\r\n                                                                    </div>\r\n                                                                    <div class=\"col_1_2 last pT2\">\r\n                                                                        "); }
        private LiteralControl __BuildControl__control81() { return NewLine(72); }
        /// <summary>
        /// Closes the balance column, clears the floats and opens the next col_1_2 row, following
        /// the same pattern as the move-to side in dvAllocateFund.
        /// </summary>
        private LiteralControl __BuildControl__control82() { return new LiteralControl("\r\n                                                                    </div>\r\n                                                                    <div class=\"clear\"></div>\r\n                                                                    <div class=\"col_1_2\">\r\n                                                                        "); }
        private LiteralControl __BuildControl__control84() { return NewLine(72); }

        /// <summary>
        /// A plain Label rather than an FTWebLabel, with the fixed caption "Withdraw From".
        /// </summary>
        private Label __BuildControllblWithdrawFrom()
        {
            Label label = new Label();
            lblWithdrawFrom = label;
            label.ApplyStyleSheetSkin(this);
            label.ID = "lblWithdrawFrom";
            label.Text = "Withdraw From";
            return label;
        }

        private DropDownList __BuildControlddlWDFrom()
        {
            DropDownList list = new DropDownList();
            ddlWDFrom = list;
            list.ApplyStyleSheetSkin(this);
            list.ID = "ddlWDFrom";
            // With AutoPostBack, changing the selection posts the form back at once, and
            // ddlWDFrom_SelectedIndexChanged runs on the server during that postback.
            list.AutoPostBack = true;
            list.SelectedIndexChanged += ddlWDFrom_SelectedIndexChanged;
            return list;
        }

        /// <summary>
        /// Built through CreateCaption like FTWebLiteral3, so the withdraw-side "Balance (Rs.):"
        /// caption has the same type and markup as the to-side caption.
        /// </summary>
        private HtmlGenericControl __BuildControlFTWebLiteral6()
        {
            FTWebLiteral6 = CreateCaption("FTWebLiteral6", "Balance (Rs.):");
            return FTWebLiteral6;
        }

        /// <summary>
        /// Withdraw-side balance; like lblToBalance it starts at "0.00" until page code sets it.
        /// </summary>
        private FTWebLabel __BuildControllblWDBalance()
        {
            FTWebLabel label = new FTWebLabel();
            lblWDBalance = label;
            label.ApplyStyleSheetSkin(this);
            label.ID = "lblWDBalance";
            label.Text = "0.00";
            return label;
        }

        private HtmlGenericControl __BuildControlFTWebLiteral7()
        {
            FTWebLiteral7 = CreateCaption("FTWebLiteral7", "Amount (Rs.):");
            return FTWebLiteral7;
        }
    }
}
