/*
 * Sends mail to a customer's contact through the SendMail page and checks where it ends up.
 * SendMailHost runs the mail servers the site sends through, and it reports what arrived. The
 * first test checks the delivered mail, the MAIL_RECORD row and the Email and EmailRelation rows
 * linking the customer and contact. The second test disables the mail settings and then calls
 * UseMailServer again.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Tests.SendMail;
using Xunit;

namespace Lorrolio.CRMS.Tests.CustomerResource
{
    /// <summary>
    /// A mail to a customer's contact (SendMail, through the company mail server): sent, kept among the mail records
    /// and in the customer's mails with the contact; the code's message without a mail server, over HTTP.
    /// </summary>
    [Collection("site")]
    public class SendMailToContactTests
    {
        private static readonly SqlHelper db = SqlHelper.GetInstance();
        private readonly SiteFixture site;

        public SendMailToContactTests(SiteFixture site)
        {
            this.site = site;
        }

        /// <summary>SendMail as a contact's page opens it (it fills the address, the name and the contact); the message shown.</summary>
        internal static string Send(WebFormsClient client, string address, string contact, string subject)
        {
            // Opens the page without the contact's query, then posts the hidden address and
            // contact key the contact's page would have filled.
            client.Get("CustomerResource/SendMail.aspx");
            client.Post(new Dictionary<string, string> { { "hfd_email", address }, { "hfCCMKey", contact }, { "txtMailPerson", "李先生" },
                { "txtPerson", subject }, { "txtSMSContent", subject + "的内容" }, { "btnSend", "发送" } });
            // The message is the text of Label1 up to its first tag.
            return Regex.Match(client.Html, "id=\"Label1\"[^>]*>([^<]*)").Groups[1].Value;
        }

        [Fact]
        public void SendMail_MailsTheContactAndKeepsTheMail()
        {
            SendMailHost.RunServers();
            SendMailHost.UseMailServer(2525);
            string name = "邮" + Guid.NewGuid().ToString("N").Substring(0, 8);
            // The address uses only the Guid part of the name, so it has no non-ASCII characters.
            string address = name.Substring(1) + "@example.com";
            string cust = CustomerContactTests.NewCustomer(name), li;
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                li = CustomerContactTests.SaveNew(client, cust, new Dictionary<string, string> { { "txtName", name + "李" }, { "rblSex", "1" } });
                Assert.Equal("邮件已发送！", Send(client, address, li, name + "主题"));
            }
            // The mail reached the address, matched by the subject's Guid part.
            Assert.Contains(SendMailHost.MailsTo(address), m => m.Subject.Contains(name.Substring(1)));
            // The send is recorded with status 1 under the subject.
            Assert.Equal(1, Convert.ToInt32(db.ExecuteScalar("SELECT MAIL_STATUS_CD FROM MAIL_RECORD WHERE MAIL_SUBJECT = N'" + name + "主题'")));
            // Exactly one saved mail links the subject to the address, the customer and the
            // contact key SaveNew returned.
            Assert.Equal(1, Convert.ToInt32(db.ExecuteScalar("SELECT COUNT(*) FROM Email E JOIN EmailRelation R ON R.ER_Email_Key = E.Email_Key WHERE E.Email_Subject = N'"
                + name + "主题' AND R.ER_EmailAddress = '" + address + "' AND R.ER_Cust_Key = '" + cust + "' AND R.ER_CustCCM_Key = '" + li + "'")));
        }

        [Fact]
        public void SendMail_WithoutAMailServer_GivesTheCodesMessage()
        {
            // Disables every row of Mail_Setting.
            db.ExecuteNonquery("UPDATE Mail_Setting SET ENABLE = 0");
            try
            {
                using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
                {
                    // Without an enabled setting, the page gives the code's message and writes no
                    // mail record.
                    Assert.Equal("尚未设定发信邮箱！", Send(client, "nobody@example.com", "", "无邮箱"));
                }
                Assert.Equal(0, Convert.ToInt32(db.ExecuteScalar("SELECT COUNT(*) FROM MAIL_RECORD WHERE MAIL_SUBJECT = N'无邮箱'")));
            }
            finally
            {
                // Runs UseMailServer with the same argument as the first test, even when an assert
                // above fails.
                SendMailHost.UseMailServer(2525);
            }
        }
    }
}
