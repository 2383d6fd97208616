using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Text.RegularExpressions;
using Lorrolio.CRMS.Common;
using Xunit;

namespace Lorrolio.CRMS.Tests.Start
{
    /// <summary>
    /// The sales-goal home page (SalesGoalErrand): its script asks the AutoCompleteAsyn host for the figures of the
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
            string order = "", name = "SGE" + Guid.NewGuid().ToString("N").Substring(0, 8);
            int key = 0;
            try
            {
                using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
                {
                    // The administrator's goal of this year on SalesGoalInfo: 4500 this month.
                    client.Get("SalesBehavior/SalesGoalInfo.aspx?op=new&&key=");
                    Assert.Contains("CloseWindow()", client.Post(new Dictionary<string, string> { { "EmpNo", "1" }, { "txtemployee", "admin" }, { "ddlYear", DateTime.Today.Year.ToString() },
                        { string.Format("gvMonthList$ctl{0:00}$txtGoalAmt", DateTime.Today.Month + 1), "4500" }, { "btnSave", "保存" } }));
                    key = Convert.ToInt32(db.ExecuteScalar("SELECT MAX(SGO_KEY) FROM SALES_GOAL WHERE SGO_EMP_NO = N'1'"));
                    client.Get("SalesGoalErrand.aspx");
                    Assert.Matches("<input[^>]*id=\"hdnEmpNo\"[^>]*value=\"1\"", client.Html);
                    Assert.Contains("<div id=\"divGoal\"></div>", client.Html);
                    Assert.Contains("\"AutoCompleteAsyn.aspx?type=\" + (team ? \"getuserteamsalesgoaldetail\" : \"getusersalesgoaldetail\")", client.Html);
                    Assert.Contains("<label for=\"rblSales_1\">团队</label>", client.Html);

                    // The script's request for the personal figures, before and after an order of today.
                    string before = client.Get("AutoCompleteAsyn.aspx?type=getusersalesgoaldetail&words=1&condition=");
                    Assert.Equal(4500m, Figure(before, "Goal"));
                    SalesBehavior.NewOrderTests.SaveOrder(client, SalesBehavior.NewOrderTests.OwnedCustomer(client, name), name, new[] { "P" + name, name, "800", "1", "800" });
                    order = SalesBehavior.NewOrderTests.Value(client.Html, "txtOrderNO");
                    string after = client.Get("AutoCompleteAsyn.aspx?type=getusersalesgoaldetail&words=1&condition=");
                    Assert.Equal(Figure(before, "MTD") + 800m, Figure(after, "MTD"));
                    // 团队: the team's figures of this year.
                    Assert.Contains("\"Items\":{\"Salesperson\":\"admin\"", client.Get("AutoCompleteAsyn.aspx?type=getuserteamsalesgoaldetail&words=1&condition=" + DateTime.Today.Year));
                }
            }
            finally
            {
                db.ExecuteNonquery("DELETE FROM SALES_ORDER_DETAIL WHERE SOD_ORDER_NO = N'" + order + "'; DELETE FROM SALES_ORDER WHERE SO_ORDER_NO = N'" + order + "'");
                db.ExecuteNonquery("DELETE FROM SALES_GOAL_DETAIL WHERE SGD_SGO_KEY = " + key);
                db.ExecuteNonquery("DELETE FROM SALES_GOAL WHERE SGO_KEY = " + key);
            }
        }
    }
}
