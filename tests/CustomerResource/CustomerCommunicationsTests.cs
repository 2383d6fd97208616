using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Lorrolio.CRMS.Common;
using Xunit;

namespace Lorrolio.CRMS.Tests.CustomerResource
{
    /// <summary>
    /// 070: all communications with a customer (MoreCommunicateList): listed, one of the user's deleted, another employee's
    /// kept out of reach, over HTTP.
    /// </summary>
    [Collection("site")]
    public class CustomerCommunicationsTests
    {
        private static readonly SqlHelper db = SqlHelper.GetInstance();
        private readonly SiteFixture site;

        public CustomerCommunicationsTests(SiteFixture site)
        {
            this.site = site;
        }

        [Fact]
        public void Communications_AreListedAndTheUsersOwnDeleted()
        {
            string name = "沟" + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                string key = CustomerCardTests.NewCustomer(client, name, "甲", "89000002");
                // communications as the communication form (CommunicationInfo, 070's first screens) leaves them
                foreach (string[] c in new[] { new[] { "1", "回访" }, new[] { "1", "拜访" }, new[] { "OTHER", "来访" } })
                {
                    db.ExecuteNonqueryWithParam("INSERT INTO CUST_COMMUNICATION (CC_KEY, CC_CUST_KEY, CC_TITLE, CC_COMMU_DT, CC_FOLLOWUP_FG, CC_CREATE_BY) VALUES (N'"
                        + (name + c[1]).GetHashCode().ToString("X") + "', N'" + key + "', N'" + name + c[1] + "', GETDATE(), 1, N'" + c[0] + "')");
                }
                client.Get("CustomerResource/MoreCommunicateList.aspx?custkey=" + key);
                string grid = Regex.Match(client.Html, "<table[^>]*id=\"gvCommunicat\".*?</table>", RegexOptions.Singleline).Value;
                Assert.Contains(name + "来访", grid);
                Assert.Contains("是", grid);
                string other = Regex.Match(grid, "<tr>(?:(?!</tr>).)*" + name + "来访.*?</tr>", RegexOptions.Singleline).Value;
                Assert.Contains("disabled", Regex.Match(other, "<input[^>]*chkSelect[^>]*>").Value);

                string row = Regex.Match(grid, "<tr>(?:(?!</tr>).)*" + name + "回访.*?</tr>", RegexOptions.Singleline).Value;
                client.Post(new Dictionary<string, string> { { Regex.Match(row, "name=\"([^\"]*chkSelect)\"").Groups[1].Value, "on" }, { "btnDel", "删除" } });
                grid = Regex.Match(client.Html, "<table[^>]*id=\"gvCommunicat\".*?</table>", RegexOptions.Singleline).Value;
                Assert.DoesNotContain(name + "回访", grid);
                Assert.Contains(name + "拜访", grid);
                Assert.Contains(name + "来访", grid);
            }
        }
    }
}
