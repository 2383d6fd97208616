/*
 * Covers a customer's communications from entry to deletion, and the refusal of one without a
 * subject. Two communications are saved on CommunicationInfo with op=1 for the customer. The grid
 * for the customer yields one cckey, which CommunicationInfo opens with op=2 to change the
 * subject. A custom query for module 1 is then saved on AdvancedCustomSearch with the customer's
 * name as a value. That query is chosen in CommunicationList's drop-down, where the changed and
 * unchanged rows are checked and one row is deleted.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Xunit;

namespace Lorrolio.CRMS.Tests.CustomerResource
{
    /// <summary>
    /// Communications with a customer: entered and changed on CommunicationInfo, the latest shown in the
    /// customer form's CommunicateGrid, listed in CommunicationList by a saved custom query of module 1 and
    /// deleted there; a communication without subject is refused.
    /// </summary>
    [Collection("site")]
    public class CommunicationTests
    {
        private readonly SiteFixture site;

        public CommunicationTests(SiteFixture site)
        {
            this.site = site;
        }

        [Fact]
        public void Communications_AreEnteredChangedListedAndDeleted()
        {
            string name = "沟" + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                string key = CreateCustomerTests.NewCustomer(client, name, "0755-81");
                foreach (string subject in new[] { "拜访" + name, "回访" + name })
                {
                    client.Get("CustomerResource/CommunicationInfo.aspx?op=1&custkey=" + key);
                    client.Post(new Dictionary<string, string> { { "txtSubject", subject }, { "txtContent", "内容" }, { "ddlContactMethod", "2" }, { "btnSave", "保存" } });
                    Assert.Contains("CloseWindow()", client.Html);
                }
                client.Get("CustomerResource/CommunicateGrid.aspx?custkey=" + key);
                Assert.Contains("拜访" + name, client.Html);
                Assert.Contains("回访" + name, client.Html);
                // Takes the first lblCCKey in the grid. The list checks below expect the first
                // subject still present after the change, so this key must belong to the second
                // communication saved.
                string cc = Regex.Match(client.Html, "lblCCKey[^>]*>([^<]*)<").Groups[1].Value;

                client.Get("CustomerResource/CommunicationInfo.aspx?op=2&cckey=" + cc);
                client.Post(new Dictionary<string, string> { { "txtSubject", "改期" + name }, { "btnSave", "保存" } });
                Assert.Contains("保存成功！", client.Html);

                // A separate random name for the saved query, so its option in the drop-down is
                // found by its text alone.
                string query = "沟" + Guid.NewGuid().ToString("N").Substring(0, 8);
                client.Get("CustomerResource/AdvancedCustomSearch.aspx?ModuleID=1");
                client.Post(new Dictionary<string, string> { { "txtSearchName", query }, { "btnSave", "保存" }, { "AdvancedSearchControl1$txtValue1", name },
                    { "AdvancedSearchControl1$chkDisplay0", "on" }, { "AdvancedSearchControl1$chkDisplay1", "on" }, { "AdvancedSearchControl1$chkDisplay2", "on" } });
                client.Get("CustomerResource/CommunicationList.aspx");
                // Reads the option value whose text is exactly the query name; that value is the
                // query's numeric id.
                string id = Regex.Match(client.Html, "value=\"(\\d+)\">" + query + "<").Groups[1].Value;
                // Posting __EVENTTARGET as drpAllSearch stands in for the drop-down's own
                // postback, the way ASP.NET raises a change event without a button.
                client.Post(new Dictionary<string, string> { { "__EVENTTARGET", "drpAllSearch" }, { "drpAllSearch", id } });
                Assert.Contains("改期" + name, client.Html);
                Assert.Contains("拜访" + name, client.Html);
                Assert.Contains("拜访<", client.Html);

                string box = Regex.Match(client.Html, "name=\"([^\"]*chkSelect)\"").Groups[1].Value;
                // drpAllSearch is posted again so the page keeps the chosen query while deleting.
                // One check box left means exactly one of the two rows went.
                client.Post(new Dictionary<string, string> { { "drpAllSearch", id }, { box, "on" }, { "btnDelete", "删除" } });
                Assert.Equal(1, Regex.Matches(client.Html, "name=\"[^\"]*chkSelect\"").Count);
            }
        }

        [Fact]
        public void CommunicationWithoutSubject_IsRefused()
        {
            string name = "沟" + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                string key = CreateCustomerTests.NewCustomer(client, name, "0755-82");
                client.Get("CustomerResource/CommunicationInfo.aspx?op=1&custkey=" + key);
                client.Post(new Dictionary<string, string> { { "txtSubject", "" }, { "btnSave", "保存" } });
                // An empty subject shows the rfvSubject asterisk. The grid then has no lblCCKey,
                // so nothing was saved.
                Assert.Matches("<span id=\"rfvSubject\"[^>]*>\\*</span>", client.Html);
                client.Get("CustomerResource/CommunicateGrid.aspx?custkey=" + key);
                Assert.DoesNotContain("lblCCKey", client.Html);
            }
        }
    }
}
