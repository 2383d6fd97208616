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
            try
            {
                using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
                {
                    // A cost entered on CostInfo issues a number of class D.
                    string name = "号" + System.Guid.NewGuid().ToString("N").Substring(0, 8);
                    CustomerResource.CreateCustomerTests.NewCustomer(client, name, "");
                    SalesBehavior.CostTests.NewCost(client, SalesBehavior.CostTests.Query(client, 2, name), name, "10");
                    // The rules are listed by class, ten a page; the other parts' rules (ACT_KEY, MKT_KEY ...) decide on which
                    // page D stands and in which row, so both are looked up.
                    client.Get("SystemSetting/IDGenerator/IDConfigList.aspx");
                    if (System.Array.IndexOf(Classes(client.Html), "D") < 0)
                        client.Post(Click("pagerItem", "2"));
                    int row = System.Array.IndexOf(Classes(client.Html), "D");
                    string ctl = "grList$ctl" + (row + 2).ToString("00");
                    Assert.Matches("<td>常规编号</td><td>D</td><td>1</td><td>6</td>", Row(client.Html, "D"));
                    client.Post(Click("grList", "Edit$" + row));
                    client.Post(new Dictionary<string, string> { { ctl + "$txtPre", "RV" }, { ctl + "$txtStart", "500" },
                        { ctl + "$txtLong", "4" }, { "__EVENTTARGET", ctl + "$ctl00" }, { "__EVENTARGUMENT", "" } });
                    Assert.Matches("<td>常规编号</td><td>RV</td><td>500</td><td>4</td><td><a[^>]*Edit\\$" + row, Row(client.Html, "D"));
                    Assert.Equal("RV", db.ExecuteScalar("SELECT AID_PER FROM AUTOID WHERE AID_CLASS = N'D'"));

                    // A start that is no number is not saved (Convert.ToInt32 fails).
                    client.Post(Click("grList", "Edit$" + row));
                    client.Post(new Dictionary<string, string> { { ctl + "$txtStart", "5x" }, { "__EVENTTARGET", ctl + "$ctl00" }, { "__EVENTARGUMENT", "" } });
                    Assert.Equal(HttpStatusCode.InternalServerError, client.Status);
                    Assert.Equal(500, System.Convert.ToInt32(db.ExecuteScalar("SELECT SAI_SINCE FROM SYS_AUTOID WHERE SAI_CLASS = N'D'")));

                    // Ten rules a page: the pager's second page holds the rest, G H I among them.
                    client.Get("SystemSetting/IDGenerator/IDConfigList.aspx");
                    Assert.DoesNotContain("lblClass\">G<", client.Html);
                    client.Post(Click("pagerItem", "2"));
                    Assert.Subset(new HashSet<string>(Classes(client.Html)), new HashSet<string> { "G", "H", "I" });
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
