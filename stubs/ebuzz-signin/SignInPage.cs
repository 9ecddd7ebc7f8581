// Stand-in for eBuzz's sign-in, which can't be had here: signs a demo employee of database ebuzz in
// (session keys UserCode, RoleId, RoleFlag) and opens the fund allocation page.
// GET signin.aspx?UserCode=E2001 (an unknown code is signed in too, with RoleId 0: the page denies it).
using System.Data;
using System.Web;
using System.Web.SessionState;
using eBuzz.Commons;

namespace SignInStandIn
{
    public class SignInPage : IHttpHandler, IRequiresSessionState
    {
        public bool IsReusable { get { return true; } }

        public void ProcessRequest(HttpContext context)
        {
            string userCode = context.Request["UserCode"];
            if (string.IsNullOrEmpty(userCode))
            {
                context.Response.ContentType = "text/html";
                context.Response.Write("<html><body><form method=\"get\">eBuzz user code <input name=\"UserCode\" value=\"E2001\" />"
                    + " <input type=\"submit\" value=\"Sign in\" /></form></body></html>");
                return;
            }
            DataTable user = DataAccess.ExecuteDataSet(DataAccess.Exec("stp_GetUserInfo", userCode)).Tables[0];
            context.Session["UserCode"] = userCode;
            context.Session["RoleId"] = user.Rows.Count == 0 ? "0" : user.Rows[0]["RoleId"].ToString();
            context.Session["RoleFlag"] = user.Rows.Count == 0 ? "" : user.Rows[0]["RoleFlag"].ToString();
            context.Response.Redirect("PaymentGateway/FundAllocation.aspx");
        }
    }
}
