using System;
using System.Configuration;
using System.IO;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Hosting;
using FT.TradingBL;

namespace FT
{
    /// <summary>
    /// Appends a line per call to the site's log file (appSettings LOG_FILE, default ~/App_Data/logs/netnet.log):
    /// "yyyy-MM-dd HH:mm:ss.fff [module] page :: method :: text".
    /// </summary>
    public static class LogWriter
    {
        private static readonly object _lock = new object();

        public static void WriteLog(string strPageName, string strMethodName, string strMessage)
        {
            WriteLog(strPageName, strMethodName, strMessage, "GEN");
        }

        public static void WriteLog(string strPageName, string strMethodName, string strMessage, string strModule)
        {
            try
            {
                string strPath = ConfigurationManager.AppSettings["LOG_FILE"];
                if (string.IsNullOrEmpty(strPath))
                    strPath = "~/App_Data/logs/netnet.log";
                if (strPath.StartsWith("~"))
                    strPath = Path.Combine(HostingEnvironment.ApplicationPhysicalPath ?? AppDomain.CurrentDomain.BaseDirectory,
                                           strPath.TrimStart('~', '/').Replace('/', Path.DirectorySeparatorChar));
                string strLine = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + " [" + strModule + "] "
                               + strPageName + " :: " + strMethodName + " :: " + strMessage + Environment.NewLine;
                lock (_lock)
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(strPath));
                    File.AppendAllText(strPath, strLine);
                }
            }
            catch
            {
                // a log that cannot be written must not stop the page
            }
        }
    }

    /// <summary>
    /// The signed-in user, kept in the ASP.NET session under the key "LoggedinUser"
    /// (the sign-in puts a FT.TradingBL.User there).
    /// </summary>
    public static class SessionManager
    {
        public static User GetLoggedinUser
        {
            get
            {
                HttpContext ctx = HttpContext.Current;
                if (ctx == null || ctx.Session == null)
                    return null;
                return ctx.Session["LoggedinUser"] as User;
            }
        }
    }

    /// <summary>
    /// Device detection from the request's User-Agent, and the style sheet links of the site.
    /// </summary>
    public static class Utility
    {
        private static string UserAgent
        {
            get
            {
                HttpContext ctx = HttpContext.Current;
                return (ctx == null ? null : ctx.Request.UserAgent) ?? string.Empty;
            }
        }

        public static bool IsMobileDevice()
        {
            return Regex.IsMatch(UserAgent, "Mobi|iPhone|iPod|BlackBerry|IEMobile|Opera Mini|Windows Phone", RegexOptions.IgnoreCase);
        }

        public static bool IsTabletDevice()
        {
            string ua = UserAgent;
            return Regex.IsMatch(ua, "iPad|Tablet|PlayBook|Silk", RegexOptions.IgnoreCase)
                || (ua.IndexOf("Android", StringComparison.OrdinalIgnoreCase) >= 0 && ua.IndexOf("Mobi", StringComparison.OrdinalIgnoreCase) < 0);
        }

        public static bool DetectMobileDevice(bool bIncludeTablet)
        {
            return IsMobileDevice() || (bIncludeTablet && IsTabletDevice());
        }

        public static string IncludeCSS(string strName)
        {
            return "<link href=\"" + FT.PaymentGateway.BasePage.CSSFolder + strName + ".css\" rel=\"stylesheet\" type=\"text/css\" />";
        }
    }
}

namespace FT.PaymentGateway
{
    /// <summary>
    /// Base of the site's pages.
    /// </summary>
    public class BasePage : System.Web.UI.Page
    {
        /// <summary>Folder of the site's style sheets (appSettings CSS_FOLDER_PATH).</summary>
        public static string CSSFolder
        {
            get { return ConfigurationManager.AppSettings["CSS_FOLDER_PATH"]; }
        }

        /// <summary>The page's title without the product suffix " - [ ... ]".</summary>
        public string PageHeaderTitle
        {
            get
            {
                string strTitle = Title ?? string.Empty;
                int i = strTitle.IndexOf(" - [");
                return i >= 0 ? strTitle.Substring(0, i) : strTitle;
            }
        }

        /// <summary>A page that sends the browser elsewhere renders nothing.</summary>
        protected override void Render(System.Web.UI.HtmlTextWriter writer)
        {
            if (Response.RedirectLocation == null)
                base.Render(writer);
        }

        /// <summary>Title of the page's error message boxes (appSettings ERROR_MESSAGE_TITLE).</summary>
        public string ErrorMessageTitle
        {
            get { return ConfigurationManager.AppSettings["ERROR_MESSAGE_TITLE"]; }
        }

        /// <summary>True when the signed-in user's account is inactive: it may look, not transact.</summary>
        public bool IsInactiveUser
        {
            get
            {
                User objUser = SessionManager.GetLoggedinUser;
                return objUser != null && objUser.Inactive;
            }
        }
    }
}
