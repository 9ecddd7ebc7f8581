// Stand-in for the NetNet terminal's sign-in, which can't be had here: signs a demo client of the database in
// as the terminal does before it opens the fund allocation page, then opens it.
// GET signin.aspx?client=ODIN01[&Opt=0][&Index=0]
//   - the client's group, dealer code, group code and manager address: stp_WAGetSignInDetails (web admin database);
//     an unknown client gets a plain "unknown client" page (403);
//   - a fresh session id stored for the client and group (stp_WAUpdateSessionId), where CommonMethods.GetSessionId
//     reads it back for the page's check of Session["SessionID"];
//   - Session["LoggedinUser"] = FT.TradingBL.User of the client, and the keys the page reads: Product (appSettings
//     SIGNIN_PRODUCT, the product the terminal names), UserID, GroupId, SessionID, DealerCode, GroupCode, ManagerId;
//   - redirect to tablet/fundallocationtablet.aspx with Opt and Index passed on.
using System;
using System.Configuration;
using System.Data;
using System.Web;
using System.Web.SessionState;
using FT.GenericBL;
using FT.TradingBL;
using GenericDBManipulation;

namespace SignInStandIn
{
    public class SignInHandler : IHttpHandler, IRequiresSessionState
    {
        public bool IsReusable { get { return true; } }

        public void ProcessRequest(HttpContext context)
        {
            string strClientId = (context.Request.QueryString["client"] ?? "").Trim();
            int nErr = 0;
            string strErr = "";
            DataFetcher df = new DataFetcher(GenericConfigManager.WEBADMIN_CONN_STRING);
            DataTable dt = df.ExecuteTable("Exec stp_WAGetSignInDetails '" + strClientId.Replace("'", "''") + "'", ref nErr, ref strErr);
            if (nErr != 0 || dt.Rows.Count == 0)
            {
                df.CloseConnection();
                if (nErr != 0)
                    FT.LogWriter.WriteLog("signin.aspx", "ProcessRequest", strErr, "GEN");
                context.Response.StatusCode = 403;
                context.Response.ContentType = "text/plain";
                context.Response.Write("unknown client");
                return;
            }
            DataRow dr = dt.Rows[0];
            string strGroupId = Convert.ToString(dr["sGroupId"]);
            string strSessionId = Guid.NewGuid().ToString("N");
            df.ExecuteQuery("Exec stp_WAUpdateSessionId '" + strClientId.Replace("'", "''") + "', '" + strGroupId.Replace("'", "''")
                + "', '" + strSessionId + "'", ref nErr, ref strErr);
            df.CloseConnection();
            if (nErr != 0)
                FT.LogWriter.WriteLog("signin.aspx", "ProcessRequest", strErr, "GEN");

            context.Session.Clear();
            context.Session["LoggedinUser"] = new User(strClientId, strGroupId, GenericConfigManager.IsAdminUser, true);
            context.Session["Product"] = ConfigurationManager.AppSettings["SIGNIN_PRODUCT"];
            context.Session["UserID"] = strClientId;
            context.Session["GroupId"] = strGroupId;
            context.Session["SessionID"] = strSessionId;
            context.Session["DealerCode"] = Convert.ToString(dr["sDealerCode"]);
            context.Session["GroupCode"] = Convert.ToString(dr["sGroupCode"]);
            context.Session["ManagerId"] = Convert.ToString(dr["sManagerIP"]);

            string strQuery = "";
            foreach (string strKey in new[] { "Opt", "Index" })
                if (context.Request.QueryString[strKey] != null)
                    strQuery += (strQuery.Length == 0 ? "?" : "&") + strKey + "=" + HttpUtility.UrlEncode(context.Request.QueryString[strKey]);
            context.Response.Redirect(VirtualPathUtility.ToAbsolute("~/tablet/fundallocationtablet.aspx") + strQuery, false);
        }
    }
}
