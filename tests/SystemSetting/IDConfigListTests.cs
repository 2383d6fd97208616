using System.Collections.Generic;
using System.Net;
using System.Text.RegularExpressions;
using Lorrolio.CRMS.Common;
using Xunit;

namespace Lorrolio.CRMS.Tests.SystemSetting
{
    /// <summary>The ID rules (SYS_AUTOID) on IDConfigList: edited in the grid, paged, and the issued IDs' prefix (AUTOID) kept in step.</summary>
    [Collection("site")]
    public class IDConfigListTests
    {
        private readonly SiteFixture site;

        public IDConfigListTests(SiteFixture site)
        {
            this.site = site;
        }

        private static string Row(string html, string cls)
        {
            return Regex.Match(html, "lblClass\">" + cls + "</span></td>(.*?)</tr>", RegexOptions.Singleline).Groups[1].Value;
        }

        private static Dictionary<string, string> Click(string target, string argument)
        {
            return new Dictionary<string, string> { { "__EVENTTARGET", target }, { "__EVENTARGUMENT", argument } };
        }

        [Fact]
        public void EditedRule_IsSavedWithTheIssuedPrefix_AndTheSecondPageListsTheRest()
        {
            SqlHelper db = SqlHelper.GetInstance();
            db.ExecuteNonquery("DELETE FROM AUTOID WHERE AID_CLASS = N'D'");
            db.ExecuteNonquery("INSERT INTO AUTOID (AID_CLASS, AID_PER, AID_ID) VALUES (N'D', N'D', N'D000007')");
            try
            {
                using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
                {
                    client.Get("SystemSetting/IDGenerator/IDConfigList.aspx");
                    client.Post(Click("pagerItem", "2"));
                    Assert.Matches("<td>常规编号</td><td>D</td><td>1</td><td>6</td>", Row(client.Html, "D"));
                    // D is the 11th rule (0 1 2 3 5 6 7 8 9 A D, by class): the second page's row 0, its update link grList$ctl02$ctl00.
                    client.Post(Click("grList", "Edit$0"));
                    client.Post(new Dictionary<string, string> { { "grList$ctl02$txtPre", "RV" }, { "grList$ctl02$txtStart", "500" },
                        { "grList$ctl02$txtLong", "4" }, { "__EVENTTARGET", "grList$ctl02$ctl00" }, { "__EVENTARGUMENT", "" } });
                    Assert.Matches("<td>常规编号</td><td>RV</td><td>500</td><td>4</td><td><a[^>]*Edit\\$0", Row(client.Html, "D"));
                    Assert.Equal("RV", db.ExecuteScalar("SELECT AID_PER FROM AUTOID WHERE AID_CLASS = N'D'"));

                    // A start that is no number is not saved (Convert.ToInt32 fails).
                    client.Post(Click("grList", "Edit$0"));
                    client.Post(new Dictionary<string, string> { { "grList$ctl02$txtStart", "5x" }, { "__EVENTTARGET", "grList$ctl02$ctl00" }, { "__EVENTARGUMENT", "" } });
                    Assert.Equal(HttpStatusCode.InternalServerError, client.Status);
                    Assert.Equal(500, System.Convert.ToInt32(db.ExecuteScalar("SELECT SAI_SINCE FROM SYS_AUTOID WHERE SAI_CLASS = N'D'")));

                    // Ten rules a page: the pager's second page holds the rest, D G H I.
                    client.Get("SystemSetting/IDGenerator/IDConfigList.aspx");
                    Assert.DoesNotContain("lblClass\">G<", client.Html);
                    client.Post(Click("pagerItem", "2"));
                    Assert.Equal(new[] { "D", "G", "H", "I" }, Classes(client.Html));
                }
            }
            finally
            {
                db.ExecuteNonquery("UPDATE SYS_AUTOID SET SAI_PRE = N'D', SAI_SINCE = 1, SAI_LONG = 6 WHERE SAI_CLASS = N'D'");
                db.ExecuteNonquery("DELETE FROM AUTOID WHERE AID_CLASS = N'D'");
            }
        }

        private static string[] Classes(string html)
        {
            List<string> classes = new List<string>();
            foreach (Match m in Regex.Matches(html, "lblClass\">([^<]*)<"))
                classes.Add(m.Groups[1].Value);
            return classes.ToArray();
        }
    }
}
