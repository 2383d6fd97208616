using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Text.RegularExpressions;
using Lorrolio.CRMS.Common;
using Xunit;

namespace Lorrolio.CRMS.Tests.SystemSetting
{
    /// <summary>
    /// 034: choosing an employee in SystemSetting/EmployeeSelect, which hands him to the calling screen
    /// through Session["EmployeeExtend"] (here 035's sales costs), over HTTP.
    /// </summary>
    [Collection("site")]
    public class EmployeeSelectTests
    {
        private static readonly SqlHelper db = SqlHelper.GetInstance();
        private const string Page = "SystemSetting/EmployeeSelect.aspx";
        private readonly SiteFixture site;

        public EmployeeSelectTests(SiteFixture site)
        {
            this.site = site;
        }

        /// <summary>An employee with his log-in account (EmployeeEdit is not in the build yet); returns his number.</summary>
        private static string NewEmployee(string name, int userState)
        {
            string no = "ES" + Guid.NewGuid().ToString("N").Substring(0, 10);
            db.ExecuteNonqueryWithParam("INSERT INTO EMPLOYEE (EMP_EMP_NO, EMP_NAME, EMP_DEPT_NO, EMP_JOB_CD, EMP_PHONE_NO) VALUES (@no, @n, 1, 1, N'02100000000')",
                new SqlParameter("@no", no), new SqlParameter("@n", name));
            db.ExecuteNonqueryWithParam("INSERT INTO USERS (USER_ID, USER_PASSWORD, USER_EMP_KEY, USER_GRP_ID, USER_STATE_CD) VALUES (@no, N'x', @no, 1, @s)",
                new SqlParameter("@no", no), new SqlParameter("@s", userState));
            return no;
        }

        private static string Grid(string html)
        {
            return Regex.Match(html, "<table[^>]*id=\"gvEmployee\".*?</table>", RegexOptions.Singleline).Value;
        }

        [Fact]
        public void Choose_HandsTheEmployeeToTheSalesCostSearch()
        {
            string name = "择" + Guid.NewGuid().ToString("N").Substring(0, 8);
            string first = NewEmployee(name + "甲", 0);
            string second = NewEmployee(name + "乙", 0);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                client.Get(Page + "?SearchType=search");
                client.Post(new Dictionary<string, string> { { "txtEmployeeName", name }, { "btnSearch", "x" } });
                string grid = Grid(client.Html);
                Assert.Contains(name + "甲", grid);
                Assert.Contains("02100000000", grid);
                string link = Regex.Match(grid, "__doPostBack\\(&#39;([^&]*)&#39;,&#39;&#39;\\)\">" + name + "乙<").Groups[1].Value;
                Assert.NotEmpty(link);
                client.Post(new Dictionary<string, string> { { "__EVENTTARGET", link }, { "__EVENTARGUMENT", "" } });
                Assert.Contains("window.returnValue=1;window.close()", client.Html);

                client.Get("SalesBehavior/SalesCost/SalesCostGeneral.aspx");
                client.Post(new Dictionary<string, string> { { "imgSaleManSel.x", "1" }, { "imgSaleManSel.y", "1" } });
                Assert.Matches("id=\"iptSaleMan\"[^>]*value=\"" + name + "乙\"|value=\"" + name + "乙\"[^>]*id=\"iptSaleMan\"", client.Html);
                Assert.Contains("value=\"" + second + "\"", client.Html);
                Assert.DoesNotContain(first, client.Html);
            }
        }

        [Fact]
        public void Search_ListsNoDisabledUser()
        {
            string name = "择" + Guid.NewGuid().ToString("N").Substring(0, 8);
            NewEmployee(name + "甲", 0);
            NewEmployee(name + "乙", 1);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                client.Get(Page + "?SearchType=search");
                client.Post(new Dictionary<string, string> { { "txtEmployeeName", name }, { "btnSearch", "x" } });
                Assert.Contains(name + "甲", Grid(client.Html));
                Assert.DoesNotContain(name + "乙", Grid(client.Html));
            }
        }
    }
}
