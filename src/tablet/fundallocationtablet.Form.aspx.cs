/*
 * Builds and renders the tablet fund allocation page as a tree of controls. The page gets its head
 * and a form, and the form gets a header, literals, menus, a second-level auth popup, two hidden
 * customer-area divs and a product balance repeater. Each render delegate writes fixed markup,
 * chunks from the page's string resource and config values, and renders children by their position
 * in the Controls collection. The order in which the builders add children must therefore match
 * the indices the render methods use. FrameworkInitialize ties this together: it sets the resource
 * pointer, builds the tree, registers file dependencies and turns on request validation.
 */
#region Using Directives
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using FTWebControl;

using System.Web.Compilation;
using Newtonsoft.Json;
using System.Data.SqlClient;

using FT.GenericBL;
#endregion

namespace ASP
{
    public partial class tablet_fundallocationtablet_aspx : global::PaymentGateway_FundAllocation, System.Web.IHttpHandler
    {
        /// <summary>
        /// Renders the second-level auth popup by writing fixed markup around children 0 to 6 of
        /// parameterContainer, taken by position. The container must hold at least seven children
        /// in the order its builder added them, or the indexer throws.
        /// </summary>
        private void __RenderdivpopupSecondLevelAuth(HtmlTextWriter __w, Control parameterContainer)
        {
            __w.Write("\r\n                <div class=\"row\">\r\n                    ");
            parameterContainer.Controls[0].RenderControl(__w);
            __w.Write("\r\n                </div>\r\n                ");
            parameterContainer.Controls[1].RenderControl(__w);
            __w.Write("\r\n                <span class=\"label\">");
            // Written straight to the writer, so whatever passwordCaption holds at render time
            // appears inside the label span.
            __w.Write(passwordCaption);
            __w.Write("</span> <span class=\"formw\">\r\n                        ");
            parameterContainer.Controls[2].RenderControl(__w);
            __w.Write("\r\n                        ");
            parameterContainer.Controls[3].RenderControl(__w);
            __w.Write("\r\n                        ");
            parameterContainer.Controls[4].RenderControl(__w);
            __w.Write("\r\n                    </span>\r\n                ");
            parameterContainer.Controls[5].RenderControl(__w);
            __w.Write("\r\n                ");
            parameterContainer.Controls[6].RenderControl(__w);
            __w.Write("\r\n            ");
        }

        /// <summary>
        /// Whitespace literal that becomes the only child of CustArea11Alloc.
        /// </summary>
        private LiteralControl __BuildControl__control144()
        {
            return new LiteralControl("\r\n        ");
        }

        /// <summary>
        /// Assigns the div to the page field so page code can reach it, and starts it hidden. With
        /// Visible false, neither the div nor its whitespace child renders unless Visible is set
        /// true before rendering.
        /// </summary>
        private System.Web.UI.HtmlControls.HtmlGenericControl __BuildControlCustArea11Alloc()
        {
            System.Web.UI.HtmlControls.HtmlGenericControl div = new System.Web.UI.HtmlControls.HtmlGenericControl("div");
            CustArea11Alloc = div;
            div.ID = "CustArea11Alloc";
            div.Visible = false;
            ((IParserAccessor)div).AddParsedSubObject(__BuildControl__control144());
            return div;
        }

        private LiteralControl __BuildControl__control145()
        {
            return new LiteralControl("\r\n        ");
        }

        /// <summary>
        /// Same pattern as CustArea11Alloc: the div is stored in its page field and starts hidden,
        /// so it only renders once Visible is turned on.
        /// </summary>
        private System.Web.UI.HtmlControls.HtmlGenericControl __BuildControlCustArea12Withdrawal()
        {
            System.Web.UI.HtmlControls.HtmlGenericControl div = new System.Web.UI.HtmlControls.HtmlGenericControl("div");
            CustArea12Withdrawal = div;
            div.ID = "CustArea12Withdrawal";
            div.Visible = false;
            ((IParserAccessor)div).AddParsedSubObject(__BuildControl__control145());
            return div;
        }

        private LiteralControl __BuildControl__control147()
        {
            // Setting TemplateControl to this page ties the literal to the page that owns the
            // template it is created in.
            LiteralControl literal = new LiteralControl("\r\n                                ");
            literal.TemplateControl = this;
            return literal;
        }

        /// <summary>
        /// Runs each time the repeater instantiates its ItemTemplate and adds a new whitespace
        /// literal to that item's container, so each item gets its own literal instance.
        /// </summary>
        private void __BuildControl__control146(Control __ctrl)
        {
            ((IParserAccessor)__ctrl).AddParsedSubObject(__BuildControl__control147());
        }

        private Repeater __BuildControlrptrProductBalance()
        {
            Repeater repeater = new Repeater();
            rptrProductBalance = repeater;
            // No DataSource is set here, so the repeater yields no items until it is given data
            // and bound.
            repeater.ItemTemplate = new CompiledTemplateBuilder(new BuildTemplateMethod(__BuildControl__control146));
            repeater.ID = "rptrProductBalance";
            return repeater;
        }

        private System.Web.UI.HtmlControls.HtmlForm __BuildControlfrmPGFundAllocation()
        {
            // The order of the AddParsedSubObject calls fixes the indices the form's render method
            // uses: header 0, literals 1 to 3, menus 4, divOdinY 5, divOdinN 6, popup 7,
            // CustArea11Alloc 8, CustArea12Withdrawal 9, repeater 10. Inserting or reordering a
            // child shifts what every later index renders.
            System.Web.UI.HtmlControls.HtmlForm form = new System.Web.UI.HtmlControls.HtmlForm();
            frmPGFundAllocation = form;
            form.ID = "frmPGFundAllocation";
            ((IAttributeAccessor)form).SetAttribute("autocomplete", "off");
            IParserAccessor parser = form;
            parser.AddParsedSubObject(__BuildControlPopupHeader1());
            parser.AddParsedSubObject(__BuildControlFTWebLiteral5());
            parser.AddParsedSubObject(__BuildControlFTWebLiteral13());
            parser.AddParsedSubObject(__BuildControlFTWebLiteral14());
            parser.AddParsedSubObject(__BuildControlPGMenus1());
            parser.AddParsedSubObject(__BuildControldivOdinY());
            parser.AddParsedSubObject(__BuildControldivOdinN());
            parser.AddParsedSubObject(__BuildControldivpopupSecondLevelAuth());
            parser.AddParsedSubObject(__BuildControlCustArea11Alloc());
            parser.AddParsedSubObject(__BuildControlCustArea12Withdrawal());
            parser.AddParsedSubObject(__BuildControlrptrProductBalance());
            // With a render delegate set, children are written only where the delegate calls
            // RenderControl on them, not by the default child loop.
            form.SetRenderMethodDelegate(new RenderMethod(__RenderfrmPGFundAllocation));
            return form;
        }

        private void __RenderfrmPGFundAllocation(HtmlTextWriter __w, Control parameterContainer)
        {
            __w.Write("\r\n    <div id=\"wrapperPopup\">\r\n        <div id=\"divPopupHdr\" style=\"display: block\">\r\n            ");
            parameterContainer.Controls[0].RenderControl(__w);
            __w.Write("\r\n            ");
            parameterContainer.Controls[1].RenderControl(__w);
            __w.Write("\r\n            ");
            parameterContainer.Controls[2].RenderControl(__w);
            __w.Write("\r\n            ");
            parameterContainer.Controls[3].RenderControl(__w);
            __w.Write("\r\n        </div>\r\n        <div id=\"divMenus\">\r\n            ");
            parameterContainer.Controls[4].RenderControl(__w);
            __w.Write("\r\n        </div>\r\n        <div>\r\n            <script type=\"text/javascript\" src=\"~/PaymentGateway/Function.js\"></script>\r\n            <script type=\"text/javascript\">\r\n                var bAdminUser = IsAdminUser('");
            // The value lands inside a quoted JavaScript string that is passed to IsAdminUser, and
            // the result is stored in bAdminUser.
            __w.Write(FT.GenericBL.GenericConfigManager.IsAdminUser);
            __w.Write("');\r\n\r\n                $(document).ready(function () {\r\n                    try {\r\n                        window.parent.document.getElementById(\"WinHeader\").innerHTML = '");
            __w.Write(base.PageHeaderTitle);
            // Writes a stored chunk of the string resource, chosen by the offset and length
            // arguments, between the page title and the LoginThroughOdin value in the same script.
            base.WriteUTF8ResourceString(__w, 852, 477, true);
            __w.Write(FT.SessionManager.GetLoggedinUser.LoginThroughOdin);
            __w.Write("');\r\n                    var SCREEN_HEIGHT = C_V_ALLIED_REPORT_FRAME_HEIGHT;\r\n                    //Check if not Admin User \r\n                    if (!bAdminUser) {\r\n                        var strMenuType = '");
            __w.Write(FT.GenericBL.ConfigManager.MENU_TYPE);
            base.WriteUTF8ResourceString(__w, 1329, 527, true);
            // Children 5 to 10 are written after the script chunks, so the script text must close
            // before divOdinY begins.
            parameterContainer.Controls[5].RenderControl(__w);
            __w.Write("\r\n            ");
            parameterContainer.Controls[6].RenderControl(__w);
            __w.Write("\r\n            ");
            parameterContainer.Controls[7].RenderControl(__w);
            __w.Write("\r\n        </div>\r\n        ");
            parameterContainer.Controls[8].RenderControl(__w);
            __w.Write("\r\n        ");
            parameterContainer.Controls[9].RenderControl(__w);
            base.WriteUTF8ResourceString(__w, 1856, 333, true);
            parameterContainer.Controls[10].RenderControl(__w);
            __w.Write("\r\n                        </table>\r\n                    </div>\r\n                </div>\r\n            </div>\r\n        </div>\r\n    ");
        }

        /// <summary>
        /// Builds the page itself: it sets the title, runs InitializeCulture before any child
        /// exists, then adds the head at index 0 and the form at index 1, which __Render__control1
        /// relies on.
        /// </summary>
        private void __BuildControlTree(tablet_fundallocationtablet_aspx __ctrl)
        {
            __ctrl.Title = "Transfer Fund - Fund Allocation - [ NetNetLite - Powered by Example Systems ]";
            this.InitializeCulture();
            IParserAccessor parser = __ctrl;
            parser.AddParsedSubObject(__BuildControlHead1());
            parser.AddParsedSubObject(__BuildControlfrmPGFundAllocation());
            __ctrl.SetRenderMethodDelegate(new RenderMethod(__Render__control1));
        }

        private void __Render__control1(HtmlTextWriter __w, Control parameterContainer)
        {
            __w.Write("\r\n<!DOCTYPE html PUBLIC \"-//W3C//DTD XHTML 1.0 Transitional//EN\" \"http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd\">\r\n<html xmlns=\"http://www.w3.org/1999/xhtml\">\r\n");
            parameterContainer.Controls[0].RenderControl(__w);
            base.WriteUTF8ResourceString(__w, 2189, 594, true);
            // The culture-specific title is written before the closing quote-and-paren text, so it
            // ends up inside a quoted string that the resource chunk before it opens.
            __w.Write(FT.GenericBL.ResourceManager.GetCultureSpecificNames(base.PageHeaderTitle));
            __w.Write("');\">\r\n    ");
            parameterContainer.Controls[1].RenderControl(__w);
            __w.Write("\r\n</body>\r\n</html>\r\n");
        }

        protected override void FrameworkInitialize()
        {
            // The base call runs first. The string resource pointer must then be set before any
            // render method calls WriteUTF8ResourceString with its offsets.
            base.FrameworkInitialize();
            base.SetStringResourcePointer(__stringResource, 0);
            __BuildControlTree(this);
            base.AddWrappedFileDependencies(__fileDependencies);
            // ValidateInput marks the request's form, query string and cookie collections for
            // validation, which then runs when those collections are first read.
            base.Request.ValidateInput();
        }
    }
}
