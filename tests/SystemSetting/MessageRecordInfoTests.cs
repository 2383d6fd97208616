/*
 * Writes a mail record straight into MAIL_RECORD and sends an SMS through the customer-resource
 * SMS helper, then opens both in MessageRecordInfo in view mode. The mail is found on EmailRecord
 * by its random subject, and that grid gives the linkPath to the info page. The SMS id is read
 * from SMS_RECORD by its content. The random eight-character tag keeps these rows apart from those
 * of earlier runs, since nothing is deleted.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Lorrolio.CRMS.Common;
using Xunit;

namespace Lorrolio.CRMS.Tests.SystemSetting
{
    /// <summary>
    /// A sent mail (found in EmailRecord) and a sent SMS shown in SystemSetting/MessageRecordInfo, with the mail's attachments by file name.
    /// The SMS is sent on SendSMS; the mail record with its attachment list stands as the mail service writes it.
    /// </summary>
    [Collection("site")]
    public class MessageRecordInfoTests
    {
        private static readonly SqlHelper db = SqlHelper.GetInstance();
        private readonly SiteFixture site;

        public MessageRecordInfoTests(SiteFixture site)
        {
            this.site = site;
        }

        [Fact]
        public void AMailAndAnSmsAreShown()
        {
            string subject = "MR-" + Guid.NewGuid().ToString("N").Substring(0, 8);
            // MAIL_ATTACHMENT_LIST holds full paths joined by semicolons. The info page is
            // expected to show only the file names, each followed by <br/>.
            db.ExecuteNonquery("INSERT INTO MAIL_RECORD (MAIL_SUBJECT, MAIL_CONTENT, MAIL_TO, MAIL_CREATEBY, MAIL_DT, MAIL_ATTACHMENT_IS, MAIL_ATTACHMENT_LIST, MAIL_STATUS_CD) VALUES "
                + "(N'" + subject + "', N'邮件正文', N'a@example.com', N'1', GETDATE(), 1, N'C:\\files\\报价.xls;C:\\files\\合同.doc', 1)");
            // Both SendMail host calls come before Send, which must return the success text.
            SendMail.SendMailHost.RunServers();
            SendMail.SendMailHost.UseSmsAccount();
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                Assert.Equal("发送成功！", CustomerResource.SmsRecordTests.Send(client, "13900000000", "", "短信正文" + subject));   // sent on SendSMS
                int sms = Convert.ToInt32(db.ExecuteScalar("SELECT SMS_ID FROM SMS_RECORD WHERE SMS_CONTENT = N'短信正文" + subject + "'"));
                client.Get("SystemSetting/EmailRecord.aspx?modelType=pb");
                client.Post(new Dictionary<string, string> { { "txtStartDT", "2000-01-01" }, { "txtEndDT", "2099-01-01" }, { "txtSubject", subject }, { "ddlStatus", "" }, { "btSearch", "查询" } });
                // The link is taken HTML-encoded from the grid, so group 1 still holds &amp;
                // separators.
                string link = Regex.Match(client.Html, "linkPath=(SystemSetting/MessageRecordInfo.aspx&amp;op=view&amp;reqKey=\\d+&amp;mType=mail)").Groups[1].Value;
                Assert.NotEmpty(link);
                // Rebuilds a fetchable URL. The &amp; right after the page name becomes ? and the
                // rest become &, e.g. MessageRecordInfo.aspx&amp;op=view&amp;reqKey=5 turns into
                // MessageRecordInfo.aspx?op=view&reqKey=5.
                client.Get(link.Replace("MessageRecordInfo.aspx&amp;", "MessageRecordInfo.aspx?").Replace("&amp;", "&"));
                Assert.Contains("value=\"" + subject + "\"", client.Html);
                Assert.Matches(">\\s*邮件正文</textarea>", client.Html);
                Assert.Contains("报价.xls<br/>合同.doc<br/>", client.Html);

                client.Get("SystemSetting/MessageRecordInfo.aspx?op=view&reqKey=" + sms + "&mType=sms");
                Assert.Contains("value=\"13900000000\"", client.Html);
                Assert.Matches(">\\s*短信正文" + subject + "</textarea>", client.Html);
                // The SMS view has no title box; only the mail view shows a subject.
                Assert.DoesNotContain("id=\"txtTitle\"", client.Html);
            }
        }
    }
}
