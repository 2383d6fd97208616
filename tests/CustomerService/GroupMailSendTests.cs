/*
 * Checks the group mail page over HTTP. The test creates a customer with three contacts, two of
 * which accept group mail and one of which refuses it. It saves a group-send query for that
 * customer and opens the page on it. Then it posts in order: a send with nobody ticked, a postback
 * of the header box that ticks everyone, and a send with everyone ticked. The chosen addresses are
 * read from the hidden txt_Keeping_email field, and the result message from lbl_msg.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Tests.CustomerResource;
using Xunit;
using static Lorrolio.CRMS.Tests.CustomerService.MailReceiverTests;

namespace Lorrolio.CRMS.Tests.CustomerService
{
    /// <summary>
    /// The group mail (GroupMailSend): the contacts found by a saved group-send query are all chosen (those who
    /// refuse group mail left out) and the mail is sent; the unregistered install may not store a group mail, over HTTP.
    /// </summary>
    [Collection("site")]
    public class GroupMailSendTests
    {
        private const string Page = "CustomerService/GroupMailSend.aspx";
        private const string CheckAll = "gvCustList$ctl01$chkHeader_all";
        private static readonly SqlHelper db = SqlHelper.GetInstance();
        private readonly SiteFixture site;

        public GroupMailSendTests(SiteFixture site)
        {
            this.site = site;
        }

        private static string Message(string html)
        {
            // Returns the text of lbl_msg, or an empty string when the span is absent.
            return Regex.Match(html, "<span id=\"lbl_msg\">(.*?)</span>").Groups[1].Value;
        }

        [Fact]
        public void GroupMail_ChoosesTheAcceptingContactsAndIsRefusedToTheUnregisteredInstall()
        {
            string cust = "群发客户" + Guid.NewGuid().ToString("N").Substring(0, 6);
            // Adds an enabled mail setting only when none exists, so the send always has one to
            // use; an enabled row that is already there is left as it is.
            if (Convert.ToInt32(db.ExecuteScalar("SELECT COUNT(*) FROM Mail_Setting WHERE ENABLE = 1")) == 0)
            {
                db.ExecuteNonquery("INSERT INTO Mail_Setting (MAILINFO_KEY, HOST, PORT, ENABLE, REPLYADDRESS) VALUES ('GROUPMAIL_TEST', '127.0.0.1', 2525, 1, 'crm@example.com')");
            }
            string subject = "问候" + Guid.NewGuid().ToString("N").Substring(0, 6);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                string key = CreateCustomerTests.NewCustomer(client, cust, "0755-0");
                NewContact(key, "张群发", "zhang@example.com", null, "1,1", "1,1");
                NewContact(key, "李拒收", "li@example.com", null, "0,1", "1,1");
                NewContact(key, "王群发", "wang@example.com", null, "1,1", "1,1");
                string query = SaveQuery(client, cust);
                Search(client, Page, query);
                // nobody chosen yet: nothing is sent
                client.Post(new Dictionary<string, string> { { "drpAllSearch", query }, { "txtTitle", subject }, { "txtSMSContent", "你好" }, { "btn_SendEmail_sub", "x" } });
                // An empty message shows that the send did nothing.
                Assert.Equal("", Message(client.Html));

                // Posting the header box as its own event target ticks every row on the server
                // side.
                client.Post(new Dictionary<string, string> { { "drpAllSearch", query }, { "__EVENTTARGET", CheckAll }, { CheckAll, "on" } });
                // txt_Keeping_email carries the chosen addresses between postbacks; the contact
                // who refuses group mail is not added to it.
                string chosen = Regex.Match(client.Html, "<input[^>]*name=\"txt_Keeping_email\"[^>]*value=\"([^\"]*)\"").Groups[1].Value;
                Assert.Contains("zhang@example.com", chosen);
                Assert.Contains("wang@example.com", chosen);
                Assert.DoesNotContain("li@example.com", chosen);

                client.Post(new Dictionary<string, string> { { "drpAllSearch", query }, { CheckAll, "on" }, { "txtTitle", subject }, { "txtSMSContent", "你好" }, { "btn_SendEmail_sub", "x" } });
                // The expected text is the message "SystemSetting_EmailRecipientGroup" in language
                // 2052, formatted with a count of 0.
                Assert.Equal(string.Format(MutiLanguageHelper.GetMutillanguage("SystemSetting_EmailRecipientGroup", 2052), 0), Message(client.Html));
                // The random subject restricts this count to this run, and no mail row may have
                // been stored.
                Assert.Equal(0, Convert.ToInt32(db.ExecuteScalar("SELECT COUNT(*) FROM Email WHERE Email_Subject = N'" + subject + "'")));
            }
        }
    }
}
