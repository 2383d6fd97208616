using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Lorrolio.CRMS.Common;
using Xunit;

namespace Lorrolio.CRMS.Tests.SalesBehavior
{
    /// <summary>An employee's task plans (TargetAndPlanList with its Target_PlanInfo: new, edit, delete, and Target_PlanInfoDetail),
    /// their completion counted from his opportunities and orders in the plan's period, over HTTP.</summary>
    [Collection("site")]
    public class TargetPlanTests
    {
        private const string Info = "SalesBehavior/Target_PlanInfo.aspx";
        private const string List = "SalesBehavior/TargetAndPlanList.aspx";
        private readonly SiteFixture site;

        public TargetPlanTests(SiteFixture site)
        {
            this.site = site;
        }

        /// <summary>The plans' rows: type, target, done, left (cells as the list writes them).</summary>
        private static string Rows(string html, string name)
        {
            return string.Join("|", Regex.Matches(html, "\">" + name + "</a></td><td>([^<]*)</td><td>[^<]*</td><td>[^<]*</td><td>([^<]*)</td><td>([^<]*)</td><td>([^<]*)</td>")
                .Cast<Match>().Select(m => m.Groups[1].Value + ":" + m.Groups[2].Value + ":" + m.Groups[3].Value + ":" + m.Groups[4].Value));
        }

        [Fact]
        public void Plans_ForOpportunitiesAndDeals_CountWhatTheEmployeeDid()
        {
            SqlHelper db = SqlHelper.GetInstance();
            string name = "Plan" + Guid.NewGuid().ToString("N").Substring(0, 6);
            string emp = Lorrolio.CRMS.Tests.SystemSetting.EmployeeListTests.NewEmployee(name);
            // In the plans' period: one opportunity and one order of 3000 (and a cancelled one, which does not count) of his, as rows:
            // the screens give them to the user logged in and date them today.
            db.ExecuteNonqueryWithParam("INSERT INTO SALES_REFERRL (SRF_KEY, SRF_SUBJECT, SRF_STATUS, SRF_EMP_NO, SRF_CREATE_DT) VALUES (@e, N'x', 0, @e, '2026-03-05');"
                + " INSERT INTO SALES_ORDER (SO_ORDER_NO, SO_ORDER_DT, SO_SALES_NO, SO_ORDER_STATUS, SO_TOTAL) VALUES (@e + N'-1', '2026-03-10', @e, 1, 3000), (@e + N'-2', '2026-03-11', @e, 9, 900)",
                new System.Data.SqlClient.SqlParameter("@e", emp));
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                // The employee as the employee dialog leaves it.
                Dictionary<string, string> plan = new Dictionary<string, string> { { "EmpNo", emp }, { "txtemployee", name },
                    { "txtstarttime", "2026-03-01" }, { "txtendtime", "2026-03-31" }, { "txttarget", "4" }, { "txtRemarks", "三月" }, { "btnSave", "保存" } };
                client.Get(Info + "?op=new&&key=");
                client.Post(new Dictionary<string, string>(plan) { ["drpTaskType"] = "1" });
                Assert.Contains("CloseWindow()", client.Html);
                // A deal plan: choosing the type shows its amount.
                client.Get(Info + "?op=new&&key=");
                client.Post(new Dictionary<string, string> { { "drpTaskType", "3" }, { "__EVENTTARGET", "drpTaskType" } });
                Assert.Contains("id=\"TDtotal\" style=\"display:block;\"", client.Html);
                client.Post(new Dictionary<string, string>(plan) { ["txttarget"] = "2", ["txttotal"] = "5000" });
                Assert.Contains("CloseWindow()", client.Html);

                client.Get(List);
                client.Post(new Dictionary<string, string> { { "txtemployee", name }, { "btSearch", "查询" } });
                Assert.Equal("成交:2 / 5,000.00:1 / 3,000.00:1 / 2,000.00|销售机会:4:1:3", Rows(client.Html, name));

                string key = Convert.ToString(db.ExecuteScalar("SELECT SGO_KEY FROM SALES_GOALS WHERE SGO_EMP_NO = N'" + emp + "' AND SGO_GOAL_TYP_CD = 1"));
                client.Get("SalesBehavior/Target_PlanInfoDetail.aspx?key=" + key);
                Assert.Contains("value=\"3\" readonly=\"ReadOnly\" name=\"txtununcomplete\"", client.Html);
                client.Get(Info + "?op=edit&&key=" + key);
                client.Post(new Dictionary<string, string> { { "txttarget", "1" }, { "btnSave", "保存" } });
                Assert.Contains("保存成功！", client.Html);

                client.Get(List);
                client.Post(new Dictionary<string, string> { { "txtemployee", name }, { "btSearch", "查询" } });
                Assert.EndsWith("销售机会:1:1:0", Rows(client.Html, name));
                client.Post(new Dictionary<string, string> { { "gvTargetAndPlan$ctl02$SelCheck", "on" }, { "gvTargetAndPlan$ctl03$SelCheck", "on" }, { "btnDelete", "删除" } });
                Assert.Equal(0, Convert.ToInt32(db.ExecuteScalar("SELECT COUNT(1) FROM SALES_GOALS WHERE SGO_EMP_NO = N'" + emp + "'")));

                // The form of a plan removed meanwhile says so and saves nothing.
                client.Get(Info + "?op=edit&&key=" + key);
                Assert.Contains("alert('该资料已被删除！')", client.Html);
            }
        }
    }
}
