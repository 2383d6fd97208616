/*
 * Checks over HTTP that the calendar and plan-or-task add pages wire their save buttons to date
 * checks. Each button returns FormCheck or CheckForm, each page loads js/DateCheck.js, and the
 * script defines both functions as calls to CheckDates with the page's date fields. Only the
 * markup and script text are compared; the checks themselves never run here.
 */
using Xunit;

namespace Lorrolio.CRMS.Tests.Studio
{
    /// <summary>AddCalendar and EditCalendar and AddPlanOrTask and EidtPlanOrTask check the dates their save converts
    /// in the page functions their save buttons call (FormCheck, CheckForm), which js/DateCheck.js holds.</summary>
    [Collection("site")]
    public class DateFormCheckTests
    {
        private readonly SiteFixture site;

        public DateFormCheckTests(SiteFixture site)
        {
            this.site = site;
        }

        [Fact]
        public void SaveButtons_CallTheDateChecksThePagesHold()
        {
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                string html = client.Get("Studio/MyCalendar/AddCalendar.aspx");
                Assert.Contains("onclick=\"return FormCheck();\"", html);
                Assert.Contains("src=\"../../js/DateCheck.js\"", html);
                html = client.Get("Studio/MyPlanOrTask/AddPlanOrTask.aspx");
                Assert.Contains("onclick=\"return CheckForm();\"", html);
                Assert.Contains("src=\"../../js/DateCheck.js\"", html);
                // FormCheck checks the single txtDate field, while CheckForm checks both the start
                // and end fields.
                string script = client.Get("js/DateCheck.js");
                Assert.Contains("function FormCheck() { return CheckDates(['txtDate']); }", script);
                Assert.Contains("function CheckForm() { return CheckDates(['txtStartDate', 'txtEndDate']); }", script);
            }
        }
    }
}
