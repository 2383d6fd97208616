using System.Collections.Generic;
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

namespace Lorrolio.CRMS.Tests.Studio
{
    /// <summary>
    /// The add and edit buttons of CalendarList (and PlanOrTaskGeneral) call OpenerSubFeature of
    /// js/OpenerSubFeature.js: it opens the add page of the list's day, and the button's postback then lists what was
    /// entered there (the list opened again, as the dialog's close leaves it), over HTTP.
    /// </summary>
    [Collection("site")]
    public class OpenerSubFeatureTests
    {
        private readonly SiteFixture site;

        public OpenerSubFeatureTests(SiteFixture site)
        {
            this.site = site;
        }

        [Fact]
        public void CalendarAdd_OpensTheDaysAddPage_AndItsPostbackListsTheNewAppointment()
        {
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                Assert.Contains("function OpenerSubFeature(url, width, height)", client.Get("js/OpenerSubFeature.js"));
                Assert.Contains("<script type=\"text/javascript\" src=\"../../js/OpenerSubFeature.js\">", client.Get("Studio/MyPlanOrTask/PlanOrTaskGeneral.aspx"));
                client.Get("Studio/MyCalendar/CalendarList.aspx?year=2032&month=5&day=6");
                Assert.Contains("<script type=\"text/javascript\" src=\"../../js/OpenerSubFeature.js\">", client.Html);
                string url = WebUtility.HtmlDecode(Regex.Match(client.Html, "name=\"btnAdd\"[^>]*onclick=\"return OpenerSubFeature\\(&#39;/([^&]*(?:&amp;[^&]*)*)&#39;").Groups[1].Value);
                Assert.Equal("Studio/MyCalendar/AddCalendar.aspx?year=2032&month=5&day=6", url);

                client.Get(url);
                Assert.Contains("value=\"2032-5-6\"", client.Html);
                client.Post(new Dictionary<string, string> { { "ddlHour", "09" }, { "ddlMinite", "30" }, { "txtTheme", "Sub feature visit" }, { "btnSave", "保存" } });
                client.Get("Studio/MyCalendar/CalendarList.aspx?year=2032&month=5&day=6");
                client.Post(new Dictionary<string, string> { { "btnAdd", "新增" } });
                Assert.Contains(">Sub feature visit<", client.Html);
            }
        }
    }
}
