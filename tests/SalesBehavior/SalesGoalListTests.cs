/*
 * Drives the yearly sales goal form and list over HTTP with one logged-in client, checking results
 * in the returned HTML and in the SALES_GOAL table through SqlHelper. The first test reads the
 * save button's client script, then asks AutoCompleteAsyn.aspx directly whether a goal exists. The
 * second test enters goals over two years for a new employee, then searches, edits and deletes one
 * and reopens its form. Each form is fetched with Get before it is posted.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Lorrolio.CRMS.Common;
using Xunit;

namespace Lorrolio.CRMS.Tests.SalesBehavior
{
    /// <summary>Yearly sales goals (SalesGoalList with its SalesGoalInfo: new, edit, search, delete; a goal removed meanwhile;
    /// the save button's CheckTarget and the host's answer it asks), over HTTP.</summary>
    [Collection("site")]
    public class SalesGoalListTests
    {
        private const string Info = "SalesBehavior/SalesGoalInfo.aspx";
        private const string List = "SalesBehavior/SalesGoalList.aspx";
        private readonly SiteFixture site;

        public SalesGoalListTests(SiteFixture site)
        {
            this.site = site;
        }

        /// <summary>The goal's rows as the list shows them: employee, year, goal, done, left.</summary>
        private static string Rows(string html, string name)
        {
            // Each match captures the linked name, the year cell and the cell after it, and keeps
            // "year:amount", joined by "|" in page order. For example, two rows give
            // "2027:3,000.00|2026:3,000.00". The name goes into the pattern unescaped, so it must
            // hold no regex metacharacters.
            return string.Join("|", Regex.Matches(html, "\">(" + name + ")</a></td><td>(\\d+)</td><td>([^<]*)</td>").Cast<Match>().Select(m => m.Groups[2].Value + ":" + m.Groups[3].Value));
        }

        [Fact]
        public void SaveAsksCheckTarget_WhichTheHostTellsOfAGoalOfTheEmployeeAndYear()
        {
            int year = DateTime.Today.Year;
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                string page = client.Get(Info + "?op=new&&key=");
                Assert.Contains("onclick=\"return CheckTarget();\"", page);
                // The lazy match runs from the function header to the first closing brace at that
                // indentation after a newline, so the asserts below see only CheckTarget's body.
                string script = Regex.Match(page, "function CheckTarget\\(\\) \\{.*?\n            \\}", RegexOptions.Singleline).Value;
                Assert.Contains("alert(\"员工：必填\");", script);
                Assert.Contains("\"../AutoCompleteAsyn.aspx?type=checksalesgoalexists&words=\" + encodeURIComponent(empNo)", script);
                Assert.Contains("\"&condition=\" + document.getElementById(\"ddlYear\").value + \",1\"", script);
                Assert.Contains("alert(\"此资料已存在！\");", script);
                // The admin's own goal for next year, then the host's answer for it and for the year after.
                client.Post(new Dictionary<string, string> { { "ddlYear", (year + 1).ToString() }, { "gvMonthList$ctl02$txtGoalAmt", "100" }, { "btnSave", "保存" } });
                Assert.Contains("CloseWindow()", client.Html);
                // words=1 is the employee number the host checks for the admin's goal saved just
                // above. It answers 1 for next year and 0 for the year after, which has no goal.
                Assert.Equal("({value:\"1\"})", client.Get("AutoCompleteAsyn.aspx?type=checksalesgoalexists&words=1&condition=" + (year + 1) + ",1"));
                Assert.Equal("({value:\"0\"})", client.Get("AutoCompleteAsyn.aspx?type=checksalesgoalexists&words=1&condition=" + (year + 2) + ",1"));
            }
        }

        [Fact]
        public void Goals_EnteredForTwoYears_AreListedEditedAndDeleted()
        {
            SqlHelper db = SqlHelper.GetInstance();
            string name = "Goal" + Guid.NewGuid().ToString("N").Substring(0, 6);
            string emp = Lorrolio.CRMS.Tests.SystemSetting.EmployeeListTests.NewEmployee(name);
            int year = DateTime.Today.Year;
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                foreach (int y in new[] { year, year + 1 })
                {
                    client.Get(Info + "?op=new&&key=");
                    // The employee as the employee dialog leaves it; January and February's amounts.
                    client.Post(new Dictionary<string, string> { { "EmpNo", emp }, { "txtemployee", name }, { "ddlYear", y.ToString() },
                        { "gvMonthList$ctl02$txtGoalAmt", "1000" }, { "gvMonthList$ctl03$txtGoalAmt", "2000" }, { "btnSave", "保存" } });
                    Assert.Contains("CloseWindow()", client.Html);
                }
                client.Get(List);
                client.Post(new Dictionary<string, string> { { "txtemployee", name }, { "btSearch", "查询" } });
                // Each goal is January 1000 plus February 2000, so both rows show 3,000.00; the
                // later year is listed first.
                Assert.Equal((year + 1) + ":3,000.00|" + year + ":3,000.00", Rows(client.Html, name));

                string key = Convert.ToString(db.ExecuteScalar("SELECT SGO_KEY FROM SALES_GOAL WHERE SGO_EMP_NO = N'" + emp + "' AND SGO_GOAL_YEAR = " + year));
                client.Get(Info + "?op=edit&&key=" + key);
                // Grid rows start at ctl02, so ctl04 is March, and adding 500 there makes the
                // year's total 3,500.00.
                client.Post(new Dictionary<string, string> { { "gvMonthList$ctl04$txtGoalAmt", "500" }, { "btnSave", "保存" } });
                Assert.Contains("保存成功！", client.Html);
                Assert.Contains(">3,500.00<", client.Html);

                client.Get(List);
                client.Post(new Dictionary<string, string> { { "txtemployee", name }, { "txtGoalYear", year.ToString() }, { "btSearch", "查询" } });
                Assert.Equal(year + ":3,500.00", Rows(client.Html, name));
                // The search by name and year leaves one row, so the first row's checkbox (ctl02)
                // is that goal.
                client.Post(new Dictionary<string, string> { { "gvSalesGoal$ctl02$SelCheck", "on" }, { "btnDelete", "删除" } });
                Assert.Equal(0, Convert.ToInt32(db.ExecuteScalar("SELECT COUNT(1) FROM SALES_GOAL WHERE SGO_KEY = " + key)));

                // Its form, still open elsewhere, is told the goal is gone.
                client.Get(Info + "?op=edit&&key=" + key);
                Assert.Contains("alert('该资料已被删除！')", client.Html);
            }
        }
    }
}
