using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Text.RegularExpressions;
using Lorrolio.CRMS.Common;
using Xunit;

namespace Lorrolio.CRMS.Tests.SalesBehavior
{
    /// <summary>
    /// 036's customer demands: the new/edit dialog (AddCustomerDemand), the list with its search and
    /// delete (CustomerDemandGeneral) and the view dialog (ShowCustomerDemand). The customer is
    /// entered as a row (the customer search dialog the code opens is not in the build).
    /// </summary>
    [Collection("site")]
    public class CustomerDemandTests
    {
        private const string List = "SalesBehavior/CustomerDemand/CustomerDemandGeneral.aspx";
        private const string Form = "SalesBehavior/CustomerDemand/AddCustomerDemand.aspx";
        private static readonly SqlHelper db = SqlHelper.GetInstance();
        private readonly SiteFixture site;

        public CustomerDemandTests(SiteFixture site)
        {
            this.site = site;
        }

        /// <summary>A customer of the given employee ("1" is the administrator's).</summary>
        private static string NewCustomer(string employee)
        {
            string key = "DC" + Guid.NewGuid().ToString("N").Substring(0, 14);
            db.ExecuteNonqueryWithParam("INSERT INTO CUST (CUST_KEY, CUS_NM_LINE, CUS_EMP_ID, CUS_ADDR_LINE1, CUS_CREATE_DT) VALUES (@k, @n, @e, N'深圳市', '2020-01-01')",
                new SqlParameter("@k", key), new SqlParameter("@n", "客户" + key), new SqlParameter("@e", employee));
            return key;
        }

        /// <summary>The new-demand dialog; the customer is the key the customer search leaves in hidEmployeeID.</summary>
        private static string Create(WebFormsClient client, string cust, string urgency, string title)
        {
            client.Get(Form);
            string key = Regex.Match(client.Html, "<input[^>]*id=\"txtCustNo\"[^>]*>").Value;
            client.Post(new Dictionary<string, string> { { "hidEmployeeID", cust }, { "ddlUrgency", urgency }, { "txtQestionTheme", title }, { "txtDescript", title + "的描述" }, { "btnSave", "保存" } });
            Assert.Contains("alert('添加客户需求问题成功!')", client.Html);
            return Regex.Match(key, "value=\"([^\"]*)\"").Groups[1].Value;
        }

        /// <summary>The list searched by customer: the data rows' cells as text.</summary>
        private static List<string> Search(WebFormsClient client, string cust)
        {
            client.Get(List);
            client.Post(new Dictionary<string, string> { { "hidCustNo", cust }, { "ddlUrgency", "-1" }, { "btnSearch", "查询" } });
            List<string> rows = new List<string>();
            foreach (Match row in Regex.Matches(client.Html, "<tr>(.*?)</tr>", RegexOptions.Singleline))
                if (row.Value.Contains("chkSelect"))
                    rows.Add(Regex.Replace(Regex.Replace(row.Groups[1].Value, "<[^>]*>", "|"), "\\s+", ""));
            return rows;
        }

        [Fact]
        public void DemandsAreEnteredViewedResolvedAndDeleted()
        {
            string cust = NewCustomer("1");
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                string first = Create(client, cust, "2", "交货期");
                string second = Create(client, cust, "1", "发票");
                List<string> rows = Search(client, cust);
                Assert.Equal(2, rows.Count);
                Assert.Contains(rows, r => r.Contains("|发票|||客户" + cust + "||一般|"));
                Assert.Contains(rows, r => r.Contains("|交货期|||客户" + cust + "||紧急|") && r.Contains("|admin||未解决|"));
                Assert.Contains("linkPath=SalesBehavior/CustomerDemand/ShowCustomerDemand.aspx&amp;id=" + first, client.Html);

                client.Get("SalesBehavior/CustomerDemand/ShowCustomerDemand.aspx?id=" + first);
                Assert.Contains(">客户" + cust + "</td>", client.Html);
                Assert.Contains(">交货期的描述</span>", client.Html);

                // Editing with a solve date resolves the demand; a resolved demand can no longer be edited or deleted.
                client.Get(Form + "?id=" + first);
                client.Post(new Dictionary<string, string> { { "ddlUrgency", "2" }, { "txtQestionTheme", "交货期" }, { "txtDescript", "交货期的描述" }, { "inpRealDate", "2030-01-10" }, { "txtSolveDecript", "已发货" }, { "btnSave", "保存" } });
                Assert.Contains("window.close();", client.Html);
                rows = Search(client, cust);
                int solved = rows.FindIndex(r => r.Contains("|交货期|"));
                Assert.Contains("|已解决|", rows[solved]);
                Assert.Matches("name=\"gvCustomerDemand\\$ctl0" + (solved + 2) + "\\$chkSelect\" disabled=\"disabled\"", client.Html);

                client.Post(new Dictionary<string, string> { { "hidCustNo", cust }, { "ddlUrgency", "-1" }, { "gvCustomerDemand$ctl0" + (3 - solved) + "$chkSelect", "on" }, { "btnDel", "删除" } });
                rows = Search(client, cust);
                Assert.Single(rows);
                Assert.Contains("|交货期|", rows[0]);
                Assert.DoesNotContain("id=" + second, client.Html);
            }
        }

        [Fact]
        public void ADemandOnAnotherEmployeesCustomerCannotBeEditedOrDeleted()
        {
            db.ExecuteNonquery("INSERT INTO EMPLOYEE (EMP_EMP_NO, EMP_NAME, EMP_DEPT_NO) SELECT N'CD-E2', N'Demand Seller', 1 WHERE NOT EXISTS (SELECT 1 FROM EMPLOYEE WHERE EMP_EMP_NO = N'CD-E2')");
            string cust = NewCustomer("CD-E2");
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                Create(client, cust, "1", "他人客户");
                Assert.Single(Search(client, cust));
                Assert.Matches("name=\"gvCustomerDemand\\$ctl02\\$chkSelect\" disabled=\"disabled\"", client.Html);
                Assert.Matches("name=\"gvCustomerDemand\\$ctl02\\$ibtnEdit\"[^>]*disedit.png", client.Html);
            }
        }
    }
}
