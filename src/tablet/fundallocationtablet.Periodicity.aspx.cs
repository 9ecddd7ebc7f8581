/*
 * Builds the server control tree for the periodicity section of the fund allocation page, in
 * render order. Small builders each create one control, store it in its page field so code-behind
 * can reach it after construction, and return it. Div1 strings these controls together with raw
 * HTML literals that open and close layout columns. Div1 is then nested inside tblPeriodicity,
 * vwPeriodicity, the mvwProdPeriodicity MultiView, pnlcover and finally tdMenu. The move-to
 * dropdown and the Submit button are wired here to the server handlers
 * ddlMoveToPeriodicity_SelectedIndexChanged and btnSubmitPeriodicity_Click.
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
        /// Reproduces the markup whitespace between controls so the rendered HTML keeps the same
        /// layout. For example, NewLine(52) yields a carriage return and line feed followed by 52
        /// spaces.
        /// </summary>
        private static LiteralControl NewLine(int indent)
        {
            return new LiteralControl("\r\n" + new string(' ', indent));
        }

        /// <summary>
        /// Creates a &lt;label&gt; element with the given ID and one literal child that holds the
        /// caption text. Four builders below use it for their captions.
        /// </summary>
        private static HtmlGenericControl CreateCaption(string id, string text)
        {
            HtmlGenericControl caption = new HtmlGenericControl("label");
            caption.ID = id;
            ((IParserAccessor)caption).AddParsedSubObject(new LiteralControl(text));
            return caption;
        }

        private HtmlGenericControl __BuildControlFTWebLiteral9()
        {
            // The field is assigned before the method returns, so the caption is reachable from
            // code-behind once the tree has been built.
            FTWebLiteral9 = CreateCaption("FTWebLiteral9", "Balance (Rs.):");
            return FTWebLiteral9;
        }

        private FTWebLabel __BuildControllblFromBalancePeriod()
        {
            FTWebLabel label = new FTWebLabel();
            lblFromBalancePeriod = label;
            // The stylesheet skin is applied before any property is set. Values assigned
            // afterwards, such as ID or CssClass, override what the skin supplies.
            label.ApplyStyleSheetSkin(this);
            label.ID = "lblFromBalancePeriod";
            return label;
        }

        private HtmlGenericControl __BuildControlFTWebLiteral10()
        {
            FTWebLiteral10 = CreateCaption("FTWebLiteral10", "Move To Periodicity:");
            return FTWebLiteral10;
        }

        private DropDownList __BuildControlddlMoveToPeriod()
        {
            DropDownList list = new DropDownList();
            ddlMoveToPeriod = list;
            list.ApplyStyleSheetSkin(this);
            list.ID = "ddlMoveToPeriod";
            // With AutoPostBack on, changing the selection posts back at once. The server then
            // runs ddlMoveToPeriodicity_SelectedIndexChanged, which fills lblToBalancePeriod and
            // clears the amount box.
            list.AutoPostBack = true;
            list.SelectedIndexChanged += ddlMoveToPeriodicity_SelectedIndexChanged;
            return list;
        }

        private HtmlGenericControl __BuildControlFTWebLiteral11()
        {
            FTWebLiteral11 = CreateCaption("FTWebLiteral11", "Balance (Rs.):");
            return FTWebLiteral11;
        }

        private FTWebLabel __BuildControllblToBalancePeriod()
        {
            FTWebLabel label = new FTWebLabel();
            lblToBalancePeriod = label;
            label.ApplyStyleSheetSkin(this);
            label.ID = "lblToBalancePeriod";
            return label;
        }

        private HtmlGenericControl __BuildControlFTWebLiteral12()
        {
            FTWebLiteral12 = CreateCaption("FTWebLiteral12", "Amount (Rs.):");
            return FTWebLiteral12;
        }

        private TextBox __BuildControltxtPeriodAmount()
        {
            TextBox textBox = new TextBox();
            txtPeriodAmount = textBox;
            textBox.ApplyStyleSheetSkin(this);
            textBox.ID = "txtPeriodAmount";
            // Limits input to 12 characters in the browser. The text is later read with
            // decimal.Parse, so this caps its length but not its format.
            textBox.MaxLength = 12;
            return textBox;
        }

        private FTWebButton __BuildControlbtnSubmitPeriod()
        {
            FTWebButton button = new FTWebButton();
            btnSubmitPeriod = button;
            button.ApplyStyleSheetSkin(this);
            button.ID = "btnSubmitPeriod";
            button.Text = "Submit";
            button.CssClass = "btn1";
            // The client function runs before the postback. If it returns false, the browser
            // cancels the submit and btnSubmitPeriodicity_Click does not run.
            button.OnClientClick = "javascript:return SubmitPeriodicity();";
            button.Click += btnSubmitPeriodicity_Click;
            return button;
        }

        private FTWebButton __BuildControlbtnClearPeriod()
        {
            FTWebButton button = new FTWebButton();
            btnClearPeriod = button;
            button.ApplyStyleSheetSkin(this);
            button.ID = "btnClearPeriod";
            button.CssClass = "btn1";
            button.Text = "Clear";
            // Clear and Refresh have no client script, so they post back straight to their server
            // handlers.
            button.Click += btnClearPeriod_Click;
            return button;
        }

        private FTWebButton __BuildControlbtnRefreshPeriod()
        {
            FTWebButton button = new FTWebButton();
            btnRefreshPeriod = button;
            button.ApplyStyleSheetSkin(this);
            button.ID = "btnRefreshPeriod";
            button.CssClass = "btn1";
            button.Text = "Refresh";
            button.Click += btnRefresh_Click;
            return button;
        }

        private FTWebLabel __BuildControllblPeriodMessage()
        {
            FTWebLabel label = new FTWebLabel();
            lblPeriodMessage = label;
            label.ApplyStyleSheetSkin(this);
            label.ID = "lblPeriodMessage";
            // btnSubmitPeriodicity_Click writes its success text into this label.
            label.CssClass = "bd";
            return label;
        }

        /// <summary>
        /// Children render in the order they are added. The literal strings between them close and
        /// open col_1_2 column divs, so moving any call changes how the divs nest.
        /// </summary>
        private HtmlGenericControl __BuildControlDiv1()
        {
            HtmlGenericControl container = new HtmlGenericControl("div");
            Div1 = container;
            container.ID = "Div1";
            container.Attributes["class"] = "clear container clearfix pT1 fs11";

            IParserAccessor parser = container;
            parser.AddParsedSubObject(__BuildControl__control107());
            parser.AddParsedSubObject(__BuildControlFTWebLiteral8());
            parser.AddParsedSubObject(__BuildControl__control109());
            parser.AddParsedSubObject(__BuildControlddlMoveFromPeriod());
            parser.AddParsedSubObject(__BuildControl__control110());
            parser.AddParsedSubObject(__BuildControlFTWebLiteral9());
            parser.AddParsedSubObject(NewLine(52));
            parser.AddParsedSubObject(__BuildControllblFromBalancePeriod());
            // Starts with a closing div tag, which pairs with a column opened earlier in this
            // sequence. It then clears floats and opens the column that holds the move-to caption
            // and dropdown.
            parser.AddParsedSubObject(new LiteralControl("\r\n                                             </div>\r\n                                             <div class=\"clear\"></div>\r\n                                             <div class=\"col_1_2\">\r\n                                                    "));
            parser.AddParsedSubObject(__BuildControlFTWebLiteral10());
            parser.AddParsedSubObject(NewLine(52));
            parser.AddParsedSubObject(__BuildControlddlMoveToPeriod());
            parser.AddParsedSubObject(new LiteralControl("\r\n                                             </div>\r\n                                             <div class=\"col_1_2 last pT2\">\r\n                                                    "));
            parser.AddParsedSubObject(__BuildControlFTWebLiteral11());
            parser.AddParsedSubObject(NewLine(52));
            parser.AddParsedSubObject(__BuildControllblToBalancePeriod());
            // Closes the to-balance column, clears floats, and opens the column for the amount
            // caption and textbox.
            parser.AddParsedSubObject(new LiteralControl("                                                \r\n                                             </div>\r\n                                             <div class=\"clear\"></div>\r\n\r\n                                             <div class=\"col_1_2\">    \r\n                                                    "));
            parser.AddParsedSubObject(__BuildControlFTWebLiteral12());
            parser.AddParsedSubObject(NewLine(52));
            parser.AddParsedSubObject(__BuildControltxtPeriodAmount());
            // Opens the last column, which holds the three action buttons separated by
            // non-breaking spaces.
            parser.AddParsedSubObject(new LiteralControl("\r\n                                             </div>\r\n                                             <div class=\"col_1_2 last\">  \r\n                                                "));
            parser.AddParsedSubObject(__BuildControlbtnSubmitPeriod());
            parser.AddParsedSubObject(new LiteralControl("\r\n                                                    &nbsp;&nbsp;"));
            parser.AddParsedSubObject(__BuildControlbtnClearPeriod());
            parser.AddParsedSubObject(new LiteralControl("\r\n                                                    &nbsp;&nbsp;"));
            parser.AddParsedSubObject(__BuildControlbtnRefreshPeriod());
            parser.AddParsedSubObject(new LiteralControl("                                                \r\n                                               </div>\r\n                                                <div>\r\n                                                    "));
            parser.AddParsedSubObject(__BuildControllblPeriodMessage());
            // Closes the message div. The trailing whitespace lines up the closing tag of Div1.
            parser.AddParsedSubObject(new LiteralControl("\r\n                                                </div>\r\n                                            "));
            return container;
        }

        /// <summary>
        /// Wraps a leading literal and Div1 in the tblPeriodicity div, which gives code-behind one
        /// handle on the whole periodicity form.
        /// </summary>
        private HtmlGenericControl __BuildControltblPeriodicity()
        {
            HtmlGenericControl container = new HtmlGenericControl("div");
            tblPeriodicity = container;
            container.ID = "tblPeriodicity";

            IParserAccessor parser = container;
            parser.AddParsedSubObject(__BuildControl__control106());
            parser.AddParsedSubObject(__BuildControlDiv1());
            parser.AddParsedSubObject(NewLine(40));
            return container;
        }

        /// <summary>
        /// vwPeriodicity is one View of the MultiView below. Its content renders only while it is
        /// the active view.
        /// </summary>
        private View __BuildControlvwPeriodicity()
        {
            View view = new View();
            vwPeriodicity = view;
            view.ID = "vwPeriodicity";

            IParserAccessor parser = view;
            parser.AddParsedSubObject(__BuildControl__control105());
            parser.AddParsedSubObject(__BuildControltblPeriodicity());
            parser.AddParsedSubObject(NewLine(36));
            return view;
        }

        private MultiView __BuildControlmvwProdPeriodicity()
        {
            MultiView multiView = new MultiView();
            mvwProdPeriodicity = multiView;
            multiView.ID = "mvwProdPeriodicity";
            // Sets the initial active view. Page_Load later switches views with SetActiveView
            // according to how many product rows come back.
            multiView.ActiveViewIndex = 0;

            // A MultiView keeps only View children, so vwProduct and vwPeriodicity are the panes
            // it switches between.
            IParserAccessor parser = multiView;
            parser.AddParsedSubObject(__BuildControl__control40());
            parser.AddParsedSubObject(__BuildControlvwProduct());
            parser.AddParsedSubObject(__BuildControl__control104());
            parser.AddParsedSubObject(__BuildControlvwPeriodicity());
            parser.AddParsedSubObject(NewLine(32));
            return multiView;
        }

        /// <summary>
        /// Panel wrapping the MultiView; it takes the page skin like the other controls here.
        /// </summary>
        private Panel __BuildControlpnlcover()
        {
            Panel panel = new Panel();
            pnlcover = panel;
            panel.ApplyStyleSheetSkin(this);
            panel.ID = "pnlcover";

            IParserAccessor parser = panel;
            parser.AddParsedSubObject(__BuildControl__control39());
            parser.AddParsedSubObject(__BuildControlmvwProdPeriodicity());
            parser.AddParsedSubObject(NewLine(28));
            return panel;
        }

        private HtmlGenericControl __BuildControltdMenu()
        {
            HtmlGenericControl container = new HtmlGenericControl("div");
            tdMenu = container;
            // TemplateControl is set to the page so the div resolves relative paths and templates
            // against it.
            container.TemplateControl = this;
            container.ID = "tdMenu";

            IParserAccessor parser = container;
            parser.AddParsedSubObject(__BuildControl__control38());
            parser.AddParsedSubObject(__BuildControlpnlcover());
            parser.AddParsedSubObject(NewLine(24));
            return container;
        }

        private LiteralControl __BuildControl__control132()
        {
            // Closes the section and three enclosing divs, then opens the div that follows the
            // menu area.
            LiteralControl literal = new LiteralControl("   \r\n                      \r\n                    </section>\r\n                    </div></div></div>\r\n                        <div>\r\n                            ");
            literal.TemplateControl = this;
            return literal;
        }
    }
}
