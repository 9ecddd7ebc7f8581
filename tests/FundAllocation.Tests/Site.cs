using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Xunit;

// The tests share the site and its demo database: one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace FundAllocation.Tests
{
    // A browser-like client of the site: keeps cookies, follows no redirect by itself,
    // posts back a page's own hidden fields.
    public class Site
    {
        public static readonly string Url = Environment.GetEnvironmentVariable("SITE_URL") ?? "http://127.0.0.1:8080";
        private readonly HttpClient client;
        public string Html { get; private set; }
        public HttpResponseMessage Response { get; private set; }

        public Site()
        {
            client = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer(), AllowAutoRedirect = false })
            { BaseAddress = new Uri(Url), Timeout = TimeSpan.FromSeconds(120) };
        }

        public string Get(string path)
        {
            Response = client.GetAsync(path).Result;
            return Html = Response.Content.ReadAsStringAsync().Result;
        }

        public string Follow()
        {
            return Get(Response.Headers.Location.ToString());
        }

        // Posts the current page back, as its form would: hidden fields, the given fields, the event target.
        public string PostBack(string path, string eventTarget, IDictionary<string, string> fields)
        {
            var form = new Dictionary<string, string>();
            foreach (Match m in Regex.Matches(Html, "<input[^>]*type=\"hidden\"[^>]*>", RegexOptions.IgnoreCase))
            {
                var name = Regex.Match(m.Value, "name=\"([^\"]*)\"").Groups[1].Value;
                var value = Regex.Match(m.Value, "value=\"([^\"]*)\"").Groups[1].Value;
                if (name.Length > 0) form[name] = WebUtility.HtmlDecode(value);
            }
            form["__EVENTTARGET"] = eventTarget ?? "";
            form["__EVENTARGUMENT"] = "";
            foreach (var f in fields) form[f.Key] = f.Value;
            Response = client.PostAsync(path, new FormUrlEncodedContent(form)).Result;
            return Html = Response.Content.ReadAsStringAsync().Result;
        }
    }
}
