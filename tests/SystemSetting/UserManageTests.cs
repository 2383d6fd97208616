/*
 * Tests the older user-management screens against the running site: Users for search and delete,
 * UserInfo for create and edit, and UserPermission for per-program rights. Each test makes its own
 * employees through EmployeeListTests.NewEmployee, then users with fresh IDs, so runs do not
 * collide. The employee picker hands its choice to UserInfo through the session, so PickEmployee
 * must run on the same client before UserInfo is loaded. Results are checked both in the returned
 * HTML and directly in the database through SqlHelper.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Lorrolio.CRMS.Common;
using Xunit;

namespace Lorrolio.CRMS.Tests.SystemSetting
{
    /// <summary>The older user screens: Users (search, delete) with UserInfo (create, edit) and UserPermission (the user's rights per program).</summary>
    [Collection("site")]
    public class UserManageTests
    {
        private readonly SiteFixture site;

        public UserManageTests(SiteFixture site)
        {
            this.site = site;
        }

        private static string NewUserID()
        {
            // Gives "um" plus 10 hex digits, 12 characters in all; every ID made here shares the
            // prefix "um", which the delete test searches by.
            return "um" + Guid.NewGuid().ToString("N").Substring(0, 10);
        }

        /// <summary>Chooses in UserInfo's employee picker (htmlbtnFind opens EmployeeSelect, which hands its choice over in the session) the employee of that name.</summary>
        internal static void PickEmployee(WebFormsClient client, string name)
        {
            client.Get("SystemSetting/EmployeeSelect.aspx?operate=find");
            client.Post(new Dictionary<string, string> { { "txtEmployeeName", name }, { "btnSearch", "x" } });
            // Finds the __doPostBack target of the result link whose text is exactly the name; the
            // quotes are HTML-encoded as &#39;. Posting it as __EVENTTARGET acts as clicking that
            // link.
            client.Post(new Dictionary<string, string> { { "__EVENTTARGET", Regex.Match(client.Html, "__doPostBack\\(&#39;([^&]*)&#39;,&#39;&#39;\\)\">" + name + "<").Groups[1].Value }, { "__EVENTARGUMENT", "" } });
        }

        /// <summary>A user of the employee of that name (made on EmployeeInfo beforehand), picked as UserInfo asks.</summary>
        private static void CreateUser(WebFormsClient client, string userID, string state, string employee)
        {
            // The picked employee waits in the session, so the picker must run before UserInfo is
            // opened.
            PickEmployee(client, employee);
            client.Get("SystemSetting/UserManage/UserInfo.aspx");
            client.Post(new Dictionary<string, string> { { "txtUserID", userID }, { "txtPassWord", "pw" }, { "drpRole", "1" }, { "drpState", state }, { "btnCreate", "" } });
            // The page answers a successful create with this script, so it serves as the success
            // marker.
            Assert.Contains("<script>ShowConform()</script>", client.Html);
        }

        /// <summary>The user IDs in the Users grid, each with its row's name, state and role cells.</summary>
        private static List<string> Rows(string html, string prefix)
        {
            List<string> rows = new List<string>();
            // Matches four adjacent cells whose first begins with the prefix; the fourth may carry
            // attributes. A row b, 员b, 停用, 市场部 becomes "b|员b|停用|市场部".
            foreach (Match m in Regex.Matches(html, "<td>(" + prefix + "[^<]*)</td><td>([^<]*)</td><td>([^<]*)</td><td[^>]*>([^<]*)</td>"))
                rows.Add(m.Groups[1].Value + "|" + m.Groups[2].Value + "|" + m.Groups[3].Value + "|" + m.Groups[4].Value);
            return rows;
        }

        [Fact]
        public void UsersCreatedAndEdited_AreFoundBySearch_AndDeleted()
        {
            string a = NewUserID(), b = NewUserID(), prefix = a.Substring(0, 2);
            EmployeeListTests.NewEmployee("员" + a);
            EmployeeListTests.NewEmployee("员" + b);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                CreateUser(client, a, "0", "员" + a);
                CreateUser(client, b, "0", "员" + b);
                // The stored password is the MD5 hex that FormsAuthentication produces for "pw".
                Assert.Equal(FormsAuthenticationMd5("pw"), SqlHelper.GetInstance().ExecuteScalar("SELECT USER_PASSWORD FROM users WHERE USER_ID = N'" + a + "'"));

                // UserInfo opened for b shows its role and state; b is disabled (state 1).
                client.Get("SystemSetting/UserManage/UserInfo.aspx?UserID=" + b);
                Assert.Contains("value=\"" + b + "\" name=\"txtUserID\"", client.Html);
                Assert.DoesNotContain("name=\"btnCreate\"", client.Html);
                client.Post(new Dictionary<string, string> { { "drpState", "1" }, { "txtPassWord", "pw2" }, { "btnUpdate", "" } });
                Assert.Contains("alert('保存成功')", client.Html);

                client.Get("SystemSetting/UserManage/Users.aspx");
                client.Post(new Dictionary<string, string> { { "txtUserID", b }, { "drpActive", "1" }, { "btnSearch", "" } });
                // State 1 shows as 停用 and role 1 as 市场部; only b matches both the ID and drpActive
                // 1.
                Assert.Equal(new[] { b + "|员" + b + "|停用|市场部" }, Rows(client.Html, b).ToArray());
                client.Post(new Dictionary<string, string> { { "txtUserID", a }, { "drpActive", "1" }, { "btnSearch", "" } });
                // a still has state 0, so the filter on state 1 returns no rows for it.
                Assert.Empty(Rows(client.Html, a));
                client.Post(new Dictionary<string, string> { { "txtUserID", a }, { "drpActive", "0" }, { "btnSearch", "" } });
                Assert.Equal(new[] { a + "|员" + a + "|正常|市场部" }, Rows(client.Html, a).ToArray());

                // Both ticked and deleted: the list (still searching by a) comes back without them.
                client.Post(new Dictionary<string, string> { { "txtUserID", prefix }, { "drpActive", "-1" }, { "btnSearch", "" } });
                Dictionary<string, string> delete = new Dictionary<string, string> { { "btnDelete", "" } };
                // The lazy .*? keeps each match within one row, from that row's select box to its
                // ID cell.
                foreach (Match m in Regex.Matches(client.Html, "name=\"(gvResult\\$ctl\\d+\\$chkSingleSelect)\" /></td><td>.*?<td>(" + a + "|" + b + ")</td>"))
                    delete[m.Groups[1].Value] = "on";
                // Three entries: btnDelete plus the two ticked boxes, proving both rows were
                // found.
                Assert.Equal(3, delete.Count);
                client.Post(delete);
                Assert.Contains("alert('成功删除记录!')", client.Html);
                Assert.Empty(Rows(client.Html, a));
                // The database check confirms the rows are gone, not just hidden by the grid.
                Assert.Equal(0, Convert.ToInt32(SqlHelper.GetInstance().ExecuteScalar("SELECT COUNT(*) FROM users WHERE USER_ID IN (N'" + a + "', N'" + b + "')")));
            }
        }

        private static string EmployeeOf(string userID)
        {
            return Convert.ToString(SqlHelper.GetInstance().ExecuteScalar("SELECT USER_EMP_KEY FROM users WHERE USER_ID = N'" + userID + "'"));
        }

        [Fact]
        public void Save_KeepsTheUsersEmployee_UnlessAnotherIsPickedInEmployeeSelect()
        {
            string name = "换" + Guid.NewGuid().ToString("N").Substring(0, 8);
            string first = EmployeeListTests.NewEmployee(name + "甲"), second = EmployeeListTests.NewEmployee(name + "乙");
            // NewEmployee is expected to leave a user row for the new employee; that user's ID is
            // read by the employee key.
            string a = Convert.ToString(SqlHelper.GetInstance().ExecuteScalar("SELECT USER_ID FROM users WHERE USER_EMP_KEY = N'" + first + "'"));
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                client.Get("SystemSetting/UserManage/UserInfo.aspx?UserID=" + a);
                // Renames the user while no employee was picked, so the stored employee must stay
                // first.
                client.Post(new Dictionary<string, string> { { "txtUserID", a + "x" }, { "txtPassWord", "pw" }, { "btnUpdate", "" } });
                Assert.Contains("alert('保存成功')", client.Html);
                Assert.Equal(first, EmployeeOf(a + "x"));

                // The page's employee picker (htmlbtnFind opens EmployeeSelect): the second employee chosen, then the user saved again.
                PickEmployee(client, name + "乙");
                // UserInfo is reloaded after picking so that its save reads the session choice.
                client.Get("SystemSetting/UserManage/UserInfo.aspx?UserID=" + a + "x");
                client.Post(new Dictionary<string, string> { { "txtUserID", a + "y" }, { "txtPassWord", "pw" }, { "btnUpdate", "" } });
                Assert.Contains("alert('保存成功')", client.Html);
                Assert.Equal(second, EmployeeOf(a + "y"));
            }
        }

        private static string FormsAuthenticationMd5(string password)
        {
            // HashPasswordForStoringInConfigFile with "MD5" returns the digest as hex, as the
            // users table stores it.
            return System.Web.Security.FormsAuthentication.HashPasswordForStoringInConfigFile(password, "MD5");
        }

        [Fact]
        public void UserDeletedWhileOpen_IsNotSaved()
        {
            string a = NewUserID();
            EmployeeListTests.NewEmployee("员" + a);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                CreateUser(client, a, "0", "员" + a);
                client.Get("SystemSetting/UserManage/UserInfo.aspx?UserID=" + a);
                // The row is removed between loading the form and saving it, so the update finds
                // nothing to change.
                SqlHelper.GetInstance().ExecuteNonquery("DELETE FROM users WHERE USER_ID = N'" + a + "'");
                client.Post(new Dictionary<string, string> { { "txtPassWord", "pw2" }, { "btnUpdate", "" } });
                Assert.Contains("alert('保存失败!请重新输入.')", client.Html);
            }
        }

        [Fact]
        public void Permissions_TickedAndSaved_AreShownAgain()
        {
            string a = NewUserID();
            EmployeeListTests.NewEmployee("员" + a);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                CreateUser(client, a, "0", "员" + a);
                client.Get("SystemSetting/UserManage/UserPermission.aspx?UserID=" + a);
                Assert.Contains("<span id=\"labState\">正常</span>", client.Html);
                // The first module (1) opens, its programs by name: 客户资料 (10010) in row ctl02, 联系人管理 in ctl03; the boxes follow PermissionTerm.xml (Execute … Print).
                Assert.Contains("<td>客户资料</td>", client.Html);
                Assert.Contains(">营销管理</a>", client.Html);
                // Names follow gvPermission$ctlRR$ctlCC: row ctl02 is the first program, the
                // second part is the box's column. Boxes not posted count as unticked.
                client.Post(new Dictionary<string, string> { { "gvPermission$ctl02$ctl00", "on" }, { "gvPermission$ctl02$ctl02", "on" }, { "gvPermission$ctl03$ctl07", "on" }, { "btnOK", "" } });
                Assert.Contains("alert('权限信息修改成功！')", client.Html);
                // UC_CNTL holds one character per box: ctl00 and ctl02 of row 10010 give positions
                // 0 and 2 set, so "10100000".
                Assert.Equal("10100000", SqlHelper.GetInstance().ExecuteScalar("SELECT UC_CNTL FROM USER_CONTROL WHERE UC_USER_ID = N'" + a + "' AND UC_PROG = N'10010' AND UC_TYPE = 0"));

                client.Get("SystemSetting/UserManage/UserPermission.aspx?UserID=" + a);
                // Reloading shows exactly the three boxes posted before, in page order.
                Assert.Equal(new[] { "ctl02$ctl00", "ctl02$ctl02", "ctl03$ctl07" }, Checked(client.Html));
                // Another module's programs come with no rights.
                client.Post(new Dictionary<string, string> { { "__EVENTTARGET", "tvModel" }, { "__EVENTARGUMENT", "sel|4" } });
                Assert.Contains("<td>外出拜访；旧版：订单</td>", client.Html);
                Assert.Empty(Checked(client.Html));

                // A user deleted meanwhile has no rights to show.
                SqlHelper.GetInstance().ExecuteNonquery("DELETE FROM users WHERE USER_ID = N'" + a + "'");
                // Selecting a node after the user is gone makes the page report the rights error
                // and leave out the permission table.
                client.Post(new Dictionary<string, string> { { "__EVENTTARGET", "tvModel" }, { "__EVENTARGUMENT", "sel|0" } });
                Assert.Contains("alert('用户权限错误！')", client.Html);
                Assert.DoesNotContain("id=\"permission\"", client.Html);
            }
        }

        private static string[] Checked(string html)
        {
            List<string> boxes = new List<string>();
            // Collects the row$column part of every checked box, e.g. "ctl02$ctl00".
            foreach (Match m in Regex.Matches(html, "name=\"gvPermission\\$(ctl\\d+\\$ctl\\d+)\" checked=\"checked\""))
                boxes.Add(m.Groups[1].Value);
            return boxes.ToArray();
        }
    }
}
