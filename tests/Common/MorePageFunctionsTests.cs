using System.Collections.Generic;
using System.Text.RegularExpressions;
using Lorrolio.CRMS.Tests.Studio;
using Xunit;

namespace Lorrolio.CRMS.Tests.Common
{
    /// <summary>
    /// Page functions of web/js/PageFunctions.js that the code hands to pages in startup scripts and formatted attributes,
    /// over HTTP: CalendarList's PromptWind tells of a delete (txtPrompt holds "save" after one, "justShow" otherwise);
    /// Complain's delete calls the shared OnDelete (warns with nothing ticked, else asks), the page's own copy gone.
    /// </summary>
    [Collection("site")]
    public class MorePageFunctionsTests
    {
        private readonly SiteFixture site;

        public MorePageFunctionsTests(SiteFixture site)
        {
            this.site = site;
        }

        [Fact]
        public void CalendarDelete_IsTold_AndComplainsDeleteAsks()
        {
            CalendarTests.Exec("DELETE FROM MY_CALENDAR WHERE YEAR(MC_DT) = 2033");
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                string script = client.Get("js/PageFunctions.js");
                Assert.Contains("if (document.getElementById('txtPrompt').value == 'save') alert(message);", script);
                Assert.Contains("var ok = ShowConfirm(button.form.id, message, warn);", script);
                CalendarTests.Add(client, 2033, 5, 6, "09", "Prompt", "");
                client.Get("Studio/MyCalendar/CalendarList.aspx?year=2033&month=5&day=6");
                Assert.Contains("src=\"../../js/PageFunctions.js\"", client.Html);
                Assert.Contains("PromptWind('删除成功','')", client.Html);
                Assert.Contains("id=\"txtPrompt\" type=\"hidden\" value=\"justShow\"", client.Html);
                string box = Regex.Match(client.Html, "name=\"([^\"]*chkSelect)\"").Groups[1].Value;
                client.Post(new Dictionary<string, string> { { box, "on" }, { "btnDel", "删除" } });
                Assert.Contains("id=\"txtPrompt\" type=\"hidden\" value=\"save\"", client.Html);
                Assert.DoesNotContain(">Prompt<", client.Html);

                client.Get("CustomerServiceCenter/Complain/Complain.aspx");
                Assert.Contains("src=\"../../js/PageFunctions.js\"", client.Html);
                Assert.DoesNotContain("function OnDelete", client.Html);
                Assert.Matches("<input[^>]*name=\"btnDelete\"[^>]*onclick=\"OnDelete\\(&#39;确认要删除吗\\?&#39;,&#39;删除警告&#39;\\);\"", client.Html);
            }
        }
    }
}
