/*
 * Tests SendMail_Crm's timer methods by calling them directly on a SendMailHost, then reading what
 * the mail server, the SMS gateway, the database and the log file received. xUnit builds a new
 * instance per test, so each test runs the server script and points the company mail account at
 * port 2525 first. Memo reminders are set up through the site as a new user. Stored bulk mail,
 * birthday mail and scheduled SMS are written straight into their tables. Tests that change
 * SYS_INFO 24 or the mail port restore them in finally blocks.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Lorrolio.CRMS.Tests.SystemSetting;
using Xunit;

namespace Lorrolio.CRMS.Tests.SendMail
{
    /// <summary>
    /// SendMail_Crm through its service object RemaidMail: its timer methods mailFunc, SMSFunc
    /// and SpecialEmailSendTimer_Elapsed, on the SQL Server stand-in, the mail server on
    /// 127.0.0.1:2525 and the SMS gateway stand-in on 127.0.0.1:8025.
    /// </summary>
    [Collection("site")]
    public class SendMailServiceTests
    {
        private readonly SendMailHost host;
        private readonly SiteFixture site;

        public SendMailServiceTests(SiteFixture site)
        {
            this.site = site;
            host = new SendMailHost();
            SendMailHost.UseMailServer(2525);
        }

        /// <summary>A memo "Title KEY" ("Content KEY") that a new user (made on the group and employee screens, his address
        /// LOGIN@example.com, his mobile number given there when asked) enters on MemoInfo an hour ahead, reminded two hours
        /// before; returns his log-in and the memo's key.</summary>
        private string[] MemoToRemind(string key, string mobile = null)
        {
            string login = null;
            // The callback receives the new user's session and log-in. The log-in is captured so
            // the caller can derive the user's address and find the employee row.
            GroupRightsTests.AsUserWith(site.BaseUrl, new Dictionary<int, string> { { 50020, "11110000" } }, (user, l) =>
            {
                login = l;
                user.Get("Studio/MemoInfo.aspx?op=1");
                // The memo is due an hour from now and reminded two hours before, so its reminder
                // time is an hour past and due on the next pass.
                user.Post(new Dictionary<string, string> { { "txtTitle", "Title " + key }, { "txtMemoTime", DateTime.Now.AddHours(1).ToString("yyyy-MM-dd HH:mm") }, { "txtContent", "Content " + key },
                    { "chkRemind", "on" }, { "txtRemindValue", "2" }, { "drpRemindType", "2" }, { "btnSave", "x" } });
            });
            // The mobile number is set by the administrator on the employee screen, so the SMS
            // reminder has somewhere to go.
            if (mobile != null)
                using (WebFormsClient admin = WebFormsClient.LoggedIn(site.BaseUrl))
                {
                    admin.Get("SystemSetting/EmployeeInfo.aspx?op=2&empNo=" + SendMailHost.Scalar("SELECT EMP_EMP_NO FROM EMPLOYEE WHERE EMP_NAME = @p0", "员工" + login));
                    admin.Post(new Dictionary<string, string> { { "txtMobile", mobile }, { "txtPassword", "pw1" }, { "txtConfirmPassword", "pw1" },
                        { "ddlDept$hfdeptid", "1" }, { "ddlDept$divshow", "总公司" }, { "btnSave", "保存" } });
                }
            // Returns the log-in and the memo's key; the key is what SYS_REMIND stores in
            // RMD_CUST_KEY.
            return new[] { login, Convert.ToString(SendMailHost.Scalar("SELECT MEMO_KEY FROM MEMO WHERE MEMO_TITLE = @p0", "Title " + key)) };
        }

        /// <summary>The memo reminder's switches (备忘录提醒, SendMail_Crm's class 13) set on EmailNoteInfo.</summary>
        private void MemoSwitches(bool mail, bool sms)
        {
            using (WebFormsClient admin = WebFormsClient.LoggedIn(site.BaseUrl))
                Assert.Contains("保存成功！", EmailNoteInfoTests.Switch(admin, "备忘录提醒", mail, sms));
        }

        [Fact]
        public void ReminderMailIsBuiltFromTheMemoTemplateAndTheRowsAndReachesTheMailServer()
        {
            string key = SendMailHost.NewKey();
            MemoSwitches(true, false);
            string[] memo = MemoToRemind(key);
            string address = memo[0] + "@example.com";

            host.Call("mailFunc", SendMailHost.ConnectionString);

            SendMailHost.Mail mail = Assert.Single(SendMailHost.MailsTo(address));
            Assert.Equal("备忘录：Title " + key, mail.Subject);
            // plain text: the template's lines on lines of their own, no HTML tag
            Assert.Contains("员工" + memo[0] + "：\n备忘录“Title " + key + "”", mail.Body.Replace("\r", ""));
            Assert.Contains("\nContent " + key + "\n", mail.Body.Replace("\r", ""));
            Assert.DoesNotContain("<br/>", mail.Body);
            Assert.DoesNotContain("[", mail.Body);
            // The reminder's SYS_REMIND row for this memo is marked as mailed.
            Assert.Equal(1, Convert.ToInt32(SendMailHost.Scalar("SELECT COUNT(*) FROM SYS_REMIND WHERE RMD_TYPE = 13 AND RMD_CUST_KEY = @p0 AND RMD_RECEIVED_FG = 1", memo[1])));

            // the next pass leaves the memo out: it has been sent
            host.Call("mailFunc", SendMailHost.ConnectionString);
            Assert.Single(SendMailHost.MailsTo(address));
        }

        [Fact]
        public void StoredBulkMailGoesOutOneRecipientPerTick()
        {
            string key = SendMailHost.NewKey().ToLowerInvariant();
            // a long gap between recipients, so that only the test's calls send
            object gap = SendMailHost.Scalar("SELECT SYS_VALUE FROM SYS_INFO WHERE SYS_ID = 24");
            SendMailHost.Exec("UPDATE SYS_INFO SET SYS_VALUE = '3600' WHERE SYS_ID = 24");
            // the oldest stored mail goes first: none of an earlier run may stand before this one
            SendMailHost.Exec("UPDATE Email SET Email_Status = 1 WHERE Email_Subject LIKE 'Bulk %' AND Email_Status = 0");
            // A create time earlier than any real row makes this the oldest stored mail. A send
            // time five minutes ago makes it due now.
            SendMailHost.Exec("INSERT INTO Email (Email_Subject, Email_Body, Email_BodyFormat, Email_Create_DT, Email_from, Email_Send_Time, Email_Status) " +
                              "VALUES (@p0, @p1, 0, @p2, 'crm@localhost', @p3, 0)",
                              "Bulk " + key, "Body " + key, new DateTime(2000, 1, 1), DateTime.Now.AddMinutes(-5));
            int mailKey = Convert.ToInt32(SendMailHost.Scalar("SELECT Email_Key FROM Email WHERE Email_Subject = @p0", "Bulk " + key));
            string[] to = { "a-" + key + "@localhost", "b-" + key + "@localhost", "c-" + key + "@localhost" };
            foreach (string address in to)
                SendMailHost.Exec("INSERT INTO EmailRelation (ER_Email_Key, ER_EmailType, ER_EmailAddress) VALUES (@p0, 1, @p1)", mailKey, address);

            try
            {
                // mailFunc alone sends none of the stored bulk mail.
                host.Call("mailFunc", SendMailHost.ConnectionString);
                Assert.All(to, address => Assert.Empty(SendMailHost.MailsTo(address)));

                // Each timer tick sends to one more recipient, in the order they were inserted.
                // After tick 2, a and b have one mail each and c has none. The status stays 0
                // until the last recipient is done.
                for (int tick = 1; tick <= to.Length; tick++)
                {
                    Assert.Equal(0, Convert.ToInt32(SendMailHost.Scalar("SELECT Email_Status FROM Email WHERE Email_Key = @p0", mailKey)));
                    host.Call("SpecialEmailSendTimer_Elapsed", null, null);
                    for (int i = 0; i < to.Length; i++)
                        Assert.Equal(i < tick ? 1 : 0, SendMailHost.MailsTo(to[i]).Count);
                }
            }
            finally
            {
                SendMailHost.Exec("UPDATE SYS_INFO SET SYS_VALUE = @p0 WHERE SYS_ID = 24", gap);
            }
            SendMailHost.Mail mail = SendMailHost.MailsTo(to[2]).Single();
            Assert.Equal("Bulk " + key, mail.Subject);
            Assert.Contains("Body " + key, mail.Body);
            Assert.Equal(1, Convert.ToInt32(SendMailHost.Scalar("SELECT Email_Status FROM Email WHERE Email_Key = @p0", mailKey)));
        }

        [Fact]
        public void StoredMailWithoutRecipientsIsMarkedSentAndTheNextOneGoesOut()
        {
            string key = SendMailHost.NewKey().ToLowerInvariant();
            object gap = SendMailHost.Scalar("SELECT SYS_VALUE FROM SYS_INFO WHERE SYS_ID = 24");
            SendMailHost.Exec("UPDATE SYS_INFO SET SYS_VALUE = '3600' WHERE SYS_ID = 24");
            SendMailHost.Exec("UPDATE Email SET Email_Status = 1 WHERE Email_Subject LIKE 'Bulk %' AND Email_Status = 0");
            // the older one has no recipient left, the newer one has one
            for (int day = 1; day <= 2; day++)
                SendMailHost.Exec("INSERT INTO Email (Email_Subject, Email_Body, Email_BodyFormat, Email_Create_DT, Email_from, Email_Send_Time, Email_Status) " +
                                  "VALUES (@p0, @p1, 0, @p2, 'crm@localhost', @p3, 0)",
                                  "Bulk " + day + " " + key, "Body " + key, new DateTime(2000, 1, day), DateTime.Now.AddMinutes(-5));
            int empty = Convert.ToInt32(SendMailHost.Scalar("SELECT Email_Key FROM Email WHERE Email_Subject = @p0", "Bulk 1 " + key));
            int next = Convert.ToInt32(SendMailHost.Scalar("SELECT Email_Key FROM Email WHERE Email_Subject = @p0", "Bulk 2 " + key));
            string to = "a-" + key + "@localhost";
            SendMailHost.Exec("INSERT INTO EmailRelation (ER_Email_Key, ER_EmailType, ER_EmailAddress) VALUES (@p0, 1, @p1)", next, to);

            try
            {
                // The first pass marks the mail that has no recipients as sent, which clears the
                // way for the next stored mail.
                host.Call("mailFunc", SendMailHost.ConnectionString);
                Assert.Equal(1, Convert.ToInt32(SendMailHost.Scalar("SELECT Email_Status FROM Email WHERE Email_Key = @p0", empty)));
                // The next pass and one tick then send the newer mail to its single recipient.
                host.Call("mailFunc", SendMailHost.ConnectionString);
                host.Call("SpecialEmailSendTimer_Elapsed", null, null);
            }
            finally
            {
                SendMailHost.Exec("UPDATE SYS_INFO SET SYS_VALUE = @p0 WHERE SYS_ID = 24", gap);
            }
            Assert.Equal("Bulk 2 " + key, SendMailHost.MailsTo(to).Single().Subject);
            Assert.Equal(1, Convert.ToInt32(SendMailHost.Scalar("SELECT Email_Status FROM Email WHERE Email_Key = @p0", next)));
        }

        [Fact]
        public void SmsReminderReachesTheGateway()
        {
            string key = SendMailHost.NewKey();
            string mobile = SendMailHost.NewMobile();
            SendMailHost.UseSmsAccount();
            MemoSwitches(false, true);
            string memo = MemoToRemind(key, mobile)[1];

            host.Call("SMSFunc", SendMailHost.ConnectionString);

            // Exactly one recorded line must be addressed to this run's number.
            string line = SendMailHost.SmsRecorded().Split('\n').Single(l => l.Contains("\"to\": \"" + mobile + "\""));
            // The content begins with the memo template's prefix and the memo's title; the
            // trailing space shows that more text follows.
            Assert.Contains("\"content\": \"备忘录：Title " + key + " ", line);
            // No bracketed placeholder is left in the text.
            Assert.DoesNotContain("[", line);
            Assert.Contains("\"uid\": \"crm-test\"", line);
            // Status 1 in SMS_RECORD is what a sent message is set to, as the scheduled SMS test
            // also shows.
            Assert.Equal(1, Convert.ToInt32(SendMailHost.Scalar("SELECT SMS_STATUS_CD FROM SMS_RECORD WHERE SMS_TO = @p0", mobile)));
            Assert.Equal(1, Convert.ToInt32(SendMailHost.Scalar("SELECT COUNT(*) FROM SYS_REMIND WHERE RMD_TYPE = 13 AND RMD_CUST_KEY = @p0 AND RMD_RECEIVED_SMS_FG = 1", memo)));
        }

        [Fact]
        public void MailTheServerRefusesIsWrittenToTheLog()
        {
            string key = SendMailHost.NewKey();
            MemoSwitches(true, false);
            string address = MemoToRemind(key)[0] + "@example.com";
            SendMailHost.UseMailServer(2526); // nothing listens there: the connection is refused
            string log = host.LogFile;
            // Only the text written after this length is read back, so older log entries do not
            // count.
            long before = File.Exists(log) ? new FileInfo(log).Length : 0;
            try
            {
                host.Call("mailFunc", SendMailHost.ConnectionString);
            }
            finally
            {
                // Restores the working port even when the call throws, because later tests mail
                // through it.
                SendMailHost.UseMailServer(2525);
            }

            Assert.Empty(SendMailHost.MailsTo(address));
            string written;
            using (FileStream f = File.OpenRead(log))
            {
                f.Seek(before, SeekOrigin.Begin);
                written = new StreamReader(f).ReadToEnd();
            }
            // SmtpClient's message under Mono
            Assert.Contains("Message could not be sent.", written);
        }
    
        [Fact]
        public void BirthdayMailGoesOnlyToContactsWhoAcceptIt()
        {
            string key = SendMailHost.NewKey();
            string accepts = "yes-" + key.ToLowerInvariant() + "@localhost", declines = "no-" + key.ToLowerInvariant() + "@localhost";
            // The birthday template, class 1, has mail on and SMS off, and its [Contact Name]
            // placeholders are filled per contact.
            SendMailHost.SetTemplate(1, 1, 0, "Happy birthday, [Contact Name]", "[Contact Name]", "[Contact Name]");
            // A date of birth exactly some years before today makes today the contact's birthday.
            // The two contacts differ only in CCM_ACCEPT_EMAIL, and the one with '1,0' gets no
            // mail.
            SendMailHost.Exec("INSERT INTO CUST_CONTACTMAN (CCM_KEY, CCM_NAME, CCM_EMAIL, CCM_ACCEPT_EMAIL, CCM_DOB, CCM_DEL_FG) VALUES (@p0, @p1, @p2, '1,1', @p3, 0)",
                              key + "Y", "Yes " + key, accepts, DateTime.Today.AddYears(-30));
            SendMailHost.Exec("INSERT INTO CUST_CONTACTMAN (CCM_KEY, CCM_NAME, CCM_EMAIL, CCM_ACCEPT_EMAIL, CCM_DOB, CCM_DEL_FG) VALUES (@p0, @p1, @p2, '1,0', @p3, 0)",
                              key + "N", "No " + key, declines, DateTime.Today.AddYears(-40));

            host.Call("mailFunc", SendMailHost.ConnectionString);

            Assert.Equal("Happy birthday, Yes " + key, Assert.Single(SendMailHost.MailsTo(accepts)).Subject);
            Assert.Empty(SendMailHost.MailsTo(declines));
        }

        [Fact]
        public void ScheduledSmsGoesOutOnceItsTimeHasCome()
        {
            string due = SendMailHost.NewMobile(), later = SendMailHost.NewMobile();
            SendMailHost.UseSmsAccount();
            // Both rows are stored with status 2. Only the one whose send time is an hour past is
            // due.
            SendMailHost.Exec("INSERT INTO SMS_RECORD (SMS_TO, SMS_CONTENT, SMS_SEND_DT, SMS_STATUS_CD) VALUES (@p0, 'Due', @p1, 2)", due, DateTime.Now.AddHours(-1));
            SendMailHost.Exec("INSERT INTO SMS_RECORD (SMS_TO, SMS_CONTENT, SMS_SEND_DT, SMS_STATUS_CD) VALUES (@p0, 'Later', @p1, 2)", later, DateTime.Now.AddDays(1));

            host.Call("SMSFunc", SendMailHost.ConnectionString);

            string sent = SendMailHost.SmsRecorded();
            Assert.Contains("\"to\": \"" + due + "\", \"content\": \"Due\"", sent);
            Assert.DoesNotContain(later, sent);
            Assert.Equal(1, Convert.ToInt32(SendMailHost.Scalar("SELECT SMS_STATUS_CD FROM SMS_RECORD WHERE SMS_TO = @p0", due)));
            // The later row is neither sent nor changed: it keeps status 2 until its time comes.
            Assert.Equal(2, Convert.ToInt32(SendMailHost.Scalar("SELECT SMS_STATUS_CD FROM SMS_RECORD WHERE SMS_TO = @p0", later)));
        }
    }
}
