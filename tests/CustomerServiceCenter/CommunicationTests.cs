using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Net;
using System.Text.RegularExpressions;
using Lorrolio.CRMS.Common;
using Xunit;

namespace Lorrolio.CRMS.Tests.CustomerServiceCenter
{
    /// <summary>
    /// 014's customer communications: the list with its filters, the new-communication dialog, the
    /// detail dialog that edits one, and deleting the user's own records. The customer is entered
    /// as a row (no customer screen is in the build yet).
    /// </summary>
    [Collection("site")]
    public class CommunicationTests
    {
        private const string List = "CustomerServiceCenter/Communication/Communication.aspx";
        private static readonly SqlHelper db = SqlHelper.GetInstance();
        private readonly SiteFixture site;

        public CommunicationTests(SiteFixture site)
        {
            this.site = site;
        }

        private static string NewCustomer()
        {
            string key = "TC" + Guid.NewGuid().ToString("N").Substring(0, 14);
            db.ExecuteNonqueryWithParam("INSERT INTO CUST (CUST_KEY, CUS_NM_LINE, CUS_TYP_CD, CUS_ADDR_LINE1) VALUES (@k, @n, 2, N'深圳市')",
                new SqlParameter("@k", key), new SqlParameter("@n", "客户" + key));
            return key;
        }

        /// <summary>The new-communication dialog as the customer's service page opens it (with CustKey).</summary>
        private static void Create(WebFormsClient client, string custKey, string method, bool followUp, string content)
        {
            client.Get("CustomerServiceCenter/Communication/NewCommunication.aspx?Action=ADD&CustKey=" + custKey);
            Assert.Contains("value=\"客户" + custKey + "\"", client.Html);
            Dictionary<string, string> form = new Dictionary<string, string> { { "ddlOfferMeth", method }, { "txtContent", content }, { "txtResult", content + "的结果" }, { "btnSave", "保存" } };
            if (followUp) form["chkIsFollowup"] = "on";
            client.Post(form);
            Assert.Contains("window.close();", client.Html);
        }

        /// <summary>The list filtered by the customer's name: the data rows' cells as text.</summary>
        private static List<string> Search(WebFormsClient client, string custKey, string requestAnswer)
        {
            client.Get(List);
            client.Post(new Dictionary<string, string> { { "txtCustName", "客户" + custKey }, { "ddlRequestAnswer", requestAnswer }, { "btnQuery", "查询" } });
            List<string> rows = new List<string>();
            foreach (Match row in Regex.Matches(client.Html, "<tr>(.*?)</tr>", RegexOptions.Singleline))
                if (row.Value.Contains("chkSelect"))
                    rows.Add(Regex.Replace(Regex.Replace(row.Groups[1].Value, "<[^>]*>", "|"), "\\s+", ""));
            return rows;
        }

        [Fact]
        public void NewCommunicationsAreListedByCustomerAndFollowUp()
        {
            string cust = NewCustomer();
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                client.Get(List);
                Assert.Contains("linkPath=CustomerServiceCenter/Communication/NewCommunication.aspx&amp;Action=ADD", client.Html);
                Create(client, cust, "2", true, "询问交货期");
                Create(client, cust, "1", false, "确认付款");

                List<string> rows = Search(client, cust, "");
                Assert.Equal(2, rows.Count);
                // Newest first: method, follow-up, creator, content and result.
                Assert.Contains("|电话||否|", rows[0]);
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
            string cust = NewCustomer();
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                Create(client, cust, "2", false, "初次沟通");
                Search(client, cust, "");
                string edit = WebUtility.HtmlDecode(Regex.Match(client.Html, "linkPath=(CustomerServiceCenter/Communication/CommunicationDetail.aspx&amp;sKey=[^&]*&amp;Enabled=True)").Groups[1].Value).Replace(".aspx&", ".aspx?");
                string key = Regex.Match(edit, "sKey=([^&]*)").Groups[1].Value;

                client.Get(edit);
                Assert.Contains("<option selected=\"selected\" value=\"2\">邮件</option>", client.Html);
                client.Post(new Dictionary<string, string> { { "txtContent", "再次沟通" }, { "chkIsFollowup", "on" }, { "btnSave", "保存" } });
                Assert.Contains("window.close();", client.Html);
                List<string> rows = Search(client, cust, "");
                Assert.Contains("|" + key + "|", rows[0]);
                Assert.Contains("|邮件||是|", rows[0]);
                Assert.Contains("|再次沟通|", rows[0]);

                client.Post(new Dictionary<string, string> { { "gvList$ctl02$chkSelect", "on" }, { "btnDelete", "删除" } });
                Assert.Contains("alert('客户沟通(" + key + ")删除成功!')", client.Html);
                Assert.Empty(Search(client, cust, ""));
            }
        }

        [Fact]
        public void OnlyTheCreatorsOwnRecordsCanBeEditedOrDeleted()
        {
            string cust = NewCustomer();
            db.ExecuteNonqueryWithParam("INSERT INTO CUST_COMMUNICATION (CCMM_KEY, CCMM_CUST_KEY, CCMM_METHOD_CD, CCMM_ISFOLLOWUP, CCMM_CONTENT, CCMM_CREATE_BY, CCMM_CREATE_DT) VALUES (@k, @c, 1, 0, N'他人的记录', N'other', GETDATE())",
                new SqlParameter("@k", "X" + cust.Substring(2)), new SqlParameter("@c", cust));
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                Search(client, cust, "");
                Assert.Matches("<input id=\"gvList_ctl02_chkSelect\" type=\"checkbox\" name=\"gvList\\$ctl02\\$chkSelect\" disabled=\"disabled\"", client.Html);
                Assert.Matches("name=\"gvList\\$ctl02\\$ibtnEdit\"[^>]*aspNetDisabled[^>]*disedit.png", client.Html);
                // Delete with nothing checked: the code's warning.
                client.Post(new Dictionary<string, string> { { "btnDelete", "删除" } });
                Assert.Contains("alert('删除警告')", client.Html);
            }
        }
    }
}
