/*
 * Checks a customer's communication list over HTTP. Three communications are entered on the
 * communication form, one by another user given the rights and two by admin; the list is then read
 * and one of admin's is deleted. Enter opens the form for the customer, posts a subject with the
 * expected-contact box checked, and asserts the window-closing script. The test shows that a row
 * entered by someone else gets a disabled checkbox, while admin's own rows can be selected and
 * removed.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Lorrolio.CRMS.Common;
using Xunit;

namespace Lorrolio.CRMS.Tests.CustomerResource
{
    /// <summary>
    /// All communications with a customer (MoreCommunicateList): listed, one of the user's deleted, another employee's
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

        private static void Enter(WebFormsClient client, string key, string subject)
        {
            client.Get("CustomerResource/CommunicationInfo.aspx?op=1&custkey=" + key);
            client.Post(new Dictionary<string, string> { { "txtSubject", subject }, { "chbExpContact", "on" }, { "btnSave", "保存" } });
            Assert.Contains("CloseWindow()", client.Html);
        }

        [Fact]
        public void Communications_AreListedAndTheUsersOwnDeleted()
        {
            string name = "沟" + Guid.NewGuid().ToString("N").Substring(0, 8);
            string key;
            // The braceless using disposes this first client as soon as the customer is created;
            // key stays assigned for the later steps.
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
                key = CustomerCardTests.NewCustomer(client, name, "甲", "89000002");
            // one entered on the communication form by another user (a group with the communication's rights), two by admin
            SystemSetting.GroupRightsTests.AsUserWith(site.BaseUrl, new Dictionary<int, string> { { 10040, "11110000" } }, (user, login) => Enter(user, key, name + "来访"));
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                Enter(client, key, name + "回访");
                Enter(client, key, name + "拜访");
                client.Get("CustomerResource/MoreCommunicateList.aspx?custkey=" + key);
                string grid = Regex.Match(client.Html, "<table[^>]*id=\"gvCommunicat\".*?</table>", RegexOptions.Singleline).Value;
                Assert.Contains(name + "来访", grid);
                // The checked chbExpContact box is expected to show as 是 in the grid.
                Assert.Contains("是", grid);
                // The tempered group keeps the match inside one <tr>, so other is exactly the
                // other user's row.
                string other = Regex.Match(grid, "<tr>(?:(?!</tr>).)*" + name + "来访.*?</tr>", RegexOptions.Singleline).Value;
                Assert.Contains("disabled", Regex.Match(other, "<input[^>]*chkSelect[^>]*>").Value);

                string row = Regex.Match(grid, "<tr>(?:(?!</tr>).)*" + name + "回访.*?</tr>", RegexOptions.Singleline).Value;
                // Checking that row's box and posting btnDel removes only that communication; the
                // grid is cut again from the response to see what remains.
                client.Post(new Dictionary<string, string> { { Regex.Match(row, "name=\"([^\"]*chkSelect)\"").Groups[1].Value, "on" }, { "btnDel", "删除" } });
                grid = Regex.Match(client.Html, "<table[^>]*id=\"gvCommunicat\".*?</table>", RegexOptions.Singleline).Value;
                Assert.DoesNotContain(name + "回访", grid);
                Assert.Contains(name + "拜访", grid);
                Assert.Contains(name + "来访", grid);
            }
        }
    }
}
