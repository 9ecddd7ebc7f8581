/*
 * Checks the allocation page end to end over HTTP as the demo clients: each test signs in through
 * /signin.aspx, follows the redirect, then posts list changes and button clicks and reads the
 * rendered HTML. El, Hidden and Grid scrape element text, select options, hidden fields and the
 * balance grid, and Amount parses numbers so they can be compared across refreshes. Side effects
 * are also checked in the page's log, in rows read with psql from two databases, and at a records
 * endpoint on port 7500. One test rewrites web.config and polls until the site applies it,
 * restoring the file in a finally block.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

namespace FundAllocation.Tests
{
    // The NetNet fund allocation page, /tablet/fundallocationtablet.aspx.
    public class NetNetTests
    {
        private const string Page = "/tablet/fundallocationtablet.aspx";
        /// <summary>
        /// Sent and WDSent are matched as message prefixes, Down as the whole message.
        /// </summary>
        private const string Sent = "Request for Allocating Funds has been successfully sent";
        private const string WDSent = "Request for Withdraw Funds has been successfully sent";
        private const string Down = "NetNet Service is not running. Please contact administrator";

        private static string Log()
        {
            // The log is read as a whole, so entries from earlier tests also match a search.
            return File.ReadAllText(Path.Combine(Site.Root(), "web", "App_Data", "logs", "netnet.log"));
        }

        // Signs the client in through the terminal's sign-in and opens the page.
        private static Site Open(string client = "ODIN01", string query = "")
        {
            // query is appended unchanged, so it must begin with &, as "&Opt=0" does.
            var site = new Site();
            site.Get("/signin.aspx?client=" + client + query);
            Assert.Equal(302, (int)site.Response.StatusCode);
            site.Follow();
            Assert.Equal(200, (int)site.Response.StatusCode);
            return site;
        }

        private static Site OpenAllocate(string client = "ODIN01")
        {
            var site = Open(client);
            // The page opens on Withdraw unless sign-in passed Opt=0, so allocate tests choose
            // Allocate first.
            site.Post("radAllocateWithdraw$0", "radAllocateWithdraw", "Allocate Funds");
            return site;
        }

        // An element's text, a select's options as "value=text|..." (* = selected), null when not rendered.
        private static string El(Site site, string id)
        {
            // The backreference makes the closing tag match the opening one, and the match is
            // non-greedy across lines. A non-select element gives its decoded, trimmed inner text.
            // A select gives "value=text" per option joined by |, with * before a selected one,
            // e.g. "0=Select|*1=Equity|2=Derivatives". The * appears only when selected="selected"
            // comes right after "<option".
            var m = Regex.Match(site.Html, "<(\\w+) [^>]*id=\"" + id + "\"[^>]*>(.*?)</\\1>", RegexOptions.Singleline);
            if (!m.Success) return null;
            if (m.Groups[1].Value != "select") return WebUtility.HtmlDecode(m.Groups[2].Value.Trim());
            return string.Join("|", Regex.Matches(m.Groups[2].Value, "<option( selected=\"selected\")? value=\"([^\"]*)\">([^<]*)<")
                .Select(o => (o.Groups[1].Success ? "*" : "") + o.Groups[2].Value + "=" + WebUtility.HtmlDecode(o.Groups[3].Value)));
        }

        private static string Hidden(Site site, string id)
        {
            // The pattern needs type and value right after the id; a field that is not found gives
            // an empty string.
            return Regex.Match(site.Html, "id=\"" + id + "\" type=\"hidden\" value=\"([^\"]*)\"").Groups[1].Value;
        }

        private static decimal Amount(string text)
        {
            // NumberStyles.Number accepts group separators, a decimal point and a sign under the
            // invariant culture: "1,000.50" gives 1000.50.
            return decimal.Parse(text, NumberStyles.Number, CultureInfo.InvariantCulture);
        }

        // The product balance grid: product name -> available balance.
        private static Dictionary<string, decimal> Grid(Site site)
        {
            // Each product row has a fixed-height name cell followed by a right-aligned amount
            // cell; a repeated product name makes ToDictionary throw ArgumentException.
            return Regex.Matches(site.Html, "<td style=\"height:15px;\">([^<]*)</td><td align=\"right\">([^<]*)</td>")
                .ToDictionary(m => m.Groups[1].Value, m => Amount(m.Groups[2].Value));
        }

        private static string RefNo(Site site)
        {
            // A message without a trailing 12-digit number fails the test, showing the whole label
            // text.
            var m = Regex.Match(El(site, "lblMessage"), "Transaction Reference No: (\\d{12})$");
            Assert.True(m.Success, El(site, "lblMessage"));
            return m.Groups[1].Value;
        }

        private static string Sql(string db, string query)
        {
            // -t drops headers, -A turns off alignment and -F puts | between columns, so a row
            // reads like "1|2|100000.00". Output is read to the end before WaitForExit, and an
            // empty result gives an empty string after Trim.
            var psi = new ProcessStartInfo("psql", "-h 127.0.0.1 -U netnet -d " + db + " -tA -F \"|\" -c \"" + query + "\"") { RedirectStandardOutput = true };
            psi.Environment["PGPASSWORD"] = "netnet";
            using (var p = Process.Start(psi)) { string s = p.StandardOutput.ReadToEnd(); p.WaitForExit(); return s.Trim(); }
        }

        [Fact]
        public void OpenWithoutSessionLogsAndSendsToErrorPage()
        {
            var site = new Site();
            // Without a session the page logs that Product is missing and redirects; the error
            // page itself answers 200.
            site.Get(Page);
            Assert.Equal(302, (int)site.Response.StatusCode);
            Assert.Equal("/tablet/Error.aspx", site.Response.Headers.Location.ToString());
            Assert.Contains("GetDealerCodeDetails :: Product is not passed", Log());
            site.Follow();
            Assert.Equal(200, (int)site.Response.StatusCode);
            Assert.Contains("Your session is not valid or has expired.", site.Html);
        }

        [Fact]
        public void OpenSignedInSetsTheSessionFieldsAndShowsWithdrawWithTheBalances()
        {
            var site = Open();
            // Each pair checks a hidden field against the values the sign-in stored for ODIN01.
            foreach (var kv in new[] { "hUserId=ODIN01", "hGroupId=GRP01", "hDealerCode=D001", "hGroupCode=G001", "hManagerIP=127.0.0.1", "hProduct=ODIN", "hidDefaultBank=HDFC" })
                Assert.Equal(kv.Split('=')[1], Hidden(site, kv.Split('=')[0]));
            Assert.Matches("<title>\\s*Transfer Fund - Fund Allocation - \\[ NetNetLite - Powered by Example Systems \\]\\s*</title>", site.Html);
            Assert.Contains("document.title = String('Transfer Fund - Fund Allocation')", site.Html);
            Assert.Contains("href=\"#tabs-0\" onclick=\"javascript:setLnkStatus(1);\">Product Wise</a>", site.Html);
            Assert.Contains("href=\"#tabs-1\" onclick=\"javascript:setLnkStatus(2);\">Periodicity/Exchange Wise</a>", site.Html);
            Assert.Contains(">Exchange Wise</a>", site.Html);
            Assert.Equal("Please enter the One Time Password (OTP) sent to your registered mobile number", El(site, "Label1"));
            Assert.Contains("<span class=\"label\">eCipher Password</span>", site.Html);
            Assert.Contains("value=\"Authenticate\"", site.Html);
            Assert.Equal("Generate eCipher", El(site, "hpGenerateCipher"));
            Assert.DoesNotContain("disabled", El(site, "radAllocateWithdraw"));
            Assert.Contains("value=\"Withdraw Funds\" checked=\"checked\"", site.Html);
            Assert.StartsWith("Withdrawal requests made after", El(site, "CustArea12Withdrawal"));
            Assert.Equal(new[] { "Equity", "Derivatives", "IPO", "Mutual Fund" }, Grid(site).Keys);
            // Withdraw opens with Equity chosen, so its balance label equals the grid's Equity
            // row.
            Assert.Equal(Grid(site)["Equity"], Amount(El(site, "lblWDBalance")));
            Assert.Equal("", El(site, "lblText"));

            // Opt=0 given to sign-in is passed on to the page, which then opens on Allocate with
            // no withdraw section.
            site = Open("ODIN01", "&Opt=0");
            Assert.Contains("value=\"Allocate Funds\" checked=\"checked\"", site.Html);
            Assert.StartsWith("Funds allocated to a product", El(site, "CustArea11Alloc"));
            Assert.Null(El(site, "dvWithdrawFund"));
        }

        // What the browser gets: utf-8, the scripts the page loads, each function that a handler on its
        // withdraw, allocate and exchange-wise views calls (the popup's own aside: nothing opens it, so it is hidden),
        // and no client menu object that Mono's script resources lack.
        [Fact]
        public void OpenServesTheClientScriptThatItsHandlersCall()
        {
            var site = Open();
            Assert.Equal("utf-8", site.Response.Content.Headers.ContentType.CharSet);
            Assert.Contains("id=\"divpopupSecondLevelAuth\" class=\"popupSecondLevelAuth\" style=\"display: none\"", site.Html);
            // The HTML of three views is collected, since each view renders different handlers.
            string html = site.Html + site.Post("radAllocateWithdraw$0", "radAllocateWithdraw", "Allocate Funds")
                + site.Post("mnuProdPeriod", "__EVENTARGUMENT", "1");
            Assert.DoesNotContain("new Sys.WebForms.Menu", html);
            string scripts = "";
            var script = new Site();
            // Each src is HTML-decoded, resolved against the page URL, fetched on a separate Site,
            // and must answer 200.
            foreach (Match m in Regex.Matches(site.Html, "<script [^>]*src=\"([^\"]*)\""))
            {
                scripts += script.Get(new Uri(new Uri(Site.Url + Page), WebUtility.HtmlDecode(m.Groups[1].Value)).PathAndQuery);
                Assert.Equal(200, (int)script.Response.StatusCode);
            }
            // The names come from handlers written as javascript: calls, minus the three popup
            // functions. The count of 9 pins the set, so a new handler also needs a defined
            // function.
            var called = Regex.Matches(html, "on(?:click|change|keypress)=\"javascript:(?:return )?(\\w+)\\(").Select(m => m.Groups[1].Value)
                .Except(new[] { "AuthenticateOtp", "GenerateCipher", "OpenCipherTnC" }).Distinct().ToList();
            Assert.Equal(9, called.Count);
            foreach (string function in called)
                Assert.Contains("function " + function + "(", scripts);
        }

        [Fact]
        public void OpenWithAKeyReplacedByALaterSignInSendsToErrorPage()
        {
            // The first sign-in is answered but not followed. WEB01's second sign-in stores a new
            // session id for the same client and group, so following the first redirect finds its
            // key replaced.
            var first = new Site();
            first.Get("/signin.aspx?client=WEB01");
            Open("WEB01");
            first.Follow();
            Assert.Equal("/tablet/Error.aspx", first.Response.Headers.Location.ToString());
            Assert.Contains("GetDealerCodeDetails :: Key is not passed", Log());
        }

        [Fact]
        public void ChoosingAllocateOrWithdrawSwitchesListDisclaimerAndDowntimeNotice()
        {
            var site = OpenAllocate();
            // the disclaimers lie outside the page's panel: the visible radios post the whole page
            Assert.Contains("_updateControls(['tupdProduct'], [], ['RadioButton1','RadioButton2'], 90);", site.Html);
            Assert.Equal("0=Select|1=Equity|2=Derivatives|7=IPO|8=Mutual Fund", El(site, "ddlMoveFrom"));
            // Move To holds only Select until a Move From is chosen.
            Assert.Equal("0=Select", El(site, "ddlMoveTo"));
            Assert.StartsWith("Funds allocated to a product", El(site, "CustArea11Alloc"));
            Assert.Null(El(site, "CustArea12Withdrawal"));
            Assert.Null(El(site, "ddlWDFrom"));

            site.Post("radAllocateWithdraw$1", "radAllocateWithdraw", "Withdraw Funds");
            // Withdraw preselects Equity (1) and shows no downtime label.
            Assert.Equal("0=Select|*1=Equity|2=Derivatives|7=IPO|8=Mutual Fund", El(site, "ddlWDFrom"));
            Assert.StartsWith("Withdrawal requests made after", El(site, "CustArea12Withdrawal"));
            Assert.Null(El(site, "CustArea11Alloc"));
            Assert.Null(El(site, "ddlMoveFrom"));
            Assert.Null(El(site, "lblPGDOWNMsg"));
        }

        // Changes the site's settings (web.config: down time all day, 10 % reserve block; then the product tab off),
        // then puts them back.
        [Fact]
        public void DowntimeReserveBlockAndProductTabFollowTheSettings()
        {
            string config = Path.Combine(Site.Root(), "web", "web.config"), text = File.ReadAllText(config);
            // Polls after a config write: waits 3 s, then 1 s per try, and ignores failures while
            // i < 60, returning once loaded holds. A failure at i = 60 propagates, and at i = 61
            // the page is returned whatever it shows, so the wait stays near a minute.
            Func<Func<Site, bool>, Site> openWhenLoaded = loaded =>
            {
                for (int i = 0; ; i++)
                    try { Thread.Sleep(i == 0 ? 3000 : 1000); var s = Open(); if (i > 60 || loaded(s)) return s; }
                    catch (Exception) when (i < 60) { }
            };
            // Normal settings are back when no downtime label shows and the product flag reads ON.
            Func<Site, bool> restored = s => El(s, "lblPGDOWNMsg") == null && Hidden(s, "hidProduct") == "ON";
            try
            {
                // Downtime from 00:00 to 23:59:59 covers the whole day, and the reserve percentage
                // becomes 10.
                File.WriteAllText(config, text.Replace("\"PG_DOWNTIME_FROM\" value=\"\"", "\"PG_DOWNTIME_FROM\" value=\"00:00\"")
                    .Replace("\"PG_DOWNTIME_TO\" value=\"\"", "\"PG_DOWNTIME_TO\" value=\"23:59:59\"")
                    .Replace("PERCENTAGE\" value=\"0\"", "PERCENTAGE\" value=\"10\""));
                var site = openWhenLoaded(s => El(s, "lblPGDOWNMsg") != null);
                Assert.Equal("Fund withdrawal is not available at this time. Please try later.", El(site, "lblPGDOWNMsg"));
                Assert.Contains("id=\"btnWDSubmit\" type=\"button\" class=\"btn1\" value=\"Submit\" onclick=\"javascript:return WithdrawSubmit();\" disabled=\"disabled\"", site.Html);
                decimal equity = Grid(site)["Equity"], ipo = Grid(site)["IPO"];
                site.Post("radAllocateWithdraw$0", "radAllocateWithdraw", "Allocate Funds");
                Assert.Null(El(site, "lblPGDOWNMsg"));
                site.Post("ddlMoveFrom", "ddlMoveFrom", "1");
                site.Post("ddlMoveTo", "ddlMoveTo", "7");
                Assert.Equal(equity, Amount(El(site, "lblFromBalance")));
                Assert.Equal(ipo, Amount(El(site, "lblToBalance")));
                File.WriteAllText(config, text);
                var after = openWhenLoaded(restored);
                // The balance shown with the reserve on is 90% of the later unreserved value,
                // rounded to 2 places: 1000.55 gives 900.495, which rounds away from zero to
                // 900.50. IPO is the same both times.
                Assert.Equal(Math.Round(Grid(after)["Equity"] * 0.9m, 2, MidpointRounding.AwayFromZero), equity);
                Assert.Equal(Grid(after)["IPO"], ipo);

                File.WriteAllText(config, text.Replace("PRODUCT_FLAG\" value=\"ON\"", "PRODUCT_FLAG\" value=\"OFF\""));
                site = openWhenLoaded(s => Hidden(s, "hidProduct") == "OFF");
                // With PRODUCT_FLAG OFF only one menu item renders, and it is Exchange Wise.
                Assert.Single(Regex.Matches(site.Html, "id=\"mnuProdPeriod_\\dl\""));
                Assert.Contains(">Exchange Wise</a>", site.Html);
            }
            finally
            {
                // Restores the file if any step left it changed, and waits until the site serves
                // the normal settings again for later tests.
                if (File.ReadAllText(config) != text)
                {
                    File.WriteAllText(config, text);
                    openWhenLoaded(restored);
                }
            }
        }

        [Fact]
        public void MoveFromThenMoveToShowBalancesAndTheProductsToMoveTo()
        {
            var site = OpenAllocate();
            var grid = Grid(site);
            // A chosen From product drops out of Move To; choosing 0 resets the From balance and
            // the To list.
            site.Post("ddlMoveFrom", "ddlMoveFrom", "1");
            Assert.Equal(grid["Equity"], Amount(El(site, "lblFromBalance")));
            Assert.Equal("0=Select|2=Derivatives|7=IPO|8=Mutual Fund", El(site, "ddlMoveTo"));
            Assert.Equal("0.00", El(site, "lblToBalance"));
            site.Post("ddlMoveTo", "ddlMoveTo", "2");
            Assert.Equal(grid["Derivatives"], Amount(El(site, "lblToBalance")));
            site.Post("ddlMoveFrom", "ddlMoveFrom", "8");
            Assert.Equal(grid["Mutual Fund"], Amount(El(site, "lblFromBalance")));
            Assert.Equal("0=Select|1=Equity|2=Derivatives|7=IPO", El(site, "ddlMoveTo"));
            site.Post("ddlMoveTo", "ddlMoveTo", "7");
            Assert.Equal(grid["IPO"], Amount(El(site, "lblToBalance")));
            site.Post("ddlMoveFrom", "ddlMoveFrom", "0");
            Assert.Equal("0.00", El(site, "lblFromBalance"));
            Assert.Equal("0=Select", El(site, "ddlMoveTo"));
        }

        [Fact]
        public void ClientWithoutIpoHasNoIpoToMoveOrWithdraw()
        {
            // ODIN02 has no IPO, so 7 is missing from the grid and from every list.
            var site = Open("ODIN02");
            Assert.Equal(new[] { "Equity", "Derivatives", "Mutual Fund" }, Grid(site).Keys);
            Assert.Equal("0=Select|*1=Equity|2=Derivatives|8=Mutual Fund", El(site, "ddlWDFrom"));
            site.Post("radAllocateWithdraw$0", "radAllocateWithdraw", "Allocate Funds");
            Assert.Equal("0=Select|1=Equity|2=Derivatives|8=Mutual Fund", El(site, "ddlMoveFrom"));
            site.Post("ddlMoveFrom", "ddlMoveFrom", "8");
            Assert.Equal("0=Select|1=Equity|2=Derivatives", El(site, "ddlMoveTo"));
        }

        [Theory]
        [InlineData("1", "Equity", "2", "Derivatives", "1000")]
        [InlineData("8", "Mutual Fund", "7", "IPO", "500")]
        [InlineData("1", "Equity", "8", "Mutual Fund", "300")]
        [InlineData("7", "IPO", "2", "Derivatives", "200")]
        public void AllocateMovesTheAmountAndRefreshShowsIt(string from, string fromName, string to, string toName, string amount)
        {
            var site = OpenAllocate();
            var before = Grid(site);
            site.Post("ddlMoveFrom", "ddlMoveFrom", from);
            site.Post("ddlMoveTo", "ddlMoveTo", to);
            site.Post("", "txtAllocAmount", amount, "btnSubmitTemp", "Submit");
            Assert.StartsWith(Sent + ", click on Refresh to view updated Funds View<Br/>", El(site, "lblMessage"));
            string refNo = RefNo(site);
            site.Post("", "btnRefresh", "Refresh");
            // After Refresh the grid shows exactly the amount moved between the two products.
            Assert.Equal(before[fromName] - Amount(amount), Grid(site)[fromName]);
            Assert.Equal(before[toName] + Amount(amount), Grid(site)[toName]);
            // The stored amount is 100 times the entered one: "1000" reads back as 100000.00,
            // hence the "00.00" appended.
            Assert.Equal(from + "|" + to + "|" + amount + "00.00", Sql("netnet", "select nfromproductid, ntoproductid, namount from fund_withdrawal_requests where sreferenceno = '" + refNo + "'"));
            // Only a move from Mutual Fund (8) adds a fund_moves row.
            Assert.Equal(from == "8" ? "1" : "0", Sql("netnet", "select count(*) from fund_moves where sreferenceno = '" + refNo + "'"));
        }

        [Theory]
        [InlineData("0", "Please enter Amount greater than 0")]
        [InlineData("-100", "Please enter Amount greater than 0")]
        [InlineData("99999999", "Amount cannot be more than the available balance of the Move From product")]
        public void AllocateRefusesAnAmountOfZeroOrAboveTheBalance(string amount, string message)
        {
            var site = OpenAllocate();
            site.Post("ddlMoveFrom", "ddlMoveFrom", "1");
            site.Post("ddlMoveTo", "ddlMoveTo", "2");
            site.Post("", "txtAllocAmount", amount, "btnSubmitTemp", "Submit");
            Assert.Equal(message, El(site, "lblMessage"));
        }

        [Fact]
        public void AllocateRefusesAnAmountAboveTheBalanceLeftAfterAnotherMove()
        {
            // Two Sites sign WEB01 in separately, and the second moves 100 from Equity. With 1000
            // shown, asking for 950 goes over the 900 left and is refused, and the label is then
            // updated to 900.
            var site = OpenAllocate("WEB01");
            site.Post("ddlMoveFrom", "ddlMoveFrom", "1");
            site.Post("ddlMoveTo", "ddlMoveTo", "2");
            decimal shown = Amount(El(site, "lblFromBalance"));
            var other = OpenAllocate("WEB01");
            other.Post("ddlMoveFrom", "ddlMoveFrom", "1");
            other.Post("ddlMoveTo", "ddlMoveTo", "2");
            other.Post("", "txtAllocAmount", "100", "btnSubmitTemp", "Submit");
            Assert.Contains(Sent, El(other, "lblMessage"));
            site.Post("", "txtAllocAmount", (shown - 50).ToString(CultureInfo.InvariantCulture), "btnSubmitTemp", "Submit");
            Assert.Equal("Insufficient balance in the selected product", El(site, "lblMessage"));
            Assert.Equal(shown - 100, Amount(El(site, "lblFromBalance")));
        }

        [Fact]
        public void AllocateAndWithdrawSayWhenTheManagerIsDown()
        {
            var site = OpenAllocate();
            site.Post("ddlMoveFrom", "ddlMoveFrom", "1");
            site.Post("ddlMoveTo", "ddlMoveTo", "2");
            var wd = Open();
            var before = Grid(wd);
            // Inside ManagerDown both submits report Down and the withdraw list falls back to
            // Select; a later Refresh shows the grid unchanged.
            Site.ManagerDown(() =>
            {
                site.Post("", "txtAllocAmount", "10", "btnSubmitTemp", "Submit");
                Assert.Equal(Down, El(site, "lblMessage"));
                wd.Post("", "txtWDAmount", "10", "btnWDSubmitTemp", "Submit");
                Assert.Equal(Down, El(wd, "lblMessage"));
                Assert.StartsWith("*0=Select", El(wd, "ddlWDFrom"));
            });
            wd.Post("", "btnWDRefresh", "Refresh");
            Assert.Equal(before, Grid(wd));
        }

        [Fact]
        public void WithdrawFromShowsTheBalanceAndTheProductsBanksWithTheDefaultPreselected()
        {
            var site = Open();
            var grid = Grid(site);
            // The default bank is preselected with its account; an account option's value joins
            // the account number and customer id with #^#.
            Assert.Equal("0=Select Bank|*HDFC=HDFC Bank|ICICI=ICICI Bank", El(site, "cmbBankSelection"));
            Assert.Equal("0=Select Bank Account|*50100012345678#^#CUST001=50100012345678", El(site, "ddlBankacct"));
            // Mutual Fund (8) narrows the banks to the default one.
            site.Post("ddlWDFrom", "ddlWDFrom", "8");
            Assert.Equal(grid["Mutual Fund"], Amount(El(site, "lblWDBalance")));
            Assert.Equal("0=Select Bank|*HDFC=HDFC Bank", El(site, "cmbBankSelection"));
            Assert.Equal("0=Select Bank Account|*50100012345678#^#CUST001=50100012345678", El(site, "ddlBankacct"));
            site.Post("ddlWDFrom", "ddlWDFrom", "2");
            Assert.Equal(grid["Derivatives"], Amount(El(site, "lblWDBalance")));

            site = Open("WEB01");
            site.Post("ddlWDFrom", "ddlWDFrom", "8");
            Assert.Equal("0=Select Bank|*HDFC=HDFC Bank|ICICI=ICICI Bank", El(site, "cmbBankSelection"));
            Assert.Equal("0=Select Bank Account|*50100087654321#^#CUST101=50100087654321", El(site, "ddlBankacct"));
        }

        [Fact]
        public void BankShowsItsAccounts()
        {
            var site = Open();
            // Choosing a bank lists its accounts with the first one preselected; choosing 0 leaves
            // only the placeholder.
            site.Post("cmbBankSelection", "cmbBankSelection", "ICICI");
            Assert.Equal("0=Select Bank Account|*001201500123#^#CUST002=001201500123", El(site, "ddlBankacct"));
            site.Post("cmbBankSelection", "cmbBankSelection", "HDFC");
            Assert.Equal("0=Select Bank Account|*50100012345678#^#CUST001=50100012345678", El(site, "ddlBankacct"));
            site.Post("cmbBankSelection", "cmbBankSelection", "0");
            Assert.Equal("0=Select Bank Account", El(site, "ddlBankacct"));
        }

        [Theory]
        [InlineData("ODIN01", "1", "Equity", "ICICI", "001201500123", "123")]
        [InlineData("WEB01", "8", "Mutual Fund", "ICICI", "001201500987", "45")]
        public void WithdrawStoresSendsAndIntimatesTheRequest(string client, string product, string name, string bank, string account, string amount)
        {
            var site = Open(client);
            var before = Grid(site);
            site.Post("ddlWDFrom", "ddlWDFrom", product);
            site.Post("cmbBankSelection", "cmbBankSelection", bank);
            site.Post("", "txtWDAmount", amount, "btnWDSubmitTemp", "Submit");
            // The withdrawal message starts with <Br/>, unlike the allocation one; afterwards the
            // From list resets to Select.
            Assert.StartsWith("<Br/> " + WDSent + ". Click on Refresh to view updated Funds View<Br/>", El(site, "lblMessage"));
            string refNo = RefNo(site);
            Assert.Equal("*0=Select|1=Equity|2=Derivatives|7=IPO|8=Mutual Fund", El(site, "ddlWDFrom"));
            site.Post("", "btnWDRefresh", "Refresh");
            Assert.Equal(before[name] - Amount(amount), Grid(site)[name]);
            // Expected row: product, the amount negated and multiplied by 100 (123 reads back as
            // -12300.00), status A, bank and account.
            string row = product + "|-" + amount + "00.00|A|" + bank + "|" + account;
            string query = "select nfromproductid, namount, sstatus, sbankid, saccountno from fund_withdrawal_requests where sreferenceno = '" + refNo + "'";
            // the gateway's products (7, 8) are withdrawn without a bank: their request has none
            Assert.StartsWith(product == "8" ? row.Substring(0, row.IndexOf(bank)) : row, Sql("netnet", query));
            // Only ODIN01's request also lands in the second database; for WEB01 the query there
            // returns nothing.
            Assert.Equal(client == "ODIN01" ? row : "", Sql("netnet_om", query));
            Assert.StartsWith("Fund withdrawal of Rs. " + amount + " from " + name + " on ", Sql("netnet", "select smessage from client_messages where sreferenceno = '" + refNo + "'"));
            var records = new Site();
            records.Get("http://127.0.0.1:7500/records");
            // The endpoint must have received the client id and the negated amount times 100 as
            // plain digits.
            Assert.Contains("{\"path\":\"/withdrawal\",\"fields\":{\"ClientId\":\"" + client + "\",\"Amount\":\"-" + amount + "00\"}}", records.Html);
        }

        [Theory]
        [InlineData("1", "0", "Please enter Amount greater than 0")]
        [InlineData("1", "-100", "Please enter Amount greater than 0")]
        [InlineData("1", "99999999", "Withdrawal amount cannot be more than the available balance")]
        [InlineData("2", "1", "Fund withdrawal from this product is not allowed after the cut-off time 00:00")]
        public void WithdrawRefusesZeroAboveTheBalanceOrAfterTheCutOff(string product, string amount, string message)
        {
            var site = Open();
            site.Post("ddlWDFrom", "ddlWDFrom", product);
            site.Post("", "txtWDAmount", amount, "btnWDSubmitTemp", "Submit");
            Assert.Equal(message, El(site, "lblMessage"));
        }

        [Fact]
        public void ClearEmptiesTheFormsAndRefreshReloadsThem()
        {
            var site = OpenAllocate();
            site.Post("ddlMoveFrom", "ddlMoveFrom", "1");
            site.Post("ddlMoveTo", "ddlMoveTo", "2");
            site.Post("", "txtAllocAmount", "0", "btnSubmitTemp", "Submit");
            // Clear removes the refusal message, resets Move From and both balances, and renders
            // the amount input empty although 5 was posted.
            site.Post("", "txtAllocAmount", "5", "btnClear", "Clear");
            Assert.Equal("", El(site, "lblMessage"));
            Assert.StartsWith("*0=Select|1=Equity", El(site, "ddlMoveFrom"));
            Assert.Equal("0.00|0.00", El(site, "lblFromBalance") + "|" + El(site, "lblToBalance"));
            Assert.Contains("name=\"txtAllocAmount\" id=\"txtAllocAmount\" onkeypress", site.Html);
            site.Post("ddlMoveFrom", "ddlMoveFrom", "8");
            // Refresh rebuilds the allocate view and drops the From choice of 8.
            site.Post("", "btnRefresh", "Refresh");
            Assert.Equal("0=Select|1=Equity|2=Derivatives|7=IPO|8=Mutual Fund", El(site, "ddlMoveFrom"));
            Assert.Equal("0=Select", El(site, "ddlMoveTo"));
            Assert.Equal("0.00", El(site, "lblFromBalance"));

            site = Open();
            site.Post("", "txtWDAmount", "0", "btnWDSubmitTemp", "Submit");
            // Withdraw's Clear empties the balance and the lists, whose account placeholder reads
            // "Select Bank Account No"; Refresh restores Equity, its balance and the default bank.
            site.Post("", "txtWDAmount", "5", "btnWDClear", "Clear");
            Assert.Equal("", El(site, "lblMessage"));
            Assert.StartsWith("*0=Select|1=Equity", El(site, "ddlWDFrom"));
            Assert.Equal("", El(site, "lblWDBalance"));
            Assert.Equal("0=Select Bank", El(site, "cmbBankSelection"));
            Assert.Equal("0=Select Bank Account No", El(site, "ddlBankacct"));
            site.Post("", "btnWDRefresh", "Refresh");
            Assert.StartsWith("0=Select|*1=Equity", El(site, "ddlWDFrom"));
            Assert.Equal(Grid(site)["Equity"], Amount(El(site, "lblWDBalance")));
            Assert.Equal("0=Select Bank|*HDFC=HDFC Bank|ICICI=ICICI Bank", El(site, "cmbBankSelection"));
        }
    }
}
