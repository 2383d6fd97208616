using System.Text.RegularExpressions;
using Xunit;

namespace Lorrolio.CRMS.Tests.MarketAnalysis
{
    /// <summary>
    /// CreateCustGroup's page functions: the value box the code adds at run time is read into hdfValue by 确定's
    /// btnOK_click, and the functions its startup scripts and controls call are defined in the page.
    /// </summary>
    [Collection("site")]
    public class CreateCustGroupScriptTests
    {
        private readonly SiteFixture site;

        public CreateCustGroupScriptTests(SiteFixture site)
        {
            this.site = site;
        }

        [Fact]
        public void OkReadsTheValueBoxIntoHdfValue()
        {
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                string html = client.Get("MarketAnalysis/CreateCustGroup.aspx");
                Assert.Matches("<div id=\"UpdatePanel4\">\\s*<input type=\"text\" name=\"txt\\d+\"", html);
                string script = Regex.Match(html, "<script type=\"text/javascript\">(.*?)</script>", RegexOptions.Singleline).Groups[1].Value;
                foreach (string f in new[] { "btnOK_click()", "btnAddExpression_click()", "and_or_1_click()", "and_or_2_click()", "setValueCotrolEnable(enabled)",
                    "checkIsNumber(e, box)", "ddlOperator_SelectedIndexChanged(e, ddl)", "cancelHightLight()", "hightLightPart1()", "hightLightPart2()", "hightLightPart3()" })
                    Assert.Contains("function " + f, script);
                Assert.Contains("getElementById(\"UpdatePanel4\")", script);
                Assert.Contains("document.getElementById(\"hdfValue\").value = value;", script);
            }
        }
    }
}
