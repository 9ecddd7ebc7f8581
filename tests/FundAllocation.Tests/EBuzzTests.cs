/*
 * Drives a fund allocation page end to end over HTTP, signing a demo user in through
 * /ebuzz/signin.aspx and following its 302 to the page. Each test starts from a fresh Site and
 * sign-in. Posts go through Fields, so a test names only the control and its value. Results are
 * read back from the rendered HTML: panel and label ids, inline script calls, and the
 * _updateControls registration that decides which buttons post the whole page.
 */
using System.Collections.Generic;
using Xunit;

namespace FundAllocation.Tests
{
    // The eBuzz fund allocation page, signed in through its sign-in stand-in.
    public class EBuzzTests
    {
        /// <summary>
        /// Name prefix of controls in the master page's content area; in rendered ids the same
        /// prefix appears as ctl00_cphMain_.
        /// </summary>
        private const string P = "ctl00$cphMain$";

        /// <summary>
        /// The 302 check stops a test at once when sign-in fails, instead of later on page content.
        /// </summary>
        private static Site SignIn(string userCode)
        {
            var site = new Site();
            site.Get("/ebuzz/signin.aspx?UserCode=" + userCode);
            Assert.Equal(302, (int)site.Response.StatusCode);
            site.Follow();
            return site;
        }

        /// <summary>
        /// Prefixes each even-indexed entry (a field name) and leaves the values alone, rewriting
        /// the params array in place: Fields("ddlProductType", "1") gives
        /// ["ctl00$cphMain$ddlProductType", "1"].
        /// </summary>
        private static string[] Fields(params string[] pairs)
        {
            for (int i = 0; i < pairs.Length; i += 2) pairs[i] = P + pairs[i];
            return pairs;
        }

        [Theory]
        [InlineData("X9999", "Access denied. Please contact Admin.")]
        [InlineData("E3001", "You have no access to payment gateway products. Please contact Admin.")]
        [InlineData("E4001", "More than one payment gateway product is mapped to you. Please contact Admin.")]
        public void OpenPageRefusesWithoutExactlyOneProduct(string userCode, string message)
        {
            var site = SignIn(userCode);
            Assert.Contains(message, site.Html);
            Assert.DoesNotContain("ctl00_cphMain_pnlcover", site.Html);
        }

        [Fact]
        public void OpenPageShowsCurrentAllocationsWithRowScriptsAndHidesOnlineRows()
        {
            // The first row's script call is HTML-encoded (&#39; for quotes); row 3 renders while
            // row 2 is left out.
            var site = SignIn("E2001");
            Assert.Contains("ctl00_cphMain_pnlcover", site.Html);
            Assert.Contains("lblTransacionType\">Release From", site.Html);
            Assert.Contains("EditCurrentAllocatoin(1, &#39;Opening Balance&#39;, 0.00, 0.00,11, 2, 1, 100000.00, 400000.00, 125000.00, 25000.00,50,25);", site.Html);
            Assert.Contains("lblSno_3", site.Html);
            Assert.DoesNotContain("lblSno_2", site.Html);
            Assert.Contains("onmouseover", site.Html);
            Assert.Contains("onclick=\"return Getvalues(0);\"", site.Html);
        }

        [Fact]
        public void ViewFiltersByProductTypeAndRefusesAnUnmappedType()
        {
            var site = SignIn("E2001");
            // the grids and the message lie outside View's panel: View posts the whole page
            Assert.Matches(@"_updateControls\(\[[^\]]*\], \[\], \[[^\]]*'ctl00\$cphMain\$btnView'", site.Html);
            // Order matters: type 2's refusal must be gone after type 0 shows all products again.
            site.Post("", Fields("ddlProductType", "1", "btnView", "View"));
            Assert.Contains("NSE Cash", site.Html);
            Assert.DoesNotContain("MCX Futures", site.Html);
            site.Post("", Fields("ddlProductType", "2", "btnView", "View"));
            Assert.Contains("Product type Commodity is not mapped to you.", site.Html);
            site.Post("", Fields("ddlProductType", "0", "btnView", "View"));
            Assert.Contains("MCX Futures", site.Html);
            Assert.DoesNotContain("is not mapped to you", site.Html);
        }

        [Fact]
        public void ReleaseToAndReleaseFromRebindTheGrid()
        {
            var site = SignIn("E2001");
            // Choosing item 1, then item 0, of the transaction type list rebinds the grid; the
            // amounts are only looked for somewhere in the page.
            site.Post(P + "rdbTransactionType$1", Fields("rdbTransactionType", "Release To"));
            Assert.Contains("lblTransacionType\">Release To", site.Html);
            Assert.Contains("50000.00", site.Html);
            site.Post(P + "rdbTransactionType$0", Fields("rdbTransactionType", "Release From"));
            Assert.Contains("12000.00", site.Html);
        }

        [Fact]
        public void EditOpensTheAllocationFormAndSubmitSavesIt()
        {
            var site = SignIn("E2001");
            // Row ctl02's edit link puts the form in edit mode, fills the closing balance and
            // disables some inputs before Submit.
            site.Post(P + "dgCurrentAllocation$ctl02$lnkEdit", Fields("rdbFundType", "Indent"));
            Assert.Contains("hFromEditMode\" value=\"True\"", site.Html);
            Assert.Contains("lblClosingBalance\">370000.00", site.Html);
            Assert.Contains("disabled=\"disabled\"", site.Html);
            site.Post("", Fields("rdbFundType", "Indent", "btnSubmit", "Submit"));
            Assert.Contains("value=\"1\"", site.Html);
        }

        [Fact]
        public void PeriodicityAllocationWaitsForFinanceHOUnlessFinanceHOMovesIt()
        {
            var site = SignIn("E2001");
            // the grid lies outside Submit's panel: Submit posts the whole page
            Assert.Matches(@"_updateControls\(\[[^\]]*\], \[\], \[[^\]]*'ctl00\$cphMain\$btnSubmitPeriod'", site.Html);
            site.Post(P + "ddlMoveToPeriod", Fields("ddlMoveToPeriod", "2"));
            Assert.Contains("lblToBalancePeriod\">5000.00", site.Html);
            site.Post("", Fields("ddlMoveFromPeriod", "1", "ddlMoveToPeriod", "2", "txtPeriodAmount", "2500", "btnSubmitPeriod", "Submit"));
            Assert.Contains("Periodicity Allocation Submitted Successfully", site.Html);
            Assert.Contains("Pending with Finance HO", site.Html);

            // E1001 signs in on its own Site; its 10000 move from period 1 to 2 applies at once.
            var ho = SignIn("E1001");
            ho.Post(P + "ddlMoveToPeriod", Fields("ddlMoveToPeriod", "2"));
            Assert.Contains("lblToBalancePeriod\">20000.00", ho.Html);
            ho.Post("", Fields("ddlMoveFromPeriod", "1", "ddlMoveToPeriod", "2", "txtPeriodAmount", "10000", "btnSubmitPeriod", "Submit"));
            Assert.Contains("Moved", ho.Html);
            ho.Post(P + "ddlMoveToPeriod", Fields("ddlMoveToPeriod", "1"));
            Assert.Contains("lblToBalancePeriod\">40000.00", ho.Html);
        }
    }
}
