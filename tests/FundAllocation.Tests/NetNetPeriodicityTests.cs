/*
 * Exercises the exchange-wise tab of the allocation page as client WEB01 over HTTP. Each test
 * signs in, chooses Allocate and clicks the tab, then posts list changes and button clicks. Span
 * and Options scrape labels and lists by id, and Rupees checks the display format before parsing.
 * Balances are read before and after each action, so tests compare the difference rather than
 * fixed numbers.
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
    // The exchange-wise (periodicity) tab of /tablet/fundallocationtablet.aspx, as the non-ODIN client WEB01.
    public class NetNetPeriodicityTests
    {
        /// <summary>
        /// Markup of Exchange Wise as the selected menu item; Open asserts it to prove the menu
        /// postback switched tabs.
        /// </summary>
        private const string ExchangeTab = "href=\"javascript:__doPostBack(&#39;mnuProdPeriod&#39;,&#39;1&#39;)\" class=\"mnuProdPeriod_1 TbMnuBGS mnuProdPeriod_3 TbMnuBG mnuProdPeriod_5\" id=\"mnuProdPeriod_1l\">Exchange Wise";
        private const string Success = "Request for Allocating Funds has been successfully sent, click on Refresh to view updated Funds View";

        // Signed in, Allocate chosen, the Exchange Wise menu item clicked.
        private static Site Open()
        {
            var site = new Site();
            site.Get("/signin.aspx?client=WEB01");
            site.Follow();
            site.Post("radAllocateWithdraw$0", "radAllocateWithdraw", "Allocate Funds");
            // Posts mnuProdPeriod with argument 1, which selects the Exchange Wise item.
            site.Post("mnuProdPeriod", "__EVENTARGUMENT", "1");
            Assert.Contains(ExchangeTab, site.Html);
            Assert.Contains("id=\"ddlMoveFromPeriod\"", site.Html);
            return site;
        }

        // A list's option values (or only the selected one, else the first).
        private static string[] Options(Site site, string id, bool selected = false)
        {
            // Takes the first select with that name up to its closing tag; group 1 is set only on
            // a selected option. With selected, the selected options come first and the first
            // option is appended as a fallback, so one value is returned. A list with no options
            // gives an empty array, and a caller's [0] then throws.
            var list = Regex.Match(site.Html, "<select name=\"" + id + "\".*?</select>", RegexOptions.Singleline).Value;
            var all = Regex.Matches(list, "<option( selected=\"selected\")? value=\"([^\"]*)\"");
            if (!selected) return all.Select(m => m.Groups[2].Value).ToArray();
            return all.Where(m => m.Groups[1].Success).Concat(all.Take(1)).Select(m => m.Groups[2].Value).Take(1).ToArray();
        }

        private static string Span(Site site, string id)
        {
            // HtmlDecode turns entities such as &amp; back into text; a span that is not found
            // gives an empty string.
            return WebUtility.HtmlDecode(Regex.Match(site.Html, "<span id=\"" + id + "\"[^>]*>([^<]*)</span>").Groups[1].Value);
        }

        // Picks From and To: their balances in rupees.
        private static (double From, double To) Pick(Site site, string from, string to)
        {
            // From is posted before To because the To list changes with From: choosing 1 removes 1
            // from it.
            site.Post("ddlMoveFromPeriod", "ddlMoveFromPeriod", from);
            site.Post("ddlMoveToPeriod", "ddlMoveToPeriod", to);
            return (Rupees(Span(site, "lblFromBalancePeriod")), Rupees(Span(site, "lblToBalancePeriod")));
        }

        private static double Rupees(string text)
        {
            // "12,34,567.00" passes (one to three digits, pairs, a last group of three, two
            // decimals) and parses to 1234567; "1234.00" fails the assertion.
            Assert.Matches(@"^\d{1,3}(,\d\d)*(,\d{3})?\.\d\d$", text);
            return double.Parse(text.Replace(",", ""), CultureInfo.InvariantCulture);
        }

        private static string Submit(Site site, string amount)
        {
            site.Post("", "btnSubmitPeriod", "Submit", "txtPeriodAmount", amount);
            return Span(site, "lblPeriodMessage");
        }

        [Fact]
        public void ExchangeWiseTabListsPeriodicitiesAndBalances()
        {
            var site = Open();
            // To holds only 0 until From is chosen, and then it lists every value except the From
            // choice.
            Assert.Equal(new[] { "0", "1", "2", "4" }, Options(site, "ddlMoveFromPeriod"));
            Assert.Contains(">NSE F&amp;O</option>", site.Html);
            Assert.Equal(new[] { "0" }, Options(site, "ddlMoveToPeriod"));
            Assert.Equal("0.00", Span(site, "lblFromBalancePeriod"));

            site.Post("ddlMoveFromPeriod", "ddlMoveFromPeriod", "1");
            Assert.Equal(new[] { "0", "2", "4" }, Options(site, "ddlMoveToPeriod"));
            Assert.True(Rupees(Span(site, "lblFromBalancePeriod")) > 0);
            Assert.Equal("0.00", Span(site, "lblToBalancePeriod"));
            site.Post("ddlMoveToPeriod", "ddlMoveToPeriod", "4");
            Assert.True(Rupees(Span(site, "lblToBalancePeriod")) > 0);

            site.Post("ddlMoveFromPeriod", "ddlMoveFromPeriod", "4");
            Assert.Equal(new[] { "0", "1", "2" }, Options(site, "ddlMoveToPeriod"));
        }

        [Fact]
        public void AllocateBetweenPeriodicitiesMovesTheAmountFromOneToTheOther()
        {
            var site = Open();
            var before = Pick(site, "2", "4");
            Assert.Equal(Success, Submit(site, "100"));
            // A successful submit resets From to 0; re-picking 2 and 4 shows exactly 100 moved,
            // e.g. 500 and 200 become 400 and 300.
            Assert.Equal("0", Options(site, "ddlMoveFromPeriod", true)[0]);
            Assert.Equal("0.00", Span(site, "lblFromBalancePeriod"));
            Assert.Equal((before.From - 100, before.To + 100), Pick(site, "2", "4"));
        }

        [Fact]
        public void AllocateBetweenPeriodicitiesRefusesZeroAndMoreThanTheBalance()
        {
            var site = Open();
            // Neither refusal moves money: zero fails first, and the From balance plus 1 is more
            // than can move.
            var before = Pick(site, "1", "2");
            Assert.Equal("Please enter Amount greater than 0", Submit(site, "0"));
            Assert.Equal("Amount cannot be more than the available balance of the Move From periodicity",
                Submit(site, (before.From + 1).ToString(CultureInfo.InvariantCulture)));
            Assert.Equal(before, Pick(site, "1", "2"));
        }

        [Fact]
        public void AllocateBetweenPeriodicitiesWithTheManagerDown()
        {
            var site = Open();
            var before = Pick(site, "1", "2");
            Site.ManagerDown(() =>
            {
                Assert.Equal("NetNet Service is not running. Please contact administrator", Submit(site, "100"));
                Assert.Equal(before, Pick(site, "1", "2"));
            });
        }

        [Fact]
        public void ClearAndRefreshOnTheExchangeWiseTab()
        {
            var site = Open();
            // The refused zero submit leaves a message for Clear to remove; the 5 posted with
            // Clear is not echoed back.
            var picked = Pick(site, "2", "1");
            Assert.Equal("Please enter Amount greater than 0", Submit(site, "0"));

            site.Post("", "btnClearPeriod", "Clear", "txtPeriodAmount", "5");
            Assert.Equal("", Span(site, "lblPeriodMessage"));
            Assert.Equal(new[] { "0", "1", "2", "4" }, Options(site, "ddlMoveFromPeriod"));
            Assert.Equal("0", Options(site, "ddlMoveFromPeriod", true)[0]);
            Assert.Equal(new[] { "0" }, Options(site, "ddlMoveToPeriod"));
            Assert.Equal(("0.00", "0.00"), (Span(site, "lblFromBalancePeriod"), Span(site, "lblToBalancePeriod")));
            Assert.Matches("<input [^>]*name=\"txtPeriodAmount\" id=\"txtPeriodAmount\" />", site.Html);

            // Refresh asks the manager for the funds view again and stays on the tab as it was
            var log = Path.Combine(Site.Root(), "run", "odin.log");
            // Counts the request lines for WEB01 in the run log; Refresh must add at least one.
            Func<int> requests = () => Regex.Matches(File.ReadAllText(log), @"RMSQ 7 WEB01 ").Count;
            Assert.Equal(picked, Pick(site, "2", "1"));
            int sent = requests();
            site.Post("", "btnRefreshPeriod", "Refresh");
            Assert.True(requests() > sent);
            Assert.Contains(ExchangeTab, site.Html);
            Assert.Equal(("2", "1"), (Options(site, "ddlMoveFromPeriod", true)[0], Options(site, "ddlMoveToPeriod", true)[0]));
            Assert.Equal(picked, (Rupees(Span(site, "lblFromBalancePeriod")), Rupees(Span(site, "lblToBalancePeriod"))));
        }
    }
}
