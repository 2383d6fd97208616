/*
 * Enters customer communications in the new-communication dialog and checks them in the list. One
 * is edited in the detail dialog and then deleted, and another user's record is shown to be
 * locked. Create and Search each load their own page before posting, so they can follow any other
 * step. Search turns each data row into one string of cell texts, which the asserts match piece by
 * piece.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Text.RegularExpressions;
using Lorrolio.CRMS.Tests.SystemSetting;
using Xunit;

namespace Lorrolio.CRMS.Tests.CustomerServiceCenter
{
    /// <summary>
    /// The customer communications: the list with its filters, the new-communication dialog, the
    /// detail dialog that edits one, and deleting the user's own records. The customer is entered
    /// on the new-customer screen.
    /// </summary>
    [Collection("site")]
    public class CommunicationTests
    {
        private const string List = "CustomerServiceCenter/Communication/Communication.aspx";
        private readonly SiteFixture site;

        public CommunicationTests(SiteFixture site)
        {
            this.site = site;
        }

        /// <summary>The new-communication dialog as the customer's service page opens it (with CustKey).</summary>
        private static void Create(WebFormsClient client, string custKey, string method, bool followUp, string content)
        {
            client.Get("CustomerServiceCenter/Communication/NewCommunication.aspx?Action=ADD&CustKey=" + custKey);
            // The dialog must show the customer's name, 客户 followed by the key, which is also the
            // name Search filters by.
            Assert.Contains("value=\"客户" + custKey + "\"", client.Html);
            Dictionary<string, string> form = new Dictionary<string, string> { { "ddlOfferMeth", method }, { "txtContent", content }, { "txtResult", content + "的结果" }, { "btnSave", "保存" } };
            // A checkbox goes into the post only when checked, as a browser sends it, so leaving
            // the key out records no follow-up.
            if (followUp) form["chkIsFollowup"] = "on";
            client.Post(form);
            Assert.Contains("window.close();", client.Html);
        }

        /// <summary>The list filtered by the customer's name: the data rows' cells as text.</summary>
        private static List<string> Search(WebFormsClient client, string custKey, string requestAnswer)
        {
            client.Get(List);
            // An empty ddlRequestAnswer lists all of the customer's records; "1" lists only those
            // marked for follow-up.
            client.Post(new Dictionary<string, string> { { "txtCustName", "客户" + custKey }, { "ddlRequestAnswer", requestAnswer }, { "btnQuery", "查询" } });
            List<string> rows = new List<string>();
            // Only rows whose opening tag is a bare <tr> are read, and only those holding a
            // chkSelect box count as data. Every tag becomes a bar and all whitespace goes, so
            // <td>电话</td><td>否</td> turns into |电话||否|.
            foreach (Match row in Regex.Matches(client.Html, "<tr>(.*?)</tr>", RegexOptions.Singleline))
                if (row.Value.Contains("chkSelect"))
                    rows.Add(Regex.Replace(Regex.Replace(row.Groups[1].Value, "<[^>]*>", "|"), "\\s+", ""));
            return rows;
        }

        [Fact]
        public void NewCommunicationsAreListedByCustomerAndFollowUp()
        {
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                string cust = ConsultationTests.NewCustomer(client);
                client.Get(List);
                Assert.Contains("linkPath=CustomerServiceCenter/Communication/NewCommunication.aspx&amp;Action=ADD", client.Html);
                Create(client, cust, "2", true, "询问交货期");
                Create(client, cust, "1", false, "确认付款");

                List<string> rows = Search(client, cust, "");
                Assert.Equal(2, rows.Count);
                // Newest first: method, follow-up, creator, content and result.
                Assert.Contains("|电话||否|", rows[0]);
                // The record made second comes first: method "1" reads 电话 with follow-up 否, while
                // method "2" in rows[1] reads 邮件 with 是.
                Assert.Contains("|admin||确认付款||确认付款的结果|", rows[0]);
                Assert.Contains("|邮件||是|", rows[1]);
                Assert.Contains("|询问交货期|", rows[1]);

                rows = Search(client, cust, "1");
                Assert.Single(rows);
                Assert.Contains("|询问交货期|", rows[0]);
            }
        }

        [Fact]
        public void TheDetailDialogEditsACommunicationAndTheListDeletesIt()
        {
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                string cust = ConsultationTests.NewCustomer(client);
                Create(client, cust, "2", false, "初次沟通");
                Search(client, cust, "");
                // The list writes the edit link HTML-encoded inside a linkPath argument. Decoding
                // it and turning the first & after .aspx into ? gives a URL, so
                // …aspx&amp;sKey=K&amp;Enabled=True becomes …aspx?sKey=K&Enabled=True.
                string edit = WebUtility.HtmlDecode(Regex.Match(client.Html, "linkPath=(CustomerServiceCenter/Communication/CommunicationDetail.aspx&amp;sKey=[^&]*&amp;Enabled=True)").Groups[1].Value).Replace(".aspx&", ".aspx?");
                string key = Regex.Match(edit, "sKey=([^&]*)").Groups[1].Value;

                client.Get(edit);
                Assert.Contains("<option selected=\"selected\" value=\"2\">邮件</option>", client.Html);
                // The method is not posted, yet the list below still shows 邮件.
                client.Post(new Dictionary<string, string> { { "txtContent", "再次沟通" }, { "chkIsFollowup", "on" }, { "btnSave", "保存" } });
                Assert.Contains("window.close();", client.Html);
                List<string> rows = Search(client, cust, "");
                Assert.Contains("|" + key + "|", rows[0]);
                Assert.Contains("|邮件||是|", rows[0]);
                Assert.Contains("|再次沟通|", rows[0]);

                // gvList$ctl02 names the grid's first data row, here the only one.
                client.Post(new Dictionary<string, string> { { "gvList$ctl02$chkSelect", "on" }, { "btnDelete", "删除" } });
                Assert.Contains("alert('客户沟通(" + key + ")删除成功!')", client.Html);
                Assert.Empty(Search(client, cust, ""));
            }
        }

        [Fact]
        public void OnlyTheCreatorsOwnRecordsCanBeEditedOrDeleted()
        {
            string cust;
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
                cust = ConsultationTests.NewCustomer(client);
            // Another user's record, entered by him in the dialog.
            GroupRightsTests.AsUserWith(site.BaseUrl, new Dictionary<int, string>(), (user, login) => Create(user, cust, "1", false, "他人的记录"));
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                Search(client, cust, "");
                // For the admin, the other user's row has its checkbox disabled and its edit
                // button greyed as disedit.png.
                Assert.Matches("<input id=\"gvList_ctl02_chkSelect\" type=\"checkbox\" name=\"gvList\\$ctl02\\$chkSelect\" disabled=\"disabled\"", client.Html);
                Assert.Matches("name=\"gvList\\$ctl02\\$ibtnEdit\"[^>]*aspNetDisabled[^>]*disedit.png", client.Html);
                // Delete with nothing checked: the code's warning.
                client.Post(new Dictionary<string, string> { { "btnDelete", "删除" } });
                Assert.Contains("alert('删除警告')", client.Html);
            }
        }
    }
}
