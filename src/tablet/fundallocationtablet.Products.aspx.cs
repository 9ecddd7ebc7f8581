/*
 * Builds the server controls and markup for the fund allocation area of the tablet page. That area
 * holds a hidden balance field, allocate/withdraw choices, a product/periodicity menu, tab markup,
 * a product balance grid, and Move From / Move To drop-downs with a balance label. Each builder
 * creates one control, stores it in the matching page field, sets its look and behaviour, wires
 * its postback event to a page handler and returns it. The LiteralControl builders return the raw
 * HTML and whitespace that sit between those controls. Handlers reach the controls only through
 * those fields, so a field is usable only after its builder has run.
 */
using System;
using System.Drawing;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using FTWebControl;

namespace ASP
{
    public partial class tablet_fundallocationtablet_aspx : global::PaymentGateway_FundAllocation, System.Web.IHttpHandler
    {
        #region "Allocation layout"

        private LiteralControl __BuildControl__control21()
        {
            // Only whitespace, kept so the rendered markup keeps its indentation between controls.
            return new LiteralControl("\r\n                        ");
        }

        /// <summary>
        /// Hidden field holding the balance
        /// </summary>
        private HtmlInputHidden __BuildControlhdbalance()
        {
            HtmlInputHidden hidden = new HtmlInputHidden();
            hdbalance = hidden;
            hidden.Attributes["type"] = "hidden";
            hidden.ID = "hdbalance";
            // Starts empty. A hidden input is posted back with the form, so a value put here on
            // the server or by script comes back on the next postback.
            hidden.Value = "";
            return hidden;
        }

        private LiteralControl __BuildControl__control22()
        {
            return new LiteralControl("\r\n\r\n                        ");
        }

        private HtmlGenericControl __BuildControllblText()
        {
            HtmlGenericControl div = new HtmlGenericControl("div");
            lblText = div;
            div.ID = "lblText";
            div.Attributes["class"] = "tcR bd";
            // The div's only child is whitespace, so it renders as an empty block until its
            // contents are replaced.
            div.Controls.Add(new LiteralControl("\r\n                        "));
            return div;
        }

        private LiteralControl __BuildControl__control24()
        {
            return new LiteralControl("\r\n                        <div>\r\n                            ");
        }

        /// <summary>
        /// Allocate / withdraw choice list
        /// </summary>
        private RadioButtonList __BuildControlradAllocateWithdraw()
        {
            RadioButtonList list = new RadioButtonList();
            radAllocateWithdraw = list;
            // Applies the page's stylesheet-theme skin first, so the explicit properties set on
            // the following lines override any values the skin supplies.
            list.ApplyStyleSheetSkin(this);
            list.ID = "radAllocateWithdraw";
            // Any change of selection posts the page back at once and raises SelectedIndexChanged
            // there.
            list.AutoPostBack = true;
            // visibility: hidden keeps the list's space in the layout but does not show it. The
            // visible choice is the pair of radio buttons built below, which use the same handler.
            list.Attributes["Style"] = "visibility: hidden";
            list.RepeatDirection = RepeatDirection.Horizontal;

            // No Value is set, so the item's Value falls back to its Text, here "Allocate Funds".
            ListItem allocateItem = new ListItem();
            allocateItem.Text = "Allocate Funds";
            list.Items.Add(allocateItem);

            ListItem withdrawItem = new ListItem();
            withdrawItem.Text = "Withdraw Funds";
            list.Items.Add(withdrawItem);

            // The list and both radio buttons share this one handler, so the handler has to look
            // at the sender or the controls' states to know which choice was made.
            list.SelectedIndexChanged += new EventHandler(radAllocateWithdraw_SelectionChanges);
            return list;
        }

        private LiteralControl __BuildControl__control28()
        {
            return new LiteralControl("\r\n                                ");
        }

        private LiteralControl __BuildControl__control29()
        {
            return new LiteralControl("\r\n                            ");
        }

        private RadioButton __BuildControlRadioButton1()
        {
            RadioButton radio = new RadioButton();
            RadioButton1 = radio;
            radio.ApplyStyleSheetSkin(this);
            radio.ID = "RadioButton1";
            radio.AutoPostBack = true;
            // The value attribute "1" matches the argument passed to setRDOStatus, which runs in
            // the browser on click before the postback.
            radio.Attributes["value"] = "1";
            // GroupName "test" is shared with RadioButton2, so the browser lets only one of the
            // pair be checked at a time.
            radio.GroupName = "test";
            radio.Attributes["onclick"] = "javascript:setRDOStatus(1);";
            // Allocate is the default choice on first render.
            radio.Checked = true;
            radio.CheckedChanged += new EventHandler(radAllocateWithdraw_SelectionChanges);
            return radio;
        }

        private LiteralControl __BuildControl__control30()
        {
            return new LiteralControl("\r\n                            Allocate Funds\r\n                            ");
        }

        private RadioButton __BuildControlRadioButton2()
        {
            RadioButton radio = new RadioButton();
            RadioButton2 = radio;
            radio.ApplyStyleSheetSkin(this);
            radio.ID = "RadioButton2";
            radio.AutoPostBack = true;
            radio.Attributes["value"] = "2";
            radio.GroupName = "test";
            radio.Attributes["onclick"] = "javascript:setRDOStatus(2);";
            // Checked is not set, so Withdraw starts unchecked.
            radio.CheckedChanged += new EventHandler(radAllocateWithdraw_SelectionChanges);
            return radio;
        }

        private LiteralControl __BuildControl__control31()
        {
            // Closes the radio-button div and opens div clmenu with display: none, so whatever is
            // rendered inside it stays invisible unless script changes that style.
            return new LiteralControl("\r\n                            Withdraw Funds                          \r\n                        </div>\r\n                        <div id=\"clmenu\" style=\"display: none;\">\r\n                            ");
        }

        /// <summary>
        /// Product / periodicity menu
        /// </summary>
        private Menu __BuildControlmnuProdPeriod()
        {
            Menu menu = new Menu();
            mnuProdPeriod = menu;
            menu.ApplyStyleSheetSkin(this);
            menu.ID = "mnuProdPeriod";
            menu.Orientation = Orientation.Horizontal;
            // Table mode renders the menu as HTML table markup instead of list markup.
            menu.RenderingMode = MenuRenderingMode.Table;

            MenuItem productItem = new MenuItem();
            // The non-breaking spaces pad the caption, because ordinary leading and trailing
            // spaces would collapse in HTML.
            productItem.Text = "\u00A0Product Wise\u00A0\u00A0";
            productItem.Value = "0";
            menu.Items.Add(productItem);

            MenuItem periodItem = new MenuItem();
            periodItem.Text = "";
            // The second item has empty text, so its Value "1" (against "0" for the first) is the
            // only way the click handler can tell the items apart.
            periodItem.Value = "1";
            menu.Items.Add(periodItem);

            menu.StaticMenuItemStyle.CssClass = "TbMnuBGS";
            // The selected static item gets TbMnuBG and the other static items get TbMnuBGS.
            menu.StaticSelectedStyle.CssClass = "TbMnuBG";
            menu.MenuItemClick += new MenuEventHandler(mnuProdPeriod_MenuItemClick);
            return menu;
        }

        private LiteralControl __BuildControl__control37()
        {
            // The tab links go to the #tabs-0 and #tabs-1 anchors and call setLnkStatus(1 or 2) in
            // the browser. This fragment ends inside the tabs-0 product section.
            return new LiteralControl("\r\n                        </div>\r\n                        <section class=\"clearfix pT2\"> \r\n                            <div class=\"tabs\"> \r\n                                <ul>\r\n                                    <li><a href=\"#tabs-0\" onclick=\"javascript:setLnkStatus(1);\">Product Wise</a></li>         \r\n                                    <li><a href=\"#tabs-1\" onclick=\"javascript:setLnkStatus(2);\">Periodicity/Exchange Wise</a></li>           \r\n                                </ul>\r\n                            </div>\r\n                            <div class=\"clear\"></div>\r\n\r\n                            <div class=\"bordered_box\">\r\n                                <div id=\"tabs-0\">\r\n                                    <div class=\"content_text\">\r\n                                        <section class=\"container clearfix\">\r\n                                            ");
        }

        private LiteralControl __BuildControl__control38()
        {
            return new LiteralControl("\r\n                                                ");
        }

        private LiteralControl __BuildControl__control39()
        {
            return new LiteralControl("\r\n                                                    ");
        }

        private LiteralControl __BuildControl__control40()
        {
            return new LiteralControl("\r\n                                                        ");
        }

        private LiteralControl __BuildControl__control41()
        {
            // overflow: auto gives the product grid its own scrollbars when it outgrows the div.
            return new LiteralControl("\r\n                                                            <div id=\"divProduct\" style=\"overflow: auto;\">\r\n                                                                ");
        }

        private LiteralControl BuildProductGridSpacer()
        {
            return new LiteralControl("                                                           \r\n                                                                    ");
        }

        /// <summary>
        /// Grid of profile products and their balances
        /// </summary>
        private GridView BuildProductBalanceGrid()
        {
            GridView grid = new GridView();
            gvProductBalance = grid;
            grid.ApplyStyleSheetSkin(this);
            grid.ID = "gvProductBalance";
            // These go through Attributes, so they are written onto the table tag as extra HTML
            // attributes. GridView does not use them to style its header or rows the way it uses
            // CssClass.
            grid.Attributes["GridHeaderCss"] = "bc5 tc3 bd taC";
            grid.CssClass = "w100";
            grid.Attributes["GridRowCss"] = "bc6";
            grid.Attributes["GridAltRowCss"] = "bc7";
            // Only the three bound columns below are shown. Each bound row must expose ProductId,
            // ProductName and nAmount, or data binding fails on the missing field.
            grid.AutoGenerateColumns = false;
            // Shown in bold in place of the rows when the grid is bound to a source with zero
            // rows.
            grid.EmptyDataText = "No records found";
            grid.EmptyDataRowStyle.Font.Bold = true;
            grid.AllowPaging = false;
            grid.AllowSorting = false;
            grid.CellPadding = 0;
            grid.CellSpacing = 0;
            grid.BorderColor = Color.Gray;

            BoundField productIdField = new BoundField();
            productIdField.DataField = "ProductId";
            productIdField.HeaderText = "\u00A0Product Id";
            grid.Columns.Add(productIdField);

            BoundField productNameField = new BoundField();
            productNameField.DataField = "ProductName";
            productNameField.HeaderText = "\u00A0Product Name";
            productNameField.HeaderStyle.Height = Unit.Pixel(12);
            productNameField.HeaderStyle.Width = Unit.Pixel(150);
            productNameField.ItemStyle.Height = Unit.Pixel(15);
            grid.Columns.Add(productNameField);

            BoundField amountField = new BoundField();
            // No DataFormatString is set, so the amount appears in its default string form,
            // right-aligned under a right-aligned header.
            amountField.DataField = "nAmount";
            amountField.HeaderText = "Available Balance (Rs.)\u00A0";
            amountField.HeaderStyle.HorizontalAlign = HorizontalAlign.Right;
            amountField.ItemStyle.HorizontalAlign = HorizontalAlign.Right;
            grid.Columns.Add(amountField);

            // Raised once for each row as it is bound, header row included, so the handler must
            // check RowType before reading data cells.
            grid.RowDataBound += new GridViewRowEventHandler(gvProductBalance_RowDataBound);
            return grid;
        }

        private LiteralControl BuildMoveFromSectionSpacer()
        {
            return new LiteralControl("                                                           \r\n                                                                    ");
        }

        private LiteralControl BuildMoveFromColumnOpening()
        {
            return new LiteralControl("\r\n                                                                        <div class=\"col_1_2\">\r\n                                                                            ");
        }

        private HtmlGenericControl BuildMoveFromLabel()
        {
            HtmlGenericControl label = new HtmlGenericControl("label");
            // Rendered as a plain label element; the markup itself never changes its caption.
            lblAMC = label;
            label.ID = "lblAMC";
            label.Controls.Add(new LiteralControl("Move From:"));
            return label;
        }

        private LiteralControl BuildMoveFromListSpacer()
        {
            return new LiteralControl("\r\n                                                                            ");
        }

        private DropDownList BuildMoveFromList()
        {
            // The list is built with no items, so nothing is selectable until items are added
            // elsewhere in the page's code.
            DropDownList list = new DropDownList();
            ddlMoveFrom = list;
            list.ApplyStyleSheetSkin(this);
            list.ID = "ddlMoveFrom";
            // A changed selection posts back and raises ddlMoveFrom_SelectedIndexChanged.
            list.AutoPostBack = true;
            list.SelectedIndexChanged += new EventHandler(ddlMoveFrom_SelectedIndexChanged);
            return list;
        }

        private LiteralControl BuildBalanceColumnOpening()
        {
            // Closes the Move From column and opens the second col_1_2 column, the one that also
            // carries the last and pT2 classes.
            return new LiteralControl("\r\n                                                                        </div>\r\n                                                                        <div class=\"col_1_2 last pT2\">\r\n                                                                            ");
        }

        private HtmlGenericControl BuildBalanceLabel()
        {
            HtmlGenericControl label = new HtmlGenericControl("label");
            FTWebLiteral1 = label;
            label.ID = "FTWebLiteral1";
            label.Controls.Add(new LiteralControl("Balance (Rs.):"));
            return label;
        }

        private LiteralControl BuildBalanceLabelSpacer()
        {
            return new LiteralControl("\r\n                                                                            ");
        }

        private FTWebLabel BuildFromBalanceLabel()
        {
            FTWebLabel label = new FTWebLabel();
            lblFromBalance = label;
            label.ApplyStyleSheetSkin(this);
            label.ID = "lblFromBalance";
            // Shows 0.00 until a handler assigns another Text.
            label.Text = "0.00";
            return label;
        }

        private LiteralControl BuildMoveToColumnOpening()
        {
            // Closes the balance column, adds the clear div and opens another col_1_2 column for
            // the Move To controls.
            return new LiteralControl("\r\n                                                                        </div>\r\n                                                                        <div class=\"clear\"></div>\r\n                                                                        <div class=\"col_1_2\">\r\n                                                                            ");
        }

        private HtmlGenericControl BuildMoveToLabel()
        {
            HtmlGenericControl label = new HtmlGenericControl("label");
            FTWebLiteral2 = label;
            label.ID = "FTWebLiteral2";
            label.Controls.Add(new LiteralControl("Move To:"));
            return label;
        }

        private LiteralControl BuildMoveToListSpacer()
        {
            return new LiteralControl("\r\n                                                                            ");
        }

        private DropDownList BuildMoveToList()
        {
            // Like ddlMoveFrom, this list is built empty.
            DropDownList list = new DropDownList();
            ddlMoveTo = list;
            list.ApplyStyleSheetSkin(this);
            list.ID = "ddlMoveTo";
            // A changed selection posts back and raises ddlMoveTo_SelectedIndexChanged, a handler
            // separate from the Move From one.
            list.AutoPostBack = true;
            list.SelectedIndexChanged += new EventHandler(ddlMoveTo_SelectedIndexChanged);
            return list;
        }

        #endregion
    }
}
