using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

// The tests share the site and its demo database: one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace FundAllocation.Tests
{
    // A browser-like client of the site: keeps cookies, follows no redirect by itself,
    // posts a page back with its own form fields.
    public class Site
    {
        public static readonly string Url = Environment.GetEnvironmentVariable("SITE_URL") ?? "http://127.0.0.1:8080";
        private readonly HttpClient client;
        public string Html { get; private set; }
        public HttpResponseMessage Response { get; private set; }

        public Site()
        {
            // Redirects are not followed, so a test can check the status and Location itself and
            // then call Follow. The long timeout covers slow first requests to the site.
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
            // Only valid right after a redirect; with no Location header this throws
            // NullReferenceException.
            return Get(Response.Headers.Location.ToString());
        }

        // Posts the current page back as a browser does: its hidden and text fields, checked radios and selected
        // options (else the first), then the event target and the given name/value pairs.
        public string Post(string eventTarget, params string[] pairs)
        {
            var form = new Dictionary<string, string>();
            foreach (Match m in Regex.Matches(Html, "<input[^>]*type=\"(hidden|text|radio)\"[^>]*>", RegexOptions.IgnoreCase))
                if (m.Groups[1].Value != "radio" || m.Value.Contains("checked=\"checked\""))
                    form[Regex.Match(m.Value, "name=\"([^\"]*)\"").Groups[1].Value] = WebUtility.HtmlDecode(Regex.Match(m.Value, "value=\"([^\"]*)\"").Groups[1].Value);
            // Only matches selects whose name is the first attribute.
            foreach (Match m in Regex.Matches(Html, "<select name=\"([^\"]*)\"[^>]*>(.*?)</select>", RegexOptions.Singleline))
            {
                var o = Regex.Match(m.Groups[2].Value, "<option selected=\"selected\" value=\"([^\"]*)\"");
                if (!o.Success) o = Regex.Match(m.Groups[2].Value, "<option value=\"([^\"]*)\"");
                if (o.Success) form[m.Groups[1].Value] = WebUtility.HtmlDecode(o.Groups[1].Value);
            }
            // An input without a name attribute lands under the empty key; dropping it keeps a
            // nameless field out of the post.
            form.Remove("");
            form["__EVENTTARGET"] = eventTarget ?? "";
            form["__EVENTARGUMENT"] = "";
            // Pairs alternate name, value and override scraped fields: ("txtAmount", "100") sets
            // one field. An odd count throws IndexOutOfRangeException.
            for (int i = 0; i < pairs.Length; i += 2) form[pairs[i]] = pairs[i + 1];
            // Posts back to the URI of the last request, the page whose fields were just
            // collected.
            Response = client.PostAsync(Response.RequestMessage.RequestUri, new FormUrlEncodedContent(form)).Result;
            Html = Response.Content.ReadAsStringAsync().Result;
            // A postback answered with a redirect fails here.
            Assert.Equal(200, (int)Response.StatusCode);
            return Html;
        }

        // The repository the tests run in: the folder with run.sh.
        public static string Root()
        {
            var dir = new DirectoryInfo(AppContext.BaseDirectory);
            while (!File.Exists(Path.Combine(dir.FullName, "run.sh"))) dir = dir.Parent;
            return dir.FullName;
        }

        // Runs the action with the ODIN manager stand-in stopped, then starts it again as run.sh does
        // (its environment, ODIN_PORT and the rest, passed on).
        public static void ManagerDown(Action action)
        {
            string pidFile = Path.Combine(Root(), "run", "odin.pid");
            using (var odin = Process.GetProcessById(int.Parse(File.ReadAllText(pidFile).Trim())))
            {
                odin.Kill();
                odin.WaitForExit();
            }
            // The restart is in finally so later tests find the manager running even when the
            // action throws.
            try { action(); }
            finally
            {
                var sh = Process.Start(new ProcessStartInfo("/bin/sh", "-c \"nohup dotnet stubs/odin/bin/OdinStandIn.dll >>run/odin.log 2>&1 </dev/null & echo $!\"")
                    { WorkingDirectory = Root(), RedirectStandardOutput = true });
                // The shell echoes the background pid ($!) with a trailing newline, hence the Trim
                // when it is read back. nohup and </dev/null let the process outlive the shell.
                File.WriteAllText(pidFile, sh.StandardOutput.ReadToEnd());
                sh.WaitForExit();
                var port = int.Parse(Environment.GetEnvironmentVariable("ODIN_PORT") ?? "7400");
                // Polls about every 500 ms for roughly a minute (121 tries). After the last try
                // the filter no longer matches and the SocketException propagates.
                for (int i = 0; ; i++)
                {
                    try { using (new TcpClient("127.0.0.1", port)) break; }
                    catch (SocketException) when (i < 120) { Thread.Sleep(500); }
                }
            }
        }
    }
}
