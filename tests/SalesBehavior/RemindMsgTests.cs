using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Text.RegularExpressions;
using Lorrolio.CRMS.Common;
using Xunit;

namespace Lorrolio.CRMS.Tests.SalesBehavior
{
    /// <summary>
    /// 071: the due reminders (RemindMsg) of an activity assigned to the administrator and of his memo, each cleared,
    /// over HTTP. The activity and memo screens are not in the build: their rows are written here.
    /// </summary>
    [Collection("site")]
    public class RemindMsgTests
    {
        private static readonly SqlHelper db = SqlHelper.GetInstance();
        private readonly SiteFixture site;

        public RemindMsgTests(SiteFixture site)
        {
            this.site = site;
        }

        /// <summary>The clear button of the row that shows the title.</summary>
        private static string Clear(string html, string title)
        {
            string row = Regex.Match(html, "<tr>(?:(?!</tr>).)*" + Regex.Escape(title) + ".*?</tr>", RegexOptions.Singleline).Value;
            return Regex.Match(row, "name=\"([^\"]*ibtnClear)\"").Groups[1].Value;
        }

        [Fact]
        public void DueRemindersAreListedAndCleared()
        {
            string key = "R" + Guid.NewGuid().ToString("N").Substring(0, 12);
            db.ExecuteNonqueryWithParam(@"INSERT INTO ACTIVITY (ACT_KEY, ACT_SUBJECT, ACT_ASSIGN_TO, ACT_STATUS, ACT_REMIND_FG, ACT_PLAN_START_DT) VALUES (@k, @a, N'1', 0, 1, GETDATE());
 INSERT INTO MEMO (MEMO_KEY, MEMO_TITLE, MEMO_DT, MEMO_REMIND_FG, MEMO_CREATE_BY) VALUES (@k, @m, GETDATE(), 1, N'1');
 INSERT INTO REMIND (RMD_RELATE_KEY, RMD_RELATE_TYP_CD, RMD_RMIND_TIME) VALUES (@k, 1, DATEADD(hour, -1, GETDATE()));
 INSERT INTO REMIND (RMD_RELATE_KEY, RMD_RELATE_TYP_CD, RMD_RMIND_TIME) VALUES (@k, 2, DATEADD(hour, -1, GETDATE()))",
                new SqlParameter("@k", key), new SqlParameter("@a", key + "活动"), new SqlParameter("@m", key + "备忘"));
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                client.Get("SalesBehavior/RemindMsg.aspx");
                Assert.Contains(key + "活动", client.Html);
                Assert.Contains("SalesBehavior/ActivityInfo.aspx&amp;op=0&amp;ACT_KEY=" + key, client.Html);
                Assert.Contains("Studio/MemoInfo.aspx&amp;op=0&amp;key=" + key, client.Html);

                string clear = Clear(client.Html, key + "活动");
                client.Post(new Dictionary<string, string> { { clear + ".x", "1" }, { clear + ".y", "1" } });
                Assert.DoesNotContain(key + "活动", client.Html);
                Assert.Contains(key + "备忘", client.Html);
                Assert.False(Convert.ToBoolean(db.ExecuteScalar("SELECT ACT_REMIND_FG FROM ACTIVITY WHERE ACT_KEY = '" + key + "'")));

                clear = Clear(client.Html, key + "备忘");
                client.Post(new Dictionary<string, string> { { clear + ".x", "1" }, { clear + ".y", "1" } });
                Assert.DoesNotContain(key + "备忘", client.Html);
                Assert.False(Convert.ToBoolean(db.ExecuteScalar("SELECT MEMO_REMIND_FG FROM MEMO WHERE MEMO_KEY = '" + key + "'")));
            }
        }
    }
}
