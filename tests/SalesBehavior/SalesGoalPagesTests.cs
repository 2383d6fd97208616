/*
 * Posts sales goals for a new employee through AddSalesGoal.aspx, reads them back from SALES_GOALS
 * by employee id in key order, and checks each one on ShowSalesGoal.aspx by its cell text before
 * editing one. A second test posts incomplete forms, checks each alert's text, and checks that the
 * table's row count is unchanged. Alert and Cell pull the first alert message and a named cell's
 * text out of the HTML. Goal builds the whole form as the page expects it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using Lorrolio.CRMS.Common;
using Xunit;

namespace Lorrolio.CRMS.Tests.SalesBehavior
{
    /// <summary>A salesman's goals set on AddSalesGoal.aspx (new and edit) and shown on ShowSalesGoal.aspx.</summary>
    [Collection("site")]
    public class SalesGoalPagesTests
    {
        private const string Page = "SalesBehavior/SalesGoal/AddSalesGoal.aspx";
        private readonly SiteFixture site;

        public SalesGoalPagesTests(SiteFixture site)
        {
            this.site = site;
        }

        private static string Alert(string html)
        {
            // Only the first alert is read; when there is none, an empty string comes back, so a
            // missing message fails as an unequal string.
            return Regex.Match(html, "alert\\('([^']*)'\\)").Groups[1].Value;
        }

        private static string Cell(string html, string id)
        {
            return Regex.Match(html, "<td id=\"" + id + "\">([^<]*)<").Groups[1].Value;
        }

        /// <summary>The form as the employee dialog leaves it (name and number), with the goal's fields; no amount where its row is hidden.</summary>
        private static Dictionary<string, string> Goal(string type, string count, string money, string period, string name = "Goal Seller", string emp = "SG013")
        {
            // btnSave is posted with an empty value, since a WebForms button click is recognised
            // by the button's name being present. The effective day is fixed, and ShowSalesGoal
            // shows it back as is.
            Dictionary<string, string> form = new Dictionary<string, string> { { "txtTaskMan", name }, { "hidEmployeeID", emp }, { "ddlSalesType", type },
                { "txtTotalCount", count }, { "iptEffDay", "2026-12-01" }, { "ddlPeriodUnit", period }, { "btnSave", "" } };
            // Passing null leaves txtTotalMoney out, as for a type whose amount row is hidden. An
            // empty string instead posts it blank, which the amount check in the second test
            // relies on.
            if (money != null) form["txtTotalMoney"] = money;
            return form;
        }

        [Fact]
        public void GoalsSetForASalesman_AreShownAndEdited()
        {
            SqlHelper db = SqlHelper.GetInstance();
            string name = "Goal Seller " + Guid.NewGuid().ToString("N").Substring(0, 6);
            string emp = Lorrolio.CRMS.Tests.SystemSetting.EmployeeListTests.NewEmployee(name);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                // A deal goal (type 2, 销售成交: amount and count) and, after switching the type (the amount row goes), a follow-up goal.
                client.Get(Page);
                Assert.Contains("新建销售目标", client.Html);
                client.Post(Goal("2", "3", "5000", "4", name, emp));
                Assert.Contains("AddContinueConfirm('销售目标')", client.Html);
                // Posting as ddlSalesType with type 1 redraws the form without the amount row
                // before the second goal is entered.
                client.Post(new Dictionary<string, string> { { "ddlSalesType", "1" }, { "ddlPeriodUnit", "" }, { "__EVENTTARGET", "ddlSalesType" } });
                Assert.DoesNotContain("id=\"divTotalMoney\"", client.Html);
                client.Post(Goal("1", "12", null, "3", name, emp));
                Assert.Contains("AddContinueConfirm('销售目标')", client.Html);

                DataTable goals = null;
                // Ordering by key puts the deal goal first and the follow-up goal second, in the
                // order they were saved.
                db.LoadData("SELECT SGO_KEY FROM SALES_GOALS WHERE SGO_EMP_ID = N'" + emp + "' ORDER BY SGO_KEY", ref goals);
                int[] keys = goals.Rows.Cast<DataRow>().Select(r => Convert.ToInt32(r[0])).ToArray();
                Assert.Equal(2, keys.Length);
                client.Get("SalesBehavior/SalesGoal/ShowSalesGoal.aspx?id=" + keys[0]);
                Assert.Equal(name, Cell(client.Html, "tdTaskMan"));
                Assert.Equal("销售成交", Cell(client.Html, "tdsalesType"));
                Assert.Equal("3", Cell(client.Html, "tdCount"));
                Assert.Equal("5,000.00", Cell(client.Html, "tdTotalMoney"));
                Assert.Equal("2026-12-01", Cell(client.Html, "tdEffDay"));
                // Period unit 4 shows as 月; the second goal's 3 shows as 周, and after the edit 5
                // shows as 季.
                Assert.Equal("月", Cell(client.Html, "tdPeriod"));
                Assert.Contains("admin", client.Html);   // EditInfo: created by
                client.Get("SalesBehavior/SalesGoal/ShowSalesGoal.aspx?id=" + keys[1]);
                Assert.Equal("销售跟踪", Cell(client.Html, "tdsalesType"));
                Assert.Equal("12", Cell(client.Html, "tdCount"));
                // The follow-up goal was saved without an amount, so it shows 0.00.
                Assert.Equal("0.00", Cell(client.Html, "tdTotalMoney"));
                Assert.Equal("周", Cell(client.Html, "tdPeriod"));

                // Editing the second goal opens it filled in and saves the new count and period over it.
                client.Get(Page + "?id=" + keys[1]);
                Assert.Contains("修改销售目标", client.Html);
                Assert.Contains("value=\"12\"", client.Html);
                client.Post(Goal("1", "20", null, "5", name, emp));
                // The expected alert is the STUDIO_UPDATE_SUCCESS resource formatted with the
                // goal's name, so this check follows the resource text.
                Assert.Equal(string.Format(Lorrolio.CRMS.Common.Resources.ResourceManager.Resource.GetString("STUDIO_UPDATE_SUCCESS"), "销售目标"), Alert(client.Html));
                client.Get("SalesBehavior/SalesGoal/ShowSalesGoal.aspx?id=" + keys[1]);
                Assert.Equal("20", Cell(client.Html, "tdCount"));
                Assert.Equal("季", Cell(client.Html, "tdPeriod"));
            }
            // Still two rows: the edit updated the second goal instead of adding one.
            Assert.Equal(2, Convert.ToInt32(db.ExecuteScalar("SELECT COUNT(*) FROM SALES_GOALS WHERE SGO_EMP_ID = N'" + emp + "'")));
        }

        [Fact]
        public void AGoalWithoutItsRequiredFields_IsRefusedWithTheCodesMessages()
        {
            SqlHelper db = SqlHelper.GetInstance();
            // The table's total count is compared at the end, so none of the refused posts may
            // leave a row.
            int before = Convert.ToInt32(db.ExecuteScalar("SELECT COUNT(*) FROM SALES_GOALS"));
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                client.Get(Page);
                Dictionary<string, string> noSalesman = Goal("2", "3", "5000", "4");
                // Only the salesman's name is blanked; hidEmployeeID is still sent, and the first
                // check trips anyway.
                noSalesman["txtTaskMan"] = "";
                client.Post(noSalesman);
                Assert.Equal("任务人或开始生效日期不能为空", Alert(client.Html));
                client.Post(Goal("2", "3", "", "4"));           // a deal goal needs its amount
                Assert.Equal("金额不能为空", Alert(client.Html));
                // Type 0 is chosen by posting as the dropdown first, so the next form has no
                // amount row and its empty count is what is refused.
                client.Post(new Dictionary<string, string> { { "ddlSalesType", "0" }, { "ddlPeriodUnit", "" }, { "__EVENTTARGET", "ddlSalesType" } });
                client.Post(Goal("0", "", null, "4"));            // any other goal its count
                Assert.Equal("总次数必须大于等于１", Alert(client.Html));
            }
            Assert.Equal(before, Convert.ToInt32(db.ExecuteScalar("SELECT COUNT(*) FROM SALES_GOALS")));
        }
    }
}
