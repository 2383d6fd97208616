using System;
using System.Data.SqlClient;
using System.Text.RegularExpressions;
using Lorrolio.CRMS.Common;
using Xunit;

namespace Lorrolio.CRMS.Tests.Start
{
    /// <summary>
    /// 003's sales-goal home page (SalesGoalErrand): its script asks the AutoCompleteAsyn host for the figures of the
    /// employee in hdnEmpNo (the team's when 团队 is chosen) and shows them; the user's goal this month and an order of
    /// today count in them. The goal is written as SalesGoalInfo saves it (SalesGoalTests).
    /// </summary>
    [Collection("site")]
    public class SalesGoalErrandTests
    {
        private readonly SiteFixture site;

        public SalesGoalErrandTests(SiteFixture site)
        {
            this.site = site;
        }

        private static decimal Figure(string json, string name)
        {
            return decimal.Parse("0" + Regex.Match(json, "\"Items\":\\{[^}]*\"" + name + "\":\"([0-9.]*)\"").Groups[1].Value, System.Globalization.CultureInfo.InvariantCulture);
        }

        [Fact]
        public void TheHomePageScriptGetsTheUsersGoalAndThisMonthsSales()
        {
            SqlHelper db = SqlHelper.GetInstance();
            string order = "SGE" + Guid.NewGuid().ToString("N").Substring(0, 8);
            db.ExecuteNonqueryWithParam("INSERT INTO SALES_GOAL (SGO_EMP_NO, SGO_GOAL_YEAR, SGO_TYPE_CD, SGO_CREATE_BY) VALUES (N'1', @y, 1, N'1')", new SqlParameter("@y", DateTime.Today.Year));
            int key = Convert.ToInt32(db.ExecuteScalar("SELECT MAX(SGO_KEY) FROM SALES_GOAL WHERE SGO_EMP_NO = N'1'"));
            try
            {
                db.ExecuteNonqueryWithParam("INSERT INTO SALES_GOAL_DETAIL (SGD_SGO_KEY, SGD_MONTH, SGD_GOAL_AMT) VALUES (@k, @m, 4500)", new SqlParameter("@k", key), new SqlParameter("@m", DateTime.Today.Month));
                using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
                {
                    client.Get("SalesGoalErrand.aspx");
                    Assert.Matches("<input[^>]*id=\"hdnEmpNo\"[^>]*value=\"1\"", client.Html);
                    Assert.Contains("<div id=\"divGoal\"></div>", client.Html);
                    Assert.Contains("\"AutoCompleteAsyn.aspx?type=\" + (team ? \"getuserteamsalesgoaldetail\" : \"getusersalesgoaldetail\")", client.Html);
                    Assert.Contains("<label for=\"rblSales_1\">团队</label>", client.Html);

                    // The script's request for the personal figures, before and after an order of today.
                    string before = client.Get("AutoCompleteAsyn.aspx?type=getusersalesgoaldetail&words=1&condition=");
                    Assert.Equal(4500m, Figure(before, "Goal"));
                    db.ExecuteNonqueryWithParam("INSERT INTO SALES_ORDER (SO_ORDER_NO, SO_ORDER_DT, SO_SALES_NO, SO_ORDER_STATUS, SO_TOTAL) VALUES (@n, @d, N'1', 1, 800)",
                        new SqlParameter("@n", order), new SqlParameter("@d", DateTime.Now));
                    string after = client.Get("AutoCompleteAsyn.aspx?type=getusersalesgoaldetail&words=1&condition=");
                    Assert.Equal(Figure(before, "MTD") + 800m, Figure(after, "MTD"));
                    // 团队: the team's figures of this year.
                    Assert.Contains("\"Items\":{\"Salesperson\":\"admin\"", client.Get("AutoCompleteAsyn.aspx?type=getuserteamsalesgoaldetail&words=1&condition=" + DateTime.Today.Year));
                }
            }
            finally
            {
                db.ExecuteNonquery("DELETE FROM SALES_ORDER WHERE SO_ORDER_NO = N'" + order + "'");
                db.ExecuteNonquery("DELETE FROM SALES_GOAL_DETAIL WHERE SGD_SGO_KEY = " + key);
                db.ExecuteNonquery("DELETE FROM SALES_GOAL WHERE SGO_KEY = " + key);
            }
        }
    }
}
