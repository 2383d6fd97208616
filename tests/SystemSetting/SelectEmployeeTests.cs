using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Text.RegularExpressions;
using Lorrolio.CRMS.Common;
using Xunit;

namespace Lorrolio.CRMS.Tests.SystemSetting
{
    /// <summary>
    /// 027: picking employees in the selection dialog (SystemSetting/SelectEmployee_sub), one or several, over HTTP.
    /// </summary>
    [Collection("site")]
    public class SelectEmployeeTests
    {
        private static readonly SqlHelper db = SqlHelper.GetInstance();
        private const string Page = "SystemSetting/SelectEmployee_sub.aspx";
        private readonly SiteFixture site;

        public SelectEmployeeTests(SiteFixture site)
        {
            this.site = site;
        }

        /// <summary>An employee with his log-in account (no screen of the build enters them); returns his number.</summary>
        private static string NewEmployee(string name, int userState)
        {
            string no = "SE" + Guid.NewGuid().ToString("N").Substring(0, 10);
            db.ExecuteNonqueryWithParam("INSERT INTO EMPLOYEE (EMP_EMP_NO, EMP_NAME, EMP_DEPT_NO, EMP_JOB_CD, EMP_MOBILE_PHONE_NO) VALUES (@no, @n, 1, 1, N'13800000000')",
                new SqlParameter("@no", no), new SqlParameter("@n", name));
            db.ExecuteNonqueryWithParam("INSERT INTO USERS (USER_ID, USER_PASSWORD, USER_EMP_KEY, USER_GRP_ID, USER_STATE_CD) VALUES (@no, N'x', @no, 1, @s)",
                new SqlParameter("@no", no), new SqlParameter("@s", userState));
            return no;
        }

        private static string Grid(string html)
        {
            return Regex.Match(html, "<table[^>]*id=\"gvEmployee\".*?</table>", RegexOptions.Singleline).Value;
        }

        private static Dictionary<string, string> Search(string name)
        {
            return new Dictionary<string, string> { { "txtEmpName", name }, { "btSearch", "x" } };
        }

        [Fact]
        public void SelectSeveral_FindsTheEmployeesByNameAndReturnsTheChosen()
        {
            string name = "员" + Guid.NewGuid().ToString("N").Substring(0, 8);
            string first = NewEmployee(name + "甲", 0);
            string second = NewEmployee(name + "乙", 0);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                client.Get(Page + "?SearchType=multi");
                client.Post(Search(name));
                string grid = Grid(client.Html);
                Assert.Contains("value=\"" + first + "\"", grid);
                Assert.Contains("value=\"" + second + "\"", grid);
                Assert.DoesNotContain(">admin<", grid);
                Assert.Contains("13800000000", grid);

                string box = Regex.Match(grid, "name=\"([^\"]*ckbSelect)\"[^>]*>(?:(?!ckbSelect).)*value=\"" + second + "\"", RegexOptions.Singleline).Groups[1].Value;
                Assert.NotEmpty(box);
                client.Post(new Dictionary<string, string> { { box, "on" }, { "btnOK", "x" } });
                Assert.Contains("<script>CloseWindow()</script>", client.Html);
            }
        }

        [Fact]
        public void SelectOne_ReturnsAnActiveEmployeeButNotADisabledOne()
        {
            string name = "员" + Guid.NewGuid().ToString("N").Substring(0, 8);
            string active = NewEmployee(name + "甲", 0);
            string disabled = NewEmployee(name + "乙", 1);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                client.Get(Page + "?SearchType=single");
                Assert.DoesNotContain("id=\"btnOK\"", client.Html);
                client.Post(Search(name));
                string grid = Grid(client.Html);
                Assert.Contains("returnVal(&#39;" + active + "&#39;,&#39;" + name + "甲&#39;", grid);
                Assert.DoesNotContain("returnVal(&#39;" + disabled, grid);
                Assert.Contains(name + "乙", grid);
            }
        }

        [Fact]
        public void Search_WithNoMatch_LeavesNothingToConfirm()
        {
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                client.Get(Page + "?SearchType=multi");
                client.Post(Search("无此员工" + Guid.NewGuid().ToString("N")));
                Assert.DoesNotContain("ckbSelect", Grid(client.Html));
                Assert.Matches("<input[^>]*name=\"btnOK\"[^>]*disabled=\"disabled\"", client.Html);
            }
        }
    }
}
