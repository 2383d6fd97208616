using Xunit;

namespace Lorrolio.CRMS.Tests.Studio
{
    /// <summary>024's AddCalendar and 060's AddPlanOrTask check the dates their save converts in the page functions
    /// their save buttons call (FormCheck, CheckForm), which the markup holds.</summary>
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
                Assert.Matches("function FormCheck\\(\\) \\{\\s*if \\(!IsDate\\(document.getElementById\\('txtDate'\\).value\\)\\)", html);
                html = client.Get("Studio/MyPlanOrTask/AddPlanOrTask.aspx");
                Assert.Contains("onclick=\"return CheckForm();\"", html);
                Assert.Matches("function CheckForm\\(\\) \\{\\s*var ids = \\['txtStartDate', 'txtEndDate'\\];", html);
                Assert.Contains("function IsDate(value)", html);
            }
        }
    }
}
