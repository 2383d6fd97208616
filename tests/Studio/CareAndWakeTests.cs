using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Text.RegularExpressions;
using Lorrolio.CRMS.Common;
using Xunit;

namespace Lorrolio.CRMS.Tests.Studio
{
    /// <summary>
    /// Care and reminders: the counts (CareAndWake.ascx, AllRemindMsgCount.ascx) of the logged-in
    /// employee's unread reminders (admin is employee 1). The reminders come from SysRemind's
    /// generator, which no screen in the build calls, so the test writes them with the reminder
    /// settings (SETREMID) that switch each type on.
    /// </summary>
    [Collection("site")]
    public class CareAndWakeTests
    {
        private readonly SiteFixture site;

        public CareAndWakeTests(SiteFixture site)
        {
            this.site = site;
        }

        internal static void Exec(string sql, params SqlParameter[] ps)
        {
            SqlHelper.GetInstance().ExecuteNonqueryWithParam(sql, ps);
        }

        /// <summary>Reminders of types 0 (birthday: two), 3 (complaint: one, one read) and 4 (booking,
        /// switched off) for employee 1, and one of type 0 for employee 2.</summary>
        internal static void WriteReminders()
        {
            Exec("DELETE FROM SYS_REMIND WHERE RMD_EMP_ID IN (N'1', N'2')");
            Exec("DELETE FROM SETREMID WHERE SR_TYPE IN (0, 3, 4) OR SR_ID IN (1, 4, 5)");
            foreach (var t in new[] { Tuple.Create(0, 1), Tuple.Create(3, 1), Tuple.Create(4, 0) })
                Exec("INSERT INTO SETREMID (SR_ID, SR_TYPE, SR_FG, SR_BEF_DAY, SR_URL) VALUES (@t + 1, @t, @f, 3, @u)",
                    new SqlParameter("@t", t.Item1), new SqlParameter("@f", t.Item2), new SqlParameter("@u", "~/CustomerResource/CustomerManage/CustomerInfoNew.aspx?CustKey={0}"));
            var rows = new[] {
                Tuple.Create(1, 0, "1", false, "Birthday of Ann"), Tuple.Create(2, 0, "1", false, "Birthday of Bob"),
                Tuple.Create(3, 3, "1", false, "Complaint about delivery"), Tuple.Create(4, 3, "1", true, "Complaint already read"),
                Tuple.Create(5, 4, "1", false, "Booking"), Tuple.Create(6, 0, "2", false, "Birthday for another") };
            foreach (var r in rows)
                Exec("INSERT INTO SYS_REMIND (RMD_NO, RMD_TYPE, RMD_START_DT, RMD_TRUE_DT, RMD_EMP_ID, RMD_RECEIVED_FG, RMD_KEY, RMD_TEXT, RMD_CUSK_KEY) VALUES (@n, @t, @s, @d, @e, @r, @n, @x, N'')",
                    new SqlParameter("@n", r.Item1.ToString()), new SqlParameter("@t", r.Item2), new SqlParameter("@s", DateTime.Today.AddDays(-r.Item1)),
                    new SqlParameter("@d", DateTime.Today.AddDays(3)), new SqlParameter("@e", r.Item3), new SqlParameter("@r", r.Item4), new SqlParameter("@x", r.Item5));
        }

        [Fact]
        public void CareAndWake_CountsTheUnreadRemindersByTypeAndLinksToTheirList()
        {
            WriteReminders();
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                client.Get("Studio/ShowContent.aspx?ShowPnl=~/Studio/Usercontrols/CareAndWake.ascx");
                Assert.Contains("<a href='/Studio/CareAndWake/RemindMsgList.aspx?RMDTYPE=0' target=\"main\">客户生日 (2)</a>", client.Html);
                Assert.Contains("<a href='/Studio/CareAndWake/RemindMsgList.aspx?RMDTYPE=3' target=\"main\">客户投诉 (1)</a>", client.Html);
                Assert.DoesNotContain("客户预约", client.Html);   // type 4 is switched off

                client.Get("Studio/ShowContent.aspx?ShowPnl=~/Studio/Usercontrols/AllRemindMsgCount.ascx");
                Assert.Matches("<a id=\"ctl02_hlRemindMsgCount\" href=\"/Studio/CareAndWake/RemindMsgList.aspx\" target=\"main\">您当前共有提醒 3条</a>", client.Html);

                // No unread reminder: the count link is hidden.
                Exec("UPDATE SYS_REMIND SET RMD_RECEIVED_FG = 1 WHERE RMD_EMP_ID = N'1'");
                client.Get("Studio/ShowContent.aspx?ShowPnl=~/Studio/Usercontrols/AllRemindMsgCount.ascx");
                Assert.DoesNotContain("hlRemindMsgCount", client.Html);
            }
        }
    }
}
