using System;
using System.IO;
using Xunit;

namespace FundAllocation.Tests
{
    // The NetNet fund allocation page, /tablet/fundallocationtablet.aspx.
    public class NetNetTests
    {
        private const string Page = "/tablet/fundallocationtablet.aspx";

        private static string Log()
        {
            var dir = new DirectoryInfo(AppContext.BaseDirectory);
            while (!File.Exists(Path.Combine(dir.FullName, "run.sh"))) dir = dir.Parent;
            return File.ReadAllText(Path.Combine(dir.FullName, "web", "App_Data", "logs", "netnet.log"));
        }

        [Fact]
        public void OpenWithoutSessionLogsAndSendsToErrorPage()
        {
            var site = new Site();
            site.Get(Page);
            Assert.Equal(302, (int)site.Response.StatusCode);
            Assert.Equal("/tablet/Error.aspx", site.Response.Headers.Location.ToString());
            Assert.Contains("GetDealerCodeDetails :: Product is not passed", Log());
            site.Follow();
            Assert.Equal(200, (int)site.Response.StatusCode);
            Assert.Contains("Your session is not valid or has expired.", site.Html);
        }
    }
}
