/*
 * Checks the mail receiver list and its add dialog over HTTP. The test also holds the shared
 * helpers that the group mail tests import with using static. NewContact stores a contact through
 * the contact form, and SaveQuery saves a module 3 query for a customer's contacts and returns its
 * id. Search opens a page filtered by that query, and Row, CheckBox and Name pick a grid row, its
 * chkSelect input and that input's name. The main test adds receivers one at a time and then all
 * at once, and deletes them one at a time and then all at once.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text.RegularExpressions;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Tests.CustomerResource;
using Xunit;

namespace Lorrolio.CRMS.Tests.CustomerService
{
    /// <summary>
    /// The mail receivers (MailReceiverList with its MailReceiverAdd dialog): contacts found by a saved
    /// group-send query (module 3) are added, listed, deleted one by one and all at once, over HTTP.
    /// </summary>
    [Collection("site")]
    public class MailReceiverTests
    {
        private const string List = "CustomerService/MailReceiverList.aspx";
        private const string Add = "CustomerService/MailReceiverAdd.aspx";
        private static readonly SqlHelper db = SqlHelper.GetInstance();
        private readonly SiteFixture site;

        public MailReceiverTests(SiteFixture site)
        {
            this.site = site;
        }

        /// <summary>A contact of the customer entered on the contact form with his mail and mobile and what he accepts
        /// ("1,1" both: the boxes 群发 and 提醒 of 接收邮件/接收短信 ticked).</summary>
        internal static void NewContact(string custKey, string name, string email, string mobile, string acceptEmail, string acceptSms)
        {
            // A null mail or mobile is posted as an empty field.
            Dictionary<string, string> fields = new Dictionary<string, string> { { "txtName", name }, { "txtContactTel", "0755-0" }, { "txtEmail", email ?? "" }, { "txtMobile", mobile ?? "" } };
            // Each flag list is split on commas, for example "0,1", into one entry per box.
            string[] mail = acceptEmail.Split(','), sms = acceptSms.Split(',');
            // The loop runs over the mail flags and reads the SMS flags at the same index, so
            // acceptSms needs at least as many entries as acceptEmail.
            for (int i = 0; i < mail.Length; i++)
            {
                // Box i is posted with the value i + 1; for "0,1" only cbl_email$1 is sent, with
                // the value "2".
                if (mail[i] == "1") fields["cbl_email$" + i] = (i + 1).ToString();
                if (sms[i] == "1") fields["cbl_sms$" + i] = (i + 1).ToString();
            }
            // The contact is saved through a separate HttpClient login, not the caller's
            // WebFormsClient.
            using (HttpClient http = ContactsInfoTests.LoggedIn())
            {
                // CloseWindow() in the response marks a saved contact.
                Assert.Contains("CloseWindow()", ContactsInfoTests.Save(http, "CustomerResource/ContactsInfo.aspx?op=new&custkey=" + custKey, fields, "", new byte[0]));
            }
        }

        /// <summary>Saves a group-send query (AdvancedCustomSearch, module 3) for the contacts (send object 2) of customers named like the given name; returns its id.</summary>
        internal static string SaveQuery(WebFormsClient client, string custName)
        {
            // The random name makes the query findable by name afterwards.
            string name = "收" + Guid.NewGuid().ToString("N").Substring(0, 8);
            client.Get("CustomerResource/AdvancedCustomSearch.aspx?ModuleID=3");
            Dictionary<string, string> form = new Dictionary<string, string> { { "txtSearchName", name }, { "btnSave", "保存" },
                { "AdvancedSearchControl1$txtValue0", "2" }, { "AdvancedSearchControl1$txtValue1", custName } };
            // Columns 0 to 4 are all ticked for display.
            for (int i = 0; i < 5; i++)
            {
                form["AdvancedSearchControl1$chkDisplay" + i] = "on";
            }
            client.Post(form);
            Assert.Contains("保存成功！", client.Html);
            // The id is read from USER_QUERY by module and name; MAX picks one id, and a missing
            // row gives an empty string.
            return Convert.ToString(db.ExecuteScalar("SELECT MAX(UQ_QueryID) FROM USER_QUERY WHERE UQ_ModuleID = 3 AND UQ_QueryName = N'" + name + "'"));
        }

        /// <summary>The grid row (tr) that shows the text.</summary>
        internal static string Row(string html, string grid, string text)
        {
            // The lazy match stops at the first closing table tag; if the grid is missing, the
            // loop finds no rows.
            Match table = Regex.Match(html, "<table[^>]*id=\"" + grid + "\".*?</table>", RegexOptions.Singleline);
            foreach (Match row in Regex.Matches(table.Value, "<tr.*?</tr>", RegexOptions.Singleline))
            {
                // Returns the first row whose HTML contains the text; null means no row shows it,
                // which the tests check with Assert.Null.
                if (row.Value.Contains(text)) return row.Value;
            }
            return null;
        }

        internal static string CheckBox(string row)
        {
            // Returns the whole input tag, not just the name, so callers can look for disabled in
            // it; a null row throws here.
            return Regex.Match(row, "<input[^>]*name=\"([^\"]*chkSelect)\"[^>]*>").Value;
        }

        internal static string Name(string input)
        {
            return Regex.Match(input, "name=\"([^\"]*)\"").Groups[1].Value;
        }

        /// <summary>Opens the add dialog on the saved query.</summary>
        internal static void Search(WebFormsClient client, string page, string queryId)
        {
            client.Get(page);
            // Posts the drop-down's own postback with the query id, which filters the grid on that
            // page.
            client.Post(new Dictionary<string, string> { { "drpAllSearch", queryId }, { "__EVENTTARGET", "drpAllSearch" } });
        }

        [Fact]
        public void Receivers_AreAddedFromTheQueryListedAndDeleted()
        {
            string cust = "邮件客户" + Guid.NewGuid().ToString("N").Substring(0, 6);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                string key = CreateCustomerTests.NewCustomer(client, cust, "0755-0");
                NewContact(key, "张邮件", "zhang@example.com", "13800000001", "1,1", "1,1");
                NewContact(key, "李拒收", "li@example.com", "13800000002", "0,1", "1,1");
                NewContact(key, "王无址", null, null, "1,1", "1,1");
                string query = SaveQuery(client, cust);

                Search(client, Add, query);
                // a contact who refuses group mail, or has no address, cannot be ticked
                Assert.Contains("disabled", CheckBox(Row(client.Html, "gvCustList", "李拒收")));
                Assert.Contains("disabled", CheckBox(Row(client.Html, "gvCustList", "王无址")));
                Assert.Contains("否", Row(client.Html, "gvCustList", "李拒收"));
                string zhang = CheckBox(Row(client.Html, "gvCustList", "张邮件"));
                Assert.DoesNotContain("disabled", zhang);
                // Only one contact's box is ticked before btnOK, and CloseWindow() confirms the
                // dialog finished.
                client.Post(new Dictionary<string, string> { { "drpAllSearch", query }, { Name(zhang), "on" }, { "btnOK", "x" } });
                Assert.Contains("CloseWindow()", client.Html);

                client.Get(List);
                Assert.Contains("zhang@example.com", Row(client.Html, "gvReceiverList", "张邮件"));
                // The refusing contact was not added by the single pick.
                Assert.Null(Row(client.Html, "gvReceiverList", "李拒收"));

                // "add all" takes every found contact with an address, the one already there once
                Search(client, Add, query);
                client.Post(new Dictionary<string, string> { { "drpAllSearch", query }, { "btnAll", "x" } });
                client.Get(List);
                // "Add all" also takes the contact who refuses group mail.
                Assert.NotNull(Row(client.Html, "gvReceiverList", "李拒收"));
                Assert.Null(Row(client.Html, "gvReceiverList", "王无址"));
                // Exactly one receiver row of type 1 exists for the contact added twice, so "add
                // all" did not duplicate it.
                Assert.Equal(1, Convert.ToInt32(db.ExecuteScalar("SELECT COUNT(*) FROM RECEIVER WHERE RCV_TYPE = 1 AND RCV_CCM_NAME = N'张邮件' AND RCV_CUST_KEY = '" + key + "'")));

                // The post goes to the receiver list just loaded, so the rows come from
                // gvReceiverList.
                client.Post(new Dictionary<string, string> { { Name(CheckBox(Row(client.Html, "gvReceiverList", "张邮件"))), "on" }, { "btnDelete", "x" } });
                Assert.Null(Row(client.Html, "gvReceiverList", "张邮件"));
                Assert.NotNull(Row(client.Html, "gvReceiverList", "李拒收"));

                client.Post(new Dictionary<string, string> { { "btnDeleteAll", "x" } });
                Assert.Null(Row(client.Html, "gvReceiverList", "李拒收"));
                // Once the list is empty, the "delete all" button is rendered disabled.
                Assert.Contains("disabled", Regex.Match(client.Html, "<input[^>]*name=\"btnDeleteAll\"[^>]*>").Value);
            }
        }

        [Fact]
        public void Receivers_AddAllWithoutAQueryAddsNobody()
        {
            string cust = "邮件客户" + Guid.NewGuid().ToString("N").Substring(0, 6);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                string key = CreateCustomerTests.NewCustomer(client, cust, "0755-0");
                // Prefix of the controls inside the personal info user control on the content
                // page.
                const string Uc = "ctl00$ContentPlaceHolder1$CustPersonalInfo1$";
                client.Get("CustomerResource/CustomerManage/PersonalInfoNew.aspx?CustKey=" + key + "&Status=EDIT");
                // Gives the customer itself an address made from its key before "add all" runs.
                client.Post(new Dictionary<string, string> { { Uc + "txtEmail", key + "@crm.cn" }, { Uc + "btnSave", "x" } });
                client.Get(Add);
                // btnAll is posted with no query chosen.
                client.Post(new Dictionary<string, string> { { "btnAll", "x" } });
                Assert.Contains("CloseWindow()", client.Html);
                // No receiver was stored for the customer, even though it has an address.
                Assert.Equal(0, Convert.ToInt32(db.ExecuteScalar("SELECT COUNT(*) FROM RECEIVER WHERE RCV_CUST_KEY = '" + key + "'")));
            }
        }
    }
}
