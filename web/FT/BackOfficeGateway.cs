using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Net;
using System.Text;

namespace FT
{
    /// <summary>
    /// Client of the back office's HTTP gateway (appSettings BACKOFFICE_GATEWAY_URL, e.g. http://127.0.0.1:7500/).
    /// Requests (form fields are application/x-www-form-urlencoded, amounts as the callers pass them):
    ///   GET  {url}balance?ClientId=C            -> {"status":true,"result":{"data":[{"ClientId":"C","NetWMrg":"1234.50"}]}}
    ///                                              (NetWMrg in rupees, "-" when the back office has none)
    ///   POST {url}withdrawal   ClientId, Amount -> {"status":true} (Amount in paise, negative: a withdrawal intimation)
    ///   POST {url}fundtransfer/FW  the fund transfer's fields (ExchangePeriodictiy, ProductName, ClientId, GroupId,
    ///        DateTime, Amount, TransactionRefNo, Status, FromAccNo, RequestType, BankId, Reserved1, Reserved2) -> any text
    /// The reply body is returned as it is.
    /// </summary>
    internal static class BackOfficeGateway
    {
        private static string Url(string strPath)
        {
            string strUrl = ConfigurationManager.AppSettings["BACKOFFICE_GATEWAY_URL"] ?? "";
            return strUrl.TrimEnd('/') + "/" + strPath;
        }

        public static string Get(string strPathAndQuery)
        {
            using (WebClient wc = new WebClient())
            {
                wc.Encoding = Encoding.UTF8;
                return wc.DownloadString(Url(strPathAndQuery));
            }
        }

        public static string Post(string strPath, IDictionary<string, string> dictFields)
        {
            string strBody = string.Join("&", dictFields.Select(kv => Uri.EscapeDataString(kv.Key) + "=" + Uri.EscapeDataString(kv.Value ?? "")));
            using (WebClient wc = new WebClient())
            {
                wc.Encoding = Encoding.UTF8;
                wc.Headers[HttpRequestHeader.ContentType] = "application/x-www-form-urlencoded";
                return wc.UploadString(Url(strPath), "POST", strBody);
            }
        }
    }
}
