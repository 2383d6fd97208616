/*
 * Drives the mail-record list and its delete dialog on a running site, and seeds and checks rows
 * directly in the database through SqlHelper. The test inserts three MAIL_RECORD rows with the
 * subject prefix 'ER-'. Two are dated 2001 and one is dated now; creators '1' and '9' own the 2001
 * rows. It searches them on EmailRecord, then calls DeleteBefore once per scope and counts what
 * remains. The personal delete has to run before the company-wide one, or the row of creator '9'
 * would already be gone and its survival could not be checked.
 */
using System.Collections.Generic;
using Lorrolio.CRMS.Common;
using Xunit;

namespace Lorrolio.CRMS.Tests.SystemSetting
{
    /// <summary>EmailRecord (the mail sent: everyone's with modelType=pb, mine with ps) and DeleteLog, the
    /// dialog it opens, which deletes the records before a date (everyone's or mine), or the logs (op 1, 2).
    /// The records are written by the screens that send mail, as MAIL_RECORD rows.</summary>
    [Collection("site")]
    public class EmailRecordTests
    {
        private readonly SiteFixture site;

        public EmailRecordTests(SiteFixture site)
        {
            this.site = site;
        }

        /// <summary>
        /// Runs a COUNT query and converts the single scalar to int; every check on remaining rows
        /// goes through it.
        /// </summary>
        private static int Count(string sql)
        {
            return System.Convert.ToInt32(SqlHelper.GetInstance().ExecuteScalar(sql));
        }

        /// <summary>
        /// Opens the dialog with the given query string, then posts the cut-off date together with
        /// the delete button. The answer must contain the CloseWindow() script, which is the only
        /// success check made here.
        /// </summary>
        private static void DeleteBefore(WebFormsClient client, string query, string date)
        {
            client.Get("SystemSetting/DeleteLog.aspx?" + query);
            client.Post(new Dictionary<string, string> { { "txtFlagDT", date }, { "btnDeleteLog", "删除" } });
            Assert.Contains("CloseWindow()", client.Html);
        }

        [Fact]
        public void RecordsAreListedSearchedAndDeletedBeforeADate()
        {
            // Earlier runs are cleared by the 'ER-' prefix first, so the counts below see only
            // these three rows.
            SqlHelper.GetInstance().ExecuteNonquery("DELETE FROM MAIL_RECORD WHERE MAIL_SUBJECT LIKE N'ER-%'; "
                + "INSERT INTO MAIL_RECORD (MAIL_SUBJECT, MAIL_TO, MAIL_CREATEBY, MAIL_DT, MAIL_STATUS_CD) VALUES "
                + "(N'ER-旧', N'a@x', N'1', '2001-01-05', 1), (N'ER-他人旧', N'c@x', N'9', '2001-01-06', 0), (N'ER-新', N'b@x', N'1', GETDATE(), 2)");
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                client.Get("SystemSetting/EmailRecord.aspx?modelType=pb");
                // The list writes the dialog link HTML-encoded (&amp;), passing op=3 and the
                // page's own modelType on to it.
                Assert.Contains("DeleteLog.aspx&amp;op=3&amp;modelType=pb", client.Html);
                // An empty status lists every status, and the 2000–2099 range covers all three
                // dates, so both 2001 rows appear.
                string html = client.Post(new Dictionary<string, string> { { "txtStartDT", "2000-01-01" }, { "txtEndDT", "2099-01-01" }, { "txtSubject", "ER-" }, { "ddlStatus", "" }, { "btSearch", "查询" } });
                Assert.Contains(">ER-旧</a>", html);
                Assert.Contains(">ER-他人旧</a>", html);
                Assert.Contains("<td>已发送</td>", html);
                // Status 2 narrows the list to the one row inserted with status 2, so the 2001 row
                // with status 1 drops out.
                html = client.Post(new Dictionary<string, string> { { "txtStartDT", "2000-01-01" }, { "txtEndDT", "2099-01-01" }, { "txtSubject", "ER-" }, { "ddlStatus", "2" }, { "btSearch", "查询" } });
                Assert.Contains(">ER-新</a>", html);
                Assert.DoesNotContain(">ER-旧</a>", html);

                // Mine: only my old mail goes.
                DeleteBefore(client, "op=3&modelType=ps", "2010-01-01");
                // The row of creator '1' is gone and the row of creator '9' remains, so the ps
                // scope deletes by creator and the logged-in client counts as creator '1'.
                Assert.Equal(0, Count("SELECT COUNT(1) FROM MAIL_RECORD WHERE MAIL_SUBJECT = N'ER-旧'"));
                Assert.Equal(1, Count("SELECT COUNT(1) FROM MAIL_RECORD WHERE MAIL_SUBJECT = N'ER-他人旧'"));
                DeleteBefore(client, "op=3&modelType=pb", "2010-01-01");
                // With pb, the row of creator '9' goes too. Only ER-新 survives, because GETDATE()
                // puts it after the 2010 cut-off.
                Assert.Equal(1, Count("SELECT COUNT(1) FROM MAIL_RECORD WHERE MAIL_SUBJECT LIKE N'ER-%'"));

                // The logs: the business logs (op 1) before the date go, the login logs (op 2) stay.
                SqlHelper.GetInstance().ExecuteNonquery("INSERT INTO BUSINESS_LOG (LOG_CLASS_ID, LOG_RECORD_KEY, LOG_EMP_NO, LOG_OPERATE_TYPE, LOG_OPERATE_DT) VALUES "
                    + "(1, N'ER-', N'1', 1, '2001-01-01'), (0, N'ER-', N'1', 1, '2001-01-01')");
                // One row with class 1 and one with class 0 are both dated 2001, so op 1 can be
                // seen removing only the non-zero class.
                DeleteBefore(client, "op=1", "2010-01-01");
                Assert.Equal(0, Count("SELECT COUNT(1) FROM BUSINESS_LOG WHERE LOG_CLASS_ID <> 0 AND LOG_OPERATE_DT < '2010-01-01'"));
                Assert.Equal(1, Count("SELECT COUNT(1) FROM BUSINESS_LOG WHERE LOG_CLASS_ID = 0 AND LOG_RECORD_KEY = N'ER-'"));
                DeleteBefore(client, "op=2", "2010-01-01");
                // After op 2, no row before the cut-off is left, so the class-0 row is the one op
                // 2 removes.
                Assert.Equal(0, Count("SELECT COUNT(1) FROM BUSINESS_LOG WHERE LOG_OPERATE_DT < '2010-01-01'"));
            }
        }
    }
}
