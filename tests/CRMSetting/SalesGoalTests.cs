using System;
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
        [Fact]
        public void GoalSetByTheManager_IsFoundAndMeasuredAgainstTheSalesmansOrders()
        {
            SqlHelper db = SqlHelper.GetInstance();
            int year = DateTime.Today.Year, month = DateTime.Today.Month;
            foreach (string sql in new[] {
                "DELETE FROM SALES_GOAL_DETAIL WHERE SGD_SGO_KEY IN (SELECT SGO_KEY FROM SALES_GOAL WHERE SGO_EMP_NO = N'SGTEST1')",
                "DELETE FROM SALES_GOAL WHERE SGO_EMP_NO = N'SGTEST1'", "DELETE FROM SALES_ORDER WHERE SO_SALES_NO = N'SGTEST1'",
                "DELETE FROM EMPLOYEE WHERE EMP_EMP_NO = N'SGTEST1'",
                "INSERT INTO EMPLOYEE (EMP_EMP_NO, EMP_NAME, EMP_DEPT_NO) VALUES (N'SGTEST1', N'Goal Salesman', 1)" })
                db.ExecuteNonquery(sql);
            // As SalesGoalInfo saves it: the manager (admin, employee 1) gives the salesman this year's goal, 3000 this month and 1000 each other month.
            db.ExecuteNonqueryWithParam("INSERT INTO SALES_GOAL (SGO_EMP_NO, SGO_GOAL_YEAR, SGO_TYPE_CD, SGO_CREATE_BY) VALUES (N'SGTEST1', @y, 1, N'1')", new SqlParameter("@y", year));
            int key = Convert.ToInt32(db.ExecuteScalar("SELECT MAX(SGO_KEY) FROM SALES_GOAL WHERE SGO_EMP_NO = N'SGTEST1'"));
            for (int m = 1; m <= 12; m++)
                db.ExecuteNonqueryWithParam("INSERT INTO SALES_GOAL_DETAIL (SGD_SGO_KEY, SGD_MONTH, SGD_GOAL_AMT) VALUES (@k, @m, @a)",
                    new SqlParameter("@k", key), new SqlParameter("@m", m), new SqlParameter("@a", m == month ? 3000m : 1000m));
            // Today's order counts; a cancelled one (status 9) and last year's do not.
            db.ExecuteNonqueryWithParam(@"INSERT INTO SALES_ORDER (SO_ORDER_NO, SO_ORDER_DT, SO_SALES_NO, SO_ORDER_STATUS, SO_TOTAL) VALUES
 (N'SGTEST-1', @today, N'SGTEST1', 1, 600), (N'SGTEST-2', @today, N'SGTEST1', 9, 500), (N'SGTEST-3', @lastYear, N'SGTEST1', 8, 700)",
                new SqlParameter("@today", DateTime.Now), new SqlParameter("@lastYear", DateTime.Now.AddYears(-1)));

            // AutoCompleteAsyn's goal check (condition "year,manager"): the manager set this year's goal, not next year's, and another did not.
            Assert.Equal("({value:\"1\"})", new AutoCompleteAsyn { Condition = year + ",1" }.CheckSalesGoalExists("SGTEST1"));
            Assert.Equal("({value:\"0\"})", new AutoCompleteAsyn { Condition = (year + 1) + ",1" }.CheckSalesGoalExists("SGTEST1"));
            Assert.Equal("({value:\"0\"})", new AutoCompleteAsyn { Condition = year + ",2" }.CheckSalesGoalExists("SGTEST1"));

            // Its goal figures (getusersalesgoaldetail): this month's goal, what was sold and what remains; the year's goal and sales.
            string detail = new AutoCompleteAsyn().GetUserSalesGoalDetail("SGTEST1");
            Assert.Contains("\"Salesperson\":\"Goal Salesman\",\"Goal\":\"3000.00\",\"MTD\":\"600.00\",\"Remain\":\"2400.00\"", detail);
            Assert.Contains("\"Year\":{\"Goal\":\"14000.00\",\"Sale\":\"600.00\"}", detail);

            SalesGoalBL bll = new SalesGoalBL();
            // The manager's team view lists the goal he gave with this month's figures.
            DataRow member = Assert.Single(bll.GetUserTeamSalesGoalDetail("1", year).Tables[1].Rows.Cast<DataRow>(), r => (string)r["SGO_EMP_NO"] == "SGTEST1");
            Assert.Equal(1, Convert.ToInt32(member["SHOW_TYPE"]));
            Assert.Equal(3000m, Convert.ToDecimal(member["SGD_GOAL_AMT"]));
            Assert.Equal(600m, Convert.ToDecimal(member["SALES_AMT"]));
        }
    }
}
