/*
 * Builds the withdrawal panel of a fund-allocation page as a tree of server controls and places it
 * in the vwProduct view, together with a status label and the opening of a periodicity selector.
 * Each builder creates one control, stores it in the page field of the same name where one exists,
 * sets its ID and properties, attaches any server event handler, and passes it to
 * __PageInspector_SetTraceData before returning it. Container builders call child builders in
 * markup order and add each result with AddParsedSubObject, so the order of those calls is the
 * render order. Static HTML and the whitespace between server controls are carried as
 * LiteralControl text, so tags opened in one literal are closed in a later one.
 */
namespace ASP
{
    public partial class tablet_fundallocationtablet_aspx : global::PaymentGateway_FundAllocation, System.Web.IHttpHandler {
        
        /// <summary>
        /// Creates the TextBox for the withdrawal amount and publishes it through the txtWDAmount
        /// field, so page code reads the entered value from that field on postback; dvWithdrawFund
        /// adds it after the balance label and before the bank row.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.TextBox __BuildControltxtWDAmount() {
            global::System.Web.UI.WebControls.TextBox @__ctrl;
            // The provider is set to null on this line, so the test below is false and the else
            // branch constructs a new TextBox; the same pattern recurs in every builder below that
            // declares a provider.
            System.IServiceProvider @__serviceProvider = null;
            if ((@__serviceProvider != null)) {
                @__ctrl = ((global::System.Web.UI.WebControls.TextBox)(@__serviceProvider.GetService(typeof(global::System.Web.UI.WebControls.TextBox))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.TextBox();
            }
            // The field is assigned before any property is set, so the page field and the tree
            // hold the same instance and later changes through either one show in the rendered
            // output.
            this.txtWDAmount = @__ctrl;
            // The stylesheet skin is applied first and the properties below are assigned
            // afterwards, so where a skin also sets ID-independent values such as MaxLength, the
            // assignments below are the values left in place.
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "txtWDAmount";
            // MaxLength becomes the input's maxlength attribute, which counts characters, not
            // value: "9999999999.9" (12 characters) fits, while "1234567890.12" (13) is cut off by
            // the browser. The server still receives whatever text the request carries.
            @__ctrl.MaxLength = 12;
            // Server-control builders in this file pass false as the last element of this array,
            // while literal builders pass true; the control itself is always the first element and
            // null the second.
            this.__PageInspector_SetTraceData(new object[] { @__ctrl, null, 18952, 74, false });
            return @__ctrl;
        }
        
        /// <summary>
        /// Literal that closes a div with &lt;/div&gt; and indents the next row; the &lt;/div&gt;
        /// pairs with a div opened by earlier literal text in dvWithdrawFund, so moving this
        /// literal out of its slot after txtWDAmount breaks the HTML nesting.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.LiteralControl __BuildControl__control85() {
            global::System.Web.UI.LiteralControl @__ctrl;
            @__ctrl = new global::System.Web.UI.LiteralControl("\r\n                                                                    </div>\r\n                                                                    ");
            this.__PageInspector_SetTraceData(new object[] { @__ctrl, null, 19026, 146, true });
            return @__ctrl;
        }
        
        /// <summary>
        /// Leading whitespace for trBankSelection, added as that row's first child before the
        /// "Bank:" label.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.LiteralControl __BuildControl__control86() {
            global::System.Web.UI.LiteralControl @__ctrl;
            @__ctrl = new global::System.Web.UI.LiteralControl("\r\n                                                                        ");
            this.__PageInspector_SetTraceData(new object[] { @__ctrl, null, 19229, 74, true });
            return @__ctrl;
        }
        
        /// <summary>
        /// Caption text of lblSelectBank; in each literal builder checked here the second number in
        /// the trace call equals the text length, e.g. "Bank:" is 5 characters and 5 is passed.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.LiteralControl __BuildControl__control87() {
            global::System.Web.UI.LiteralControl @__ctrl;
            @__ctrl = new global::System.Web.UI.LiteralControl("Bank:");
            this.__PageInspector_SetTraceData(new object[] { @__ctrl, null, 19345, 5, true });
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds lblSelectBank as an HtmlGenericControl with tag "label", not a WebControls.Label,
        /// so it has no Text property and its caption is the child literal from
        /// __BuildControl__control87; changing the caption means changing that literal.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlGenericControl __BuildControllblSelectBank() {
            global::System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlGenericControl("label");
            this.lblSelectBank = @__ctrl;
            // The ID is set while the label has no parent yet; its rendered id is settled once the
            // label is part of the page's tree.
            @__ctrl.ID = "lblSelectBank";
            global::System.Web.UI.LiteralControl __ctrl1;
            __ctrl1 = this.__BuildControl__control87();
            // IParserAccessor.AddParsedSubObject appends the child to the label's Controls
            // collection; every container builder here uses this same cast-and-add step.
            global::System.Web.UI.IParserAccessor __parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            __parser.AddParsedSubObject(__ctrl1);
            this.__PageInspector_SetTraceData(new object[] { @__ctrl, null, 19303, 55, false });
            return @__ctrl;
        }
        
        /// <summary>
        /// Spacer between the "Bank:" label and the bank dropdown inside trBankSelection.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.LiteralControl __BuildControl__control88() {
            global::System.Web.UI.LiteralControl @__ctrl;
            @__ctrl = new global::System.Web.UI.LiteralControl("                                                         \r\n                                                                        ");
            this.__PageInspector_SetTraceData(new object[] { @__ctrl, null, 19358, 131, true });
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the bank dropdown; with AutoPostBack set, each change of selection submits the
        /// form and cmbBankSelection_SelectedIndexChanged runs during that postback's event
        /// handling.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.DropDownList __BuildControlcmbBankSelection() {
            global::System.Web.UI.WebControls.DropDownList @__ctrl;
            System.IServiceProvider @__serviceProvider = null;
            if ((@__serviceProvider != null)) {
                @__ctrl = ((global::System.Web.UI.WebControls.DropDownList)(@__serviceProvider.GetService(typeof(global::System.Web.UI.WebControls.DropDownList))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.DropDownList();
            }
            this.cmbBankSelection = @__ctrl;
            // Skin applied before ID and AutoPostBack are assigned, following the same order as
            // the other WebControls builders in this file.
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "cmbBankSelection";
            @__ctrl.AutoPostBack = true;
            // The handler is attached while the tree is built, ahead of postback data processing,
            // so a selection change posted back is raised to it; without this line AutoPostBack
            // still submits the form but nothing is run for the change.
            @__ctrl.SelectedIndexChanged += new System.EventHandler(this.cmbBankSelection_SelectedIndexChanged);
            // The trace numbers of adjacent entries line up: the spacer before this dropdown
            // passes 19358 and 131, and 19358 + 131 = 19489, the first number passed here.
            this.__PageInspector_SetTraceData(new object[] { @__ctrl, null, 19489, 157, false });
            return @__ctrl;
        }
        
        /// <summary>
        /// Trailing whitespace that ends trBankSelection after the dropdown.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.LiteralControl __BuildControl__control89() {
            global::System.Web.UI.LiteralControl @__ctrl;
            @__ctrl = new global::System.Web.UI.LiteralControl("\r\n                                                                    ");
            this.__PageInspector_SetTraceData(new object[] { @__ctrl, null, 19646, 70, true });
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds trBankSelection as a div with class col_1_2 holding five children in order:
        /// whitespace, the "Bank:" label, a spacer, cmbBankSelection and trailing whitespace. The
        /// field lets page code address the whole row as one control.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlGenericControl __BuildControltrBankSelection() {
            global::System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlGenericControl("div");
            this.trBankSelection = @__ctrl;
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "col_1_2");
            @__ctrl.ID = "trBankSelection";
            global::System.Web.UI.LiteralControl __ctrl1;
            // Each child builder is called just before its AddParsedSubObject call, so the
            // children are created and appended in the order they appear in the output.
            __ctrl1 = this.__BuildControl__control86();
            global::System.Web.UI.IParserAccessor __parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            __parser.AddParsedSubObject(__ctrl1);
            global::System.Web.UI.HtmlControls.HtmlGenericControl __ctrl2;
            __ctrl2 = this.__BuildControllblSelectBank();
            __parser.AddParsedSubObject(__ctrl2);
            global::System.Web.UI.LiteralControl __ctrl3;
            __ctrl3 = this.__BuildControl__control88();
            __parser.AddParsedSubObject(__ctrl3);
            global::System.Web.UI.WebControls.DropDownList __ctrl4;
            __ctrl4 = this.__BuildControlcmbBankSelection();
            __parser.AddParsedSubObject(__ctrl4);
            global::System.Web.UI.LiteralControl __ctrl5;
            __ctrl5 = this.__BuildControl__control89();
            __parser.AddParsedSubObject(__ctrl5);
            this.__PageInspector_SetTraceData(new object[] { @__ctrl, null, 19172, 550, false });
            return @__ctrl;
        }
        
        /// <summary>
        /// Whitespace placed between trBankSelection and trAccountNo within dvWithdrawFund.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.LiteralControl __BuildControl__control90() {
            global::System.Web.UI.LiteralControl @__ctrl;
            @__ctrl = new global::System.Web.UI.LiteralControl("\r\n                                                                     ");
            this.__PageInspector_SetTraceData(new object[] { @__ctrl, null, 19722, 71, true });
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.LiteralControl __BuildControl__control91() {
            global::System.Web.UI.LiteralControl @__ctrl;
            @__ctrl = new global::System.Web.UI.LiteralControl("\r\n                                                                        ");
            this.__PageInspector_SetTraceData(new object[] { @__ctrl, null, 19846, 74, true });
            return @__ctrl;
        }
        
        /// <summary>
        /// Caption for lblSelBankAcct: "Account No:" is 11 characters and 11 is passed in the trace
        /// call.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.LiteralControl __BuildControl__control92() {
            global::System.Web.UI.LiteralControl @__ctrl;
            @__ctrl = new global::System.Web.UI.LiteralControl("Account No:");
            this.__PageInspector_SetTraceData(new object[] { @__ctrl, null, 19963, 11, true });
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds lblSelBankAcct the same way as lblSelectBank: an HTML label element whose only
        /// content is the caption literal from __BuildControl__control92.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlGenericControl __BuildControllblSelBankAcct() {
            global::System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlGenericControl("label");
            this.lblSelBankAcct = @__ctrl;
            @__ctrl.ID = "lblSelBankAcct";
            global::System.Web.UI.LiteralControl __ctrl1;
            __ctrl1 = this.__BuildControl__control92();
            global::System.Web.UI.IParserAccessor __parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            __parser.AddParsedSubObject(__ctrl1);
            this.__PageInspector_SetTraceData(new object[] { @__ctrl, null, 19920, 62, false });
            return @__ctrl;
        }
        
        /// <summary>
        /// Spacer between the account label and ddlBankacct inside trAccountNo.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.LiteralControl __BuildControl__control93() {
            global::System.Web.UI.LiteralControl @__ctrl;
            @__ctrl = new global::System.Web.UI.LiteralControl("                                                         \r\n                                                                        ");
            this.__PageInspector_SetTraceData(new object[] { @__ctrl, null, 19982, 131, true });
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the account dropdown with AutoPostBack set; unlike cmbBankSelection, no
        /// SelectedIndexChanged handler is attached in this builder, so a change submits the form
        /// and nothing here is tied to that event.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.DropDownList __BuildControlddlBankacct() {
            global::System.Web.UI.WebControls.DropDownList @__ctrl;
            System.IServiceProvider @__serviceProvider = null;
            if ((@__serviceProvider != null)) {
                @__ctrl = ((global::System.Web.UI.WebControls.DropDownList)(@__serviceProvider.GetService(typeof(global::System.Web.UI.WebControls.DropDownList))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.DropDownList();
            }
            // The ddlBankacct field gives page code access to the list, for filling and reading
            // it; this builder adds no items.
            this.ddlBankacct = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "ddlBankacct";
            @__ctrl.AutoPostBack = true;
            this.__PageInspector_SetTraceData(new object[] { @__ctrl, null, 20113, 89, false });
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.LiteralControl __BuildControl__control94() {
            global::System.Web.UI.LiteralControl @__ctrl;
            @__ctrl = new global::System.Web.UI.LiteralControl("\r\n                                                                    ");
            this.__PageInspector_SetTraceData(new object[] { @__ctrl, null, 20202, 70, true });
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds trAccountNo with the same col_1_2 class and the same five-child layout as
        /// trBankSelection: whitespace, lblSelBankAcct, spacer, ddlBankacct, trailing whitespace.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlGenericControl __BuildControltrAccountNo() {
            global::System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlGenericControl("div");
            this.trAccountNo = @__ctrl;
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "col_1_2");
            @__ctrl.ID = "trAccountNo";
            global::System.Web.UI.LiteralControl __ctrl1;
            __ctrl1 = this.__BuildControl__control91();
            global::System.Web.UI.IParserAccessor __parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            __parser.AddParsedSubObject(__ctrl1);
            global::System.Web.UI.HtmlControls.HtmlGenericControl __ctrl2;
            __ctrl2 = this.__BuildControllblSelBankAcct();
            __parser.AddParsedSubObject(__ctrl2);
            global::System.Web.UI.LiteralControl __ctrl3;
            __ctrl3 = this.__BuildControl__control93();
            __parser.AddParsedSubObject(__ctrl3);
            global::System.Web.UI.WebControls.DropDownList __ctrl4;
            __ctrl4 = this.__BuildControlddlBankacct();
            __parser.AddParsedSubObject(__ctrl4);
            global::System.Web.UI.LiteralControl __ctrl5;
            __ctrl5 = this.__BuildControl__control94();
            __parser.AddParsedSubObject(__ctrl5);
            this.__PageInspector_SetTraceData(new object[] { @__ctrl, null, 19793, 485, false });
            return @__ctrl;
        }
        
        /// <summary>
        /// Opens a div with class "col_1_2 last" that stays open across btnWDSubmit,
        /// btnWDSubmitTemp, btnWDClear and btnWDRefresh until the literal from
        /// __BuildControl__control99 closes it.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.LiteralControl __BuildControl__control95() {
            global::System.Web.UI.LiteralControl @__ctrl;
            @__ctrl = new global::System.Web.UI.LiteralControl("\r\n                                                                    <div class=\"col_1_2 last\">\r\n                                                                        ");
            this.__PageInspector_SetTraceData(new object[] { @__ctrl, null, 20278, 170, true });
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds btnWDSubmit as a plain HTML input, not a server Button, and attaches no server
        /// Click handler to it; clicking it runs the client function WithdrawSubmit through its
        /// onclick attribute.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlInputButton __BuildControlbtnWDSubmit() {
            global::System.Web.UI.HtmlControls.HtmlInputButton @__ctrl;
            System.IServiceProvider @__serviceProvider = null;
            if ((@__serviceProvider != null)) {
                @__ctrl = ((global::System.Web.UI.HtmlControls.HtmlInputButton)(@__serviceProvider.GetService(typeof(global::System.Web.UI.HtmlControls.HtmlInputButton))));
            }
            else {
                @__ctrl = new System.Web.UI.HtmlControls.HtmlInputButton();
            }
            this.btnWDSubmit = @__ctrl;
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("type", "button");
            @__ctrl.ID = "btnWDSubmit";
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "btn1");
            @__ctrl.Value = "Submit";
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("onclick", "javascript:return WithdrawSubmit();");
            this.__PageInspector_SetTraceData(new object[] { @__ctrl, null, 20448, 129, false });
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.LiteralControl __BuildControl__control96() {
            global::System.Web.UI.LiteralControl @__ctrl;
            @__ctrl = new global::System.Web.UI.LiteralControl("\r\n                                                                        ");
            this.__PageInspector_SetTraceData(new object[] { @__ctrl, null, 20577, 74, true });
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds btnWDSubmitTemp, a server button wired to btnWDSubmit_Click; in the controls
        /// built here it is the only one attached to that handler, so btnWDSubmit_Click runs only
        /// when this button posts back.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private FTWebControl.FTWebButton __BuildControlbtnWDSubmitTemp() {
            FTWebControl.FTWebButton @__ctrl;
            System.IServiceProvider @__serviceProvider = null;
            if ((@__serviceProvider != null)) {
                @__ctrl = ((FTWebControl.FTWebButton)(@__serviceProvider.GetService(typeof(FTWebControl.FTWebButton))));
            }
            else {
                @__ctrl = new FTWebControl.FTWebButton();
            }
            this.btnWDSubmitTemp = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "btnWDSubmitTemp";
            @__ctrl.CssClass = "btn1";
            @__ctrl.Text = "Submit";
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("style", "display:none");
            // Attached during tree building so the Click raised by a postback from this button
            // reaches btnWDSubmit_Click.
            @__ctrl.Click += new System.EventHandler(this.btnWDSubmit_Click);
            this.__PageInspector_SetTraceData(new object[] { @__ctrl, null, 20651, 134, false });
            return @__ctrl;
        }
        
        /// <summary>
        /// Blank line and indentation separating the hidden submit button from btnWDClear.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.LiteralControl __BuildControl__control97() {
            global::System.Web.UI.LiteralControl @__ctrl;
            @__ctrl = new global::System.Web.UI.LiteralControl("\r\n\r\n                                                                        ");
            this.__PageInspector_SetTraceData(new object[] { @__ctrl, null, 20785, 76, true });
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the visible Clear button; its Click runs btnWDClear_Click on postback.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private FTWebControl.FTWebButton __BuildControlbtnWDClear() {
            FTWebControl.FTWebButton @__ctrl;
            System.IServiceProvider @__serviceProvider = null;
            if ((@__serviceProvider != null)) {
                @__ctrl = ((FTWebControl.FTWebButton)(@__serviceProvider.GetService(typeof(FTWebControl.FTWebButton))));
            }
            else {
                @__ctrl = new FTWebControl.FTWebButton();
            }
            this.btnWDClear = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "btnWDClear";
            @__ctrl.CssClass = "btn1";
            @__ctrl.Text = "Clear";
            // The handler is bound by method name, so renaming btnWDClear_Click requires changing
            // this line too.
            @__ctrl.Click += new System.EventHandler(this.btnWDClear_Click);
            this.__PageInspector_SetTraceData(new object[] { @__ctrl, null, 20861, 183, false });
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.LiteralControl __BuildControl__control98() {
            global::System.Web.UI.LiteralControl @__ctrl;
            @__ctrl = new global::System.Web.UI.LiteralControl("\r\n                                                                        ");
            this.__PageInspector_SetTraceData(new object[] { @__ctrl, null, 21044, 74, true });
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the visible Refresh button; its handler is btnRefresh_Click, a name without the
        /// WD prefix used by the other two buttons, so search for that name when changing what
        /// Refresh does.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private FTWebControl.FTWebButton __BuildControlbtnWDRefresh() {
            FTWebControl.FTWebButton @__ctrl;
            System.IServiceProvider @__serviceProvider = null;
            if ((@__serviceProvider != null)) {
                @__ctrl = ((FTWebControl.FTWebButton)(@__serviceProvider.GetService(typeof(FTWebControl.FTWebButton))));
            }
            else {
                @__ctrl = new FTWebControl.FTWebButton();
            }
            this.btnWDRefresh = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "btnWDRefresh";
            @__ctrl.CssClass = "btn1";
            @__ctrl.Text = "Refresh";
            @__ctrl.Click += new System.EventHandler(this.btnRefresh_Click);
            this.__PageInspector_SetTraceData(new object[] { @__ctrl, null, 21118, 187, false });
            return @__ctrl;
        }
        
        /// <summary>
        /// Closes the "col_1_2 last" div opened by the __BuildControl__control95 literal, ending
        /// the button area of the withdrawal panel.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.LiteralControl __BuildControl__control99() {
            global::System.Web.UI.LiteralControl @__ctrl;
            @__ctrl = new global::System.Web.UI.LiteralControl("\r\n                                                                    </div>\r\n                                                                ");
            this.__PageInspector_SetTraceData(new object[] { @__ctrl, null, 21305, 142, true });
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds dvWithdrawFund, the root div of the withdrawal panel, with 26 children added in
        /// this order: the "withdraw from" label and dropdown, FTWebLiteral6, lblWDBalance,
        /// FTWebLiteral7, txtWDAmount, trBankSelection, trAccountNo, then btnWDSubmit,
        /// btnWDSubmitTemp, btnWDClear and btnWDRefresh, with literals between them. Reordering
        /// these calls reorders the rendered panel and can split the div pairs held in the
        /// literals.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlGenericControl __BuildControldvWithdrawFund() {
            global::System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlGenericControl("div");
            this.dvWithdrawFund = @__ctrl;
            @__ctrl.ID = "dvWithdrawFund";
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "clear container clearfix pT1 fs11");
            global::System.Web.UI.LiteralControl __ctrl1;
            __ctrl1 = this.__BuildControl__control76();
            global::System.Web.UI.IParserAccessor __parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            __parser.AddParsedSubObject(__ctrl1);
            global::System.Web.UI.WebControls.Label __ctrl2;
            __ctrl2 = this.__BuildControllblWithdrawFrom();
            __parser.AddParsedSubObject(__ctrl2);
            global::System.Web.UI.LiteralControl __ctrl3;
            __ctrl3 = this.__BuildControl__control77();
            __parser.AddParsedSubObject(__ctrl3);
            global::System.Web.UI.LiteralControl __ctrl4;
            __ctrl4 = this.__BuildControl__control78();
            __parser.AddParsedSubObject(__ctrl4);
            global::System.Web.UI.WebControls.DropDownList __ctrl5;
            __ctrl5 = this.__BuildControlddlWDFrom();
            __parser.AddParsedSubObject(__ctrl5);
            global::System.Web.UI.LiteralControl __ctrl6;
            __ctrl6 = this.__BuildControl__control79();
            __parser.AddParsedSubObject(__ctrl6);
            global::System.Web.UI.HtmlControls.HtmlGenericControl __ctrl7;
            __ctrl7 = this.__BuildControlFTWebLiteral6();
            __parser.AddParsedSubObject(__ctrl7);
            global::System.Web.UI.LiteralControl __ctrl8;
            __ctrl8 = this.__BuildControl__control81();
            __parser.AddParsedSubObject(__ctrl8);
            FTWebControl.FTWebLabel __ctrl9;
            __ctrl9 = this.__BuildControllblWDBalance();
            __parser.AddParsedSubObject(__ctrl9);
            global::System.Web.UI.LiteralControl __ctrl10;
            __ctrl10 = this.__BuildControl__control82();
            __parser.AddParsedSubObject(__ctrl10);
            global::System.Web.UI.HtmlControls.HtmlGenericControl __ctrl11;
            __ctrl11 = this.__BuildControlFTWebLiteral7();
            __parser.AddParsedSubObject(__ctrl11);
            global::System.Web.UI.LiteralControl __ctrl12;
            __ctrl12 = this.__BuildControl__control84();
            __parser.AddParsedSubObject(__ctrl12);
            global::System.Web.UI.WebControls.TextBox __ctrl13;
            // The amount box is added right after FTWebLiteral7 and lblWDBalance, so it renders
            // below the balance in the panel.
            __ctrl13 = this.__BuildControltxtWDAmount();
            __parser.AddParsedSubObject(__ctrl13);
            global::System.Web.UI.LiteralControl __ctrl14;
            __ctrl14 = this.__BuildControl__control85();
            __parser.AddParsedSubObject(__ctrl14);
            global::System.Web.UI.HtmlControls.HtmlGenericControl __ctrl15;
            // The bank row and the account row are added as whole divs, each already holding its
            // label and dropdown.
            __ctrl15 = this.__BuildControltrBankSelection();
            __parser.AddParsedSubObject(__ctrl15);
            global::System.Web.UI.LiteralControl __ctrl16;
            __ctrl16 = this.__BuildControl__control90();
            __parser.AddParsedSubObject(__ctrl16);
            global::System.Web.UI.HtmlControls.HtmlGenericControl __ctrl17;
            __ctrl17 = this.__BuildControltrAccountNo();
            __parser.AddParsedSubObject(__ctrl17);
            global::System.Web.UI.LiteralControl __ctrl18;
            __ctrl18 = this.__BuildControl__control95();
            __parser.AddParsedSubObject(__ctrl18);
            global::System.Web.UI.HtmlControls.HtmlInputButton __ctrl19;
            // The visible and hidden submit buttons are added next to each other, with only
            // whitespace between them.
            __ctrl19 = this.__BuildControlbtnWDSubmit();
            __parser.AddParsedSubObject(__ctrl19);
            global::System.Web.UI.LiteralControl __ctrl20;
            __ctrl20 = this.__BuildControl__control96();
            __parser.AddParsedSubObject(__ctrl20);
            FTWebControl.FTWebButton __ctrl21;
            __ctrl21 = this.__BuildControlbtnWDSubmitTemp();
            __parser.AddParsedSubObject(__ctrl21);
            global::System.Web.UI.LiteralControl __ctrl22;
            __ctrl22 = this.__BuildControl__control97();
            __parser.AddParsedSubObject(__ctrl22);
            FTWebControl.FTWebButton __ctrl23;
            __ctrl23 = this.__BuildControlbtnWDClear();
            __parser.AddParsedSubObject(__ctrl23);
            global::System.Web.UI.LiteralControl __ctrl24;
            __ctrl24 = this.__BuildControl__control98();
            __parser.AddParsedSubObject(__ctrl24);
            FTWebControl.FTWebButton __ctrl25;
            __ctrl25 = this.__BuildControlbtnWDRefresh();
            __parser.AddParsedSubObject(__ctrl25);
            global::System.Web.UI.LiteralControl __ctrl26;
            __ctrl26 = this.__BuildControl__control99();
            __parser.AddParsedSubObject(__ctrl26);
            // Trace data for the panel is recorded after all 26 children are appended, so the
            // control passed here already holds its full subtree.
            this.__PageInspector_SetTraceData(new object[] { @__ctrl, null, 17083, 4370, false });
            return @__ctrl;
        }
        
        /// <summary>
        /// Whitespace of tab characters following dvWithdrawFund inside vwProduct.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.LiteralControl __BuildControl__control100() {
            global::System.Web.UI.LiteralControl @__ctrl;
            @__ctrl = new global::System.Web.UI.LiteralControl("\r\n\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t");
            this.__PageInspector_SetTraceData(new object[] { @__ctrl, null, 21453, 18, true });
            return @__ctrl;
        }
        
        /// <summary>
        /// Opens a div with class pBA5 that wraps lblPGDOWNMsg; the literal from
        /// __BuildControl__control102 closes it.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.LiteralControl __BuildControl__control101() {
            global::System.Web.UI.LiteralControl @__ctrl;
            @__ctrl = new global::System.Web.UI.LiteralControl("\r\n                                                                 <div class=\"pBA5\">\r\n                                                                   ");
            this.__PageInspector_SetTraceData(new object[] { @__ctrl, null, 21540, 154, true });
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds lblPGDOWNMsg, a WebControls.Label with no Text assigned here, so it renders an
        /// empty span until page code sets its Text; CssClass gives it the classes "tcR txtbd".
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Label __BuildControllblPGDOWNMsg() {
            global::System.Web.UI.WebControls.Label @__ctrl;
            System.IServiceProvider @__serviceProvider = null;
            if ((@__serviceProvider != null)) {
                @__ctrl = ((global::System.Web.UI.WebControls.Label)(@__serviceProvider.GetService(typeof(global::System.Web.UI.WebControls.Label))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.Label();
            }
            this.lblPGDOWNMsg = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "lblPGDOWNMsg";
            // CssClass is set after the skin is applied, so this class string is the one rendered.
            @__ctrl.CssClass = "tcR txtbd";
            this.__PageInspector_SetTraceData(new object[] { @__ctrl, null, 21694, 77, false });
            return @__ctrl;
        }
        
        /// <summary>
        /// Closes the pBA5 div around lblPGDOWNMsg, then adds tab indentation.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.LiteralControl __BuildControl__control102() {
            global::System.Web.UI.LiteralControl @__ctrl;
            @__ctrl = new global::System.Web.UI.LiteralControl("\r\n                                                                 </div>\r\n\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t");
            this.__PageInspector_SetTraceData(new object[] { @__ctrl, null, 21771, 91, true });
            return @__ctrl;
        }
        
        /// <summary>
        /// Closes one more div after the status message; this literal is the last child of
        /// vwProduct.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.LiteralControl __BuildControl__control103() {
            global::System.Web.UI.LiteralControl @__ctrl;
            @__ctrl = new global::System.Web.UI.LiteralControl("\r\n                                                            </div>\r\n                                                        ");
            this.__PageInspector_SetTraceData(new object[] { @__ctrl, null, 21929, 126, true });
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds vwProduct, a View holding the product area (control41, tblProduct, control75),
        /// the withdrawal panel dvWithdrawFund and the status label block, in that order. As a
        /// View, its content renders only when it is the active view of the MultiView that contains
        /// it.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.View __BuildControlvwProduct() {
            global::System.Web.UI.WebControls.View @__ctrl;
            System.IServiceProvider @__serviceProvider = null;
            if ((@__serviceProvider != null)) {
                @__ctrl = ((global::System.Web.UI.WebControls.View)(@__serviceProvider.GetService(typeof(global::System.Web.UI.WebControls.View))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.View();
            }
            this.vwProduct = @__ctrl;
            @__ctrl.ID = "vwProduct";
            global::System.Web.UI.LiteralControl __ctrl1;
            __ctrl1 = this.__BuildControl__control41();
            // The View is cast to IParserAccessor once, and that accessor appends all nine
            // children in turn.
            global::System.Web.UI.IParserAccessor __parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            __parser.AddParsedSubObject(__ctrl1);
            global::System.Web.UI.HtmlControls.HtmlGenericControl __ctrl2;
            __ctrl2 = this.__BuildControltblProduct();
            __parser.AddParsedSubObject(__ctrl2);
            global::System.Web.UI.LiteralControl __ctrl3;
            __ctrl3 = this.__BuildControl__control75();
            __parser.AddParsedSubObject(__ctrl3);
            global::System.Web.UI.HtmlControls.HtmlGenericControl __ctrl4;
            // The withdrawal panel is built in full at this point, so each field set inside
            // __BuildControldvWithdrawFund is assigned as soon as vwProduct is built.
            __ctrl4 = this.__BuildControldvWithdrawFund();
            __parser.AddParsedSubObject(__ctrl4);
            global::System.Web.UI.LiteralControl __ctrl5;
            __ctrl5 = this.__BuildControl__control100();
            __parser.AddParsedSubObject(__ctrl5);
            global::System.Web.UI.LiteralControl __ctrl6;
            __ctrl6 = this.__BuildControl__control101();
            __parser.AddParsedSubObject(__ctrl6);
            global::System.Web.UI.WebControls.Label __ctrl7;
            __ctrl7 = this.__BuildControllblPGDOWNMsg();
            __parser.AddParsedSubObject(__ctrl7);
            global::System.Web.UI.LiteralControl __ctrl8;
            __ctrl8 = this.__BuildControl__control102();
            __parser.AddParsedSubObject(__ctrl8);
            global::System.Web.UI.LiteralControl __ctrl9;
            __ctrl9 = this.__BuildControl__control103();
            __parser.AddParsedSubObject(__ctrl9);
            this.__PageInspector_SetTraceData(new object[] { @__ctrl, null, 9895, 12171, false });
            return @__ctrl;
        }

        /// <summary>
        /// Closes a section and two divs, then opens the div with id "tabs-1" and, inside it, a
        /// content_text div and a section with container classes. Because "tabs-1" is plain literal
        /// text, ASP.NET does not rename it the way it can prefix server control IDs.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.LiteralControl __BuildControl__control104() {
            global::System.Web.UI.LiteralControl @__ctrl;
            @__ctrl = new global::System.Web.UI.LiteralControl("\r\n                                                </section>\r\n                                            </div>\r\n                                    </div>\r\n                                <div id=\"tabs-1\">\r\n                                    <div class=\"content_text\">\r\n                                        <section class=\"container clearfix\">  \r\n                                            ");
            this.__PageInspector_SetTraceData(new object[] { @__ctrl, null, 22066, 397, true });
            return @__ctrl;
        }
        
        /// <summary>
        /// Indentation-only literal of a newline and spaces.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.LiteralControl __BuildControl__control105() {
            global::System.Web.UI.LiteralControl @__ctrl;
            @__ctrl = new global::System.Web.UI.LiteralControl("\r\n                                                ");
            this.__PageInspector_SetTraceData(new object[] { @__ctrl, null, 22507, 50, true });
            return @__ctrl;
        }
        
        /// <summary>
        /// Indentation-only literal of a newline and spaces, identical in text to the one from
        /// __BuildControl__control105.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.LiteralControl __BuildControl__control106() {
            global::System.Web.UI.LiteralControl @__ctrl;
            @__ctrl = new global::System.Web.UI.LiteralControl("\r\n                                                ");
            this.__PageInspector_SetTraceData(new object[] { @__ctrl, null, 22597, 50, true });
            return @__ctrl;
        }

        /// <summary>
        /// Opens a col_1_2 div that holds the "Move From Periodicity:" label and ddlMoveFromPeriod;
        /// the literal from __BuildControl__control110 closes it.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.LiteralControl __BuildControl__control107() {
            global::System.Web.UI.LiteralControl @__ctrl;
            @__ctrl = new global::System.Web.UI.LiteralControl(" \r\n                                                <div class=\"col_1_2\">                                              \r\n                                                    ");
            this.__PageInspector_SetTraceData(new object[] { @__ctrl, null, 22719, 172, true });
            return @__ctrl;
        }
        
        /// <summary>
        /// Caption for FTWebLiteral8: "Move From Periodicity:" is 22 characters and 22 is passed in
        /// the trace call.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.LiteralControl __BuildControl__control108() {
            global::System.Web.UI.LiteralControl @__ctrl;
            @__ctrl = new global::System.Web.UI.LiteralControl("Move From Periodicity:");
            this.__PageInspector_SetTraceData(new object[] { @__ctrl, null, 22932, 22, true });
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds FTWebLiteral8 as an HtmlGenericControl with tag "label" whose only content is the
        /// caption literal from __BuildControl__control108, following the same pattern as
        /// lblSelectBank.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlGenericControl __BuildControlFTWebLiteral8() {
            global::System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlGenericControl("label");
            this.FTWebLiteral8 = @__ctrl;
            @__ctrl.ID = "FTWebLiteral8";
            global::System.Web.UI.LiteralControl __ctrl1;
            __ctrl1 = this.__BuildControl__control108();
            global::System.Web.UI.IParserAccessor __parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            __parser.AddParsedSubObject(__ctrl1);
            this.__PageInspector_SetTraceData(new object[] { @__ctrl, null, 22891, 71, false });
            return @__ctrl;
        }
        
        /// <summary>
        /// Whitespace between the periodicity label and its dropdown.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.LiteralControl __BuildControl__control109() {
            global::System.Web.UI.LiteralControl @__ctrl;
            @__ctrl = new global::System.Web.UI.LiteralControl("\r\n                                                    ");
            this.__PageInspector_SetTraceData(new object[] { @__ctrl, null, 22962, 54, true });
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds ddlMoveFromPeriod with AutoPostBack, so changing the period submits the form and
        /// runs ddlMoveFromPeriodicity_SelectedIndexChanged; the handler name ends in "Periodicity"
        /// while the field and ID end in "Period", so search for both names when tracing this
        /// control.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.DropDownList __BuildControlddlMoveFromPeriod() {
            global::System.Web.UI.WebControls.DropDownList @__ctrl;
            System.IServiceProvider @__serviceProvider = null;
            if ((@__serviceProvider != null)) {
                @__ctrl = ((global::System.Web.UI.WebControls.DropDownList)(@__serviceProvider.GetService(typeof(global::System.Web.UI.WebControls.DropDownList))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.DropDownList();
            }
            this.ddlMoveFromPeriod = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "ddlMoveFromPeriod";
            @__ctrl.AutoPostBack = true;
            // Without this binding, a period change would still post back through AutoPostBack but
            // nothing would run for the change.
            @__ctrl.SelectedIndexChanged += new System.EventHandler(this.ddlMoveFromPeriodicity_SelectedIndexChanged);
            this.__PageInspector_SetTraceData(new object[] { @__ctrl, null, 23016, 275, false });
            return @__ctrl;
        }
        
        /// <summary>
        /// Closes the col_1_2 div holding the move-from period selector and opens a "col_1_2 last
        /// pT2" div, leaving it open for the controls that follow this literal.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.LiteralControl __BuildControl__control110() {
            global::System.Web.UI.LiteralControl @__ctrl;
            @__ctrl = new global::System.Web.UI.LiteralControl("\r\n                                                </div>\r\n                                             <div class=\"col_1_2 last pT2\">\r\n                                                    ");
            this.__PageInspector_SetTraceData(new object[] { @__ctrl, null, 23291, 187, true });
            return @__ctrl;
        }
    }
}
