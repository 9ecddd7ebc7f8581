/*
 * Composite control with two drop-down lists, a text box and a label. On the first request it
 * fills them from PGEngine.GetPGProducts, using the role id from the session and the employee id
 * looked up from the session's user code. The page reads the selection through the fc properties
 * and sets it through the Set members. SetToOpeningBalance asks GetAllocatedProductDetails for a
 * region's balance. The children exist only after EnsureChildControls, which the accessors call
 * first.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using eBuzz.Commons;
using eBuzz.Engines;

namespace eBuzz.Controls
{
    // Product/region selector of the payment gateway pages: region and product lists, the opening
    // balance the fund moves from and the opening balance of the region it moves to.
    public class dsProduct : CompositeControl
    {
        readonly DropDownList ddlRegion = new DropDownList { ID = "ddlRegion" };
        readonly DropDownList ddlProduct = new DropDownList { ID = "ddlProduct" };
        readonly TextBox txtOpeningBalance = new TextBox { ID = "txtOpeningBalance" };
        readonly Label lblToOpeningBalance = new Label { ID = "lblToOpeningBalance" };

        /// <summary>
        /// Needs a numeric "RoleId" in the session; a missing key throws.
        /// </summary>
        static int RoleId { get { return int.Parse(HttpContext.Current.Session["RoleId"].ToString()); } }
        /// <summary>
        /// Each read queries the database again. If the user row is missing, the null result throws
        /// on ToString.
        /// </summary>
        static int EmpId { get { return int.Parse(UserInfo.GetEmpId(HttpContext.Current.Session["UserCode"].ToString()).ToString()); } }

        protected override void CreateChildControls()
        {
            Controls.Add(ddlRegion);
            Controls.Add(ddlProduct);
            Controls.Add(txtOpeningBalance);
            Controls.Add(lblToOpeningBalance);
            // The children are added on every request so that postbacks restore their items and
            // selection from view state. Only the first request fills the lists.
            if (Page.IsPostBack) return;
            // "-1" asks for every product, and tables 1 and 2 hold the products and the regions.
            DataSet ds = PGEngine.GetPGProducts("-1", "", null, RoleId, EmpId);
            Fill(ddlRegion, ds.Tables[2], "RegionName", "RegionId", "All");
            Fill(ddlProduct, ds.Tables[1], "ProductName", "ProductId", "Select");
        }

        static void Fill(DropDownList ddl, DataTable table, string text, string value, string first)
        {
            ddl.DataSource = table;
            ddl.DataTextField = text;
            ddl.DataValueField = value;
            ddl.DataBind();
            // Inserted after DataBind, so the first item stays on top with value "0". That is why
            // fcRegionID gives 0 for "All".
            ddl.Items.Insert(0, new ListItem(first, "0"));
        }

        static void Select(DropDownList ddl, string value)
        {
            ListItem item = ddl.Items.FindByValue(value);
            // Setting SelectedValue to a value the list lacks would throw, so an unknown value
            // leaves the selection unchanged.
            if (item != null) ddl.SelectedValue = value;
        }

        public int fcRegionID { get { EnsureChildControls(); return int.Parse(ddlRegion.SelectedValue); } }

        public string fcProductID { get { EnsureChildControls(); return ddlProduct.SelectedValue; } }

        // The product type of the selected product ("0" when none is selected).
        public string fcProductTypeID
        {
            get
            {
                // This runs a fresh query on each read. fcProductID supplies the
                // EnsureChildControls call.
                DataTable products = PGEngine.GetPGProducts(fcProductID, "", null, RoleId, EmpId).Tables[1];
                return products.Rows.Count == 0 ? "0" : products.Rows[0]["PGProductID"].ToString();
            }
        }

        public string SetProductDDL { set { EnsureChildControls(); Select(ddlProduct, value); } }

        public string SetRegionDDL { set { EnsureChildControls(); Select(ddlRegion, value); } }

        /// <summary>
        /// For example, {"10", "20"} shows as "10,20".
        /// </summary>
        public string[] SetOpeningBalance { set { EnsureChildControls(); txtOpeningBalance.Text = string.Join(",", value); } }

        // The opening balance of the selected product in the region the fund at index moves to.
        public void SetToOpeningBalance(int statusFlag, int index, string[] fromRegionId, string[] toRegionId)
        {
            // The region at index in toRegionId is passed both as the region and as the selected
            // region.
            int toRegion = int.Parse(toRegionId[index]);
            DataTable balance = PGEngine.GetAllocatedProductDetails(fcProductID, toRegion, statusFlag, EmpId,
                HttpContext.Current.Session["RoleFlag"].ToString(), toRegion).Tables[0];
            // An empty table shows "0".
            lblToOpeningBalance.Text = balance.Rows.Count == 0 ? "0" : balance.Rows[0]["OpeningBalance"].ToString();
        }
    }
}
