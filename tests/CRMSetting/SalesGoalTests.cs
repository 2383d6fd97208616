using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using Lorrolio.CRMS.BLL.CRMSetting;
using Lorrolio.CRMS.Common;
using Xunit;

namespace Lorrolio.CRMS.Tests.CRMSetting
{
    /// <summary>The sales goals through AutoCompleteAsyn's goal check and goal figures, and the manager's team view.</summary>
    [Collection("site")]
    public class SalesGoalTests
    {
        private readonly SiteFixture site;

        public SalesGoalTests(SiteFixture site)
        {
            this.site = site;
        }

        [Fact]
        public void GoalSetByTheManager_IsFoundAndMeasuredAgainstTheSalesmansOrders()
        {
            SqlHelper db = SqlHelper.GetInstance();
            int year = DateTime.Today.Year, month = DateTime.Today.Month;
            string name = "Goal Salesman " + Guid.NewGuid().ToString("N").Substring(0, 6);
            string emp = Lorrolio.CRMS.Tests.SystemSetting.EmployeeListTests.NewEmployee(name);
            // On SalesGoalInfo, the employee as its dialog leaves him: the manager (admin, employee 1) gives the salesman this year's goal,
            // 3000 this month and 1000 each other month.
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                client.Get("SalesBehavior/SalesGoalInfo.aspx?op=new&&key=");
                Dictionary<string, string> goal = new Dictionary<string, string> { { "EmpNo", emp }, { "txtemployee", name }, { "ddlYear", year.ToString() }, { "btnSave", "保存" } };
                for (int m = 1; m <= 12; m++)
                    goal[string.Format("gvMonthList$ctl{0:00}$txtGoalAmt", m + 1)] = m == month ? "3000" : "1000";
                Assert.Contains("CloseWindow()", client.Post(goal));
            }
            // Today's order counts; a cancelled one (status 9) and last year's do not (his orders as rows: the order screens give them to the user logged in).
            db.ExecuteNonqueryWithParam(@"INSERT INTO SALES_ORDER (SO_ORDER_NO, SO_ORDER_DT, SO_SALES_NO, SO_ORDER_STATUS, SO_TOTAL) VALUES
 (@e + N'-1', @today, @e, 1, 600), (@e + N'-2', @today, @e, 9, 500), (@e + N'-3', @lastYear, @e, 8, 700)",
                new SqlParameter("@e", emp), new SqlParameter("@today", DateTime.Now), new SqlParameter("@lastYear", DateTime.Now.AddYears(-1)));

            // AutoCompleteAsyn's goal check (condition "year,manager"): the manager set this year's goal, not next year's, and another did not.
            Assert.Equal("({value:\"1\"})", new AutoCompleteAsyn { Condition = year + ",1" }.CheckSalesGoalExists(emp));
            Assert.Equal("({value:\"0\"})", new AutoCompleteAsyn { Condition = (year + 1) + ",1" }.CheckSalesGoalExists(emp));
            Assert.Equal("({value:\"0\"})", new AutoCompleteAsyn { Condition = year + ",2" }.CheckSalesGoalExists(emp));

            // Its goal figures (getusersalesgoaldetail): this month's goal, what was sold and what remains; the year's goal and sales.
            string detail = new AutoCompleteAsyn().GetUserSalesGoalDetail(emp);
            Assert.Contains("\"Salesperson\":\"" + name + "\",\"Goal\":\"3000.00\",\"MTD\":\"600.00\",\"Remain\":\"2400.00\"", detail);
            Assert.Contains("\"Year\":{\"Goal\":\"14000.00\",\"Sale\":\"600.00\"}", detail);

            SalesGoalBL bll = new SalesGoalBL();
            // The manager's team view lists the goal he gave with this month's figures.
            DataRow member = Assert.Single(bll.GetUserTeamSalesGoalDetail("1", year).Tables[1].Rows.Cast<DataRow>(), r => (string)r["SGO_EMP_NO"] == emp);
            Assert.Equal(1, Convert.ToInt32(member["SHOW_TYPE"]));
            Assert.Equal(3000m, Convert.ToDecimal(member["SGD_GOAL_AMT"]));
            Assert.Equal(600m, Convert.ToDecimal(member["SALES_AMT"]));
        }
    }
}
