using System.Text.RegularExpressions;
using Xunit;

namespace Lorrolio.CRMS.Tests.MarketAnalysis
{
    /// <summary>
    /// The read-only date boxes of the report controls (and LogicExpression, the searches of MarketAnalysis/Promotion and SearchMarketing) call
    /// calendar() on click: the page loads the shared Javascripts/calendar.js, which hands the box to the WdatePicker
    /// stand-in: it puts the date asked for into the box (a mistyped one leaves the box as it was).
    /// </summary>
    [Collection("site")]
    public class DateBoxTests
    {
        private readonly SiteFixture site;

        public DateBoxTests(SiteFixture site)
        {
            this.site = site;
        }

        [Fact]
        public void ReportDateBoxes_HaveTheCalendarThatFillsThem()
        {
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                foreach (string page in new[] { "MarketAnalysis/Reports/CustomerAnalysis.aspx", "MarketAnalysis/Reports/ProductAnalysis.aspx", "CustomerServiceCenter/Complain/Complain.aspx" })
                {
                    string html = client.Get(page);
                    Assert.Matches("<input[^>]*onclick=\"calendar\\(\\)\"", html);
                    string src = Regex.Match(html, "<script[^>]*src=\"([^\"]*calendar\\.js)\"").Groups[1].Value;
                    string script = client.Get(new System.Uri(client.Location, src).ToString());
                    Assert.Contains("function calendar(box)", script);
                    Assert.Contains("WdatePicker({ el: box", script);   // the date box stand-in: a date, else the box stays
                    Assert.Contains("(value == '' || isDate(value, format) || isDate(value, own))) box.value = value", client.Get("WdatePicker/WdatePicker.js"));
                }
            }
        }
    }
}
