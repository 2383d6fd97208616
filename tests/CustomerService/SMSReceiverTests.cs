/*
 * Adds SMS receivers through the SMSReceiverAdd dialog, checks them on SMSReceiverList and
 * MailReceiverList, then deletes them, all with one logged-in client. The contact, query and row
 * helpers are the static members of MailReceiverTests. A customer name unique to the run makes the
 * saved query find only the four contacts made here.
 */
using System;
using System.Collections.Generic;
using Lorrolio.CRMS.Tests.CustomerResource;
using Xunit;
using static Lorrolio.CRMS.Tests.CustomerService.MailReceiverTests;

namespace Lorrolio.CRMS.Tests.CustomerService
{
    /// <summary>
    /// The SMS receivers (SMSReceiverList with its SMSReceiverAdd dialog): contacts with a mobile found by a
    /// saved group-send query are added with their mobile, listed apart from the mail receivers and deleted, over HTTP.
    /// </summary>
    [Collection("site")]
    public class SMSReceiverTests
    {
        private const string List = "CustomerService/SMSReceiverList.aspx";
        private readonly SiteFixture site;

        public SMSReceiverTests(SiteFixture site)
        {
            this.site = site;
        }

        [Fact]
        public void Receivers_AreAddedWithTheirMobileListedAndDeleted()
        {
            string cust = "短信客户" + Guid.NewGuid().ToString("N").Substring(0, 6);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                string key = CreateCustomerTests.NewCustomer(client, cust, "0755-0");
                // The third contact differs from the second only in its last argument, "0,1" for
                // "1,1", and the fourth only in a null mobile; both end up disabled. The first has
                // a null mail and "0,1" as its fifth argument, yet stays enabled.
                NewContact(key, "赵短信", null, "13900000001", "0,1", "1,1");
                NewContact(key, "钱短信", "qian@example.com", "13900000002", "1,1", "1,1");
                NewContact(key, "孙拒收", "sun@example.com", "13900000003", "1,1", "0,1");
                NewContact(key, "周无号", "zhou@example.com", null, "1,1", "1,1");
                string query = SaveQuery(client, cust);
                Search(client, "CustomerService/SMSReceiverAdd.aspx", query);
                // what counts is the mobile and the SMS flag, not the mail
                Assert.Contains("disabled", CheckBox(Row(client.Html, "gvCustList", "孙拒收")));
                Assert.Contains("disabled", CheckBox(Row(client.Html, "gvCustList", "周无号")));
                string zhao = CheckBox(Row(client.Html, "gvCustList", "赵短信"));
                string qian = CheckBox(Row(client.Html, "gvCustList", "钱短信"));
                Assert.DoesNotContain("disabled", zhao);
                // drpAllSearch is posted again with the query so that the postback keeps the same
                // search. Only the two enabled contacts are checked, and CloseWindow() in the
                // answer marks the dialog as done.
                client.Post(new Dictionary<string, string> { { "drpAllSearch", query }, { Name(zhao), "on" }, { Name(qian), "on" }, { "btnOK", "x" } });
                Assert.Contains("CloseWindow()", client.Html);

                client.Get(List);
                Assert.Contains("13900000001", Row(client.Html, "gvReceiverList", "赵短信"));
                Assert.Contains("13900000002", Row(client.Html, "gvReceiverList", "钱短信"));
                client.Get("CustomerService/MailReceiverList.aspx");
                // A receiver added here must not show in the mail receiver list.
                Assert.Null(Row(client.Html, "gvReceiverList", "赵短信"));

                client.Get(List);
                client.Post(new Dictionary<string, string> { { Name(CheckBox(Row(client.Html, "gvReceiverList", "赵短信"))), "on" }, { "btnDelete", "x" } });
                Assert.Null(Row(client.Html, "gvReceiverList", "赵短信"));
                Assert.NotNull(Row(client.Html, "gvReceiverList", "钱短信"));
                // btnDeleteAll is posted with no box checked and still removes the receiver that
                // is left.
                client.Post(new Dictionary<string, string> { { "btnDeleteAll", "x" } });
                Assert.Null(Row(client.Html, "gvReceiverList", "钱短信"));
            }
        }
    }
}
