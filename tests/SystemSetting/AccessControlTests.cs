/*
 * Works AccessControl.aspx as the administrator in two modes picked by radType: by role, which
 * finds a role with drpRole, and by user, which finds one with txtUser. A role's rights are saved
 * per program as eight-character UC_CNTL strings in USER_CONTROL, with UC_TYPE 1 for a role and 0
 * for a user. Giving a user a role copies the role's strings into the user's own rows. Each post
 * repeats radType so the page stays in the mode being tested. The group test changes role 1's
 * group and puts 0 back in a finally block.
 */
using System;
using System.Collections.Generic;
using Lorrolio.CRMS.Common;
using Xunit;

namespace Lorrolio.CRMS.Tests.SystemSetting
{
    /// <summary>AccessControl: a role's rights per program, a user's rights taken over from a role, and the role's group.</summary>
    [Collection("site")]
    public class AccessControlTests
    {
        private readonly SiteFixture site;

        public AccessControlTests(SiteFixture site)
        {
            this.site = site;
        }

        private static object Scalar(string sql)
        {
            return SqlHelper.GetInstance().ExecuteScalar(sql);
        }

        [Fact]
        public void RoleRights_AreSaved_AndAUserTakesThemOverWithTheRole()
        {
            string user = "ac" + Guid.NewGuid().ToString("N").Substring(0, 10);
            // Role 1's stored rights are removed first, so the strings asserted below hold only
            // the two boxes ticked in this test.
            SqlHelper.GetInstance().ExecuteNonquery("DELETE FROM USER_CONTROL WHERE UC_USER_ID = N'1' AND UC_TYPE = 1");
            // Creates the employee, then the user is created for that employee on UserInfo with
            // role 1.
            EmployeeListTests.NewEmployee("员" + user);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                // The user, as UserInfo enters it, of the employee picked there.
                UserManageTests.PickEmployee(client, "员" + user);
                client.Get("SystemSetting/UserManage/UserInfo.aspx");
                client.Post(new Dictionary<string, string> { { "txtUserID", user }, { "txtPassWord", "pw" }, { "drpRole", "1" }, { "drpState", "0" }, { "btnCreate", "" } });

                // The role 市场部: its group is shown, modules and programs by name, and its rights in the first module (1) are ticked and saved.
                client.Get("SystemSetting/Permission/AccessControl.aspx");
                client.Post(new Dictionary<string, string> { { "radType", "radRole" }, { "drpRole", "1" }, { "btnFind", "" } });
                Assert.Contains("<span id=\"labRole\">市场部</span>", client.Html);
                // The group 0 is shown selected; RoleGroup_IsChanged resets role 1 to 0 afterwards
                // so this holds.
                Assert.Contains("<option selected=\"selected\" value=\"0\">默认</option>", client.Html);
                Assert.Contains("<td>客户资料</td><td>10010</td>", client.Html);
                Assert.Contains(">营销管理</a>", client.Html);
                // The ctlNN after gvPermission numbers the rows from ctl02, program 10010 first
                // and 10020 second. The second ctlNN is the box's position in the string, counting
                // from 0. So ctl02$ctl01 sets the second character for 10010 (01000000), and
                // ctl03$ctl04 sets the fifth for 10020 (00001000).
                client.Post(new Dictionary<string, string> { { "radType", "radRole" }, { "gvPermission$ctl02$ctl01", "on" }, { "gvPermission$ctl03$ctl04", "on" }, { "btnOK", "" } });
                Assert.Contains("alert('权限信息修改成功！')", client.Html);
                Assert.Equal("01000000", Scalar("SELECT UC_CNTL FROM USER_CONTROL WHERE UC_USER_ID = N'1' AND UC_PROG = N'10010' AND UC_TYPE = 1"));
                Assert.Equal("00001000", Scalar("SELECT UC_CNTL FROM USER_CONTROL WHERE UC_USER_ID = N'1' AND UC_PROG = N'10020' AND UC_TYPE = 1"));

                // The user: found with the role, which it takes over with the role's rights.
                client.Post(new Dictionary<string, string> { { "radType", "radUser" }, { "txtUser", user }, { "btnFind", "" } });
                Assert.Contains("<span id=\"labUser\">" + user + "</span>", client.Html);
                Assert.Contains("name=\"hidRoleID\" id=\"hidRoleID\" type=\"hidden\" value=\"1\"", client.Html);
                // Applying role 1 to the user copies its saved string for 10020 into the user's
                // own row, with UC_TYPE 0.
                client.Post(new Dictionary<string, string> { { "radType", "radUser" }, { "txtUser", user }, { "drpChooseRole", "1" }, { "btnOKRole", "" } });
                Assert.Contains("alert('系统角色权限更改，已有权限！')", client.Html);
                Assert.Equal("00001000", Scalar("SELECT UC_CNTL FROM USER_CONTROL WHERE UC_USER_ID = N'" + user + "' AND UC_PROG = N'10020' AND UC_TYPE = 0"));
                client.Post(new Dictionary<string, string> { { "radType", "radUser" }, { "txtUser", user }, { "btnFind", "" } });
                // Found again, the user shows the copied right for 10010 as a ticked box.
                Assert.Contains("name=\"gvPermission$ctl02$ctl01\" checked=\"checked\"", client.Html);

                // A user that does not exist has no rights to show.
                client.Post(new Dictionary<string, string> { { "radType", "radUser" }, { "txtUser", "no-such-user" }, { "btnFind", "" } });
                Assert.Contains("alert('用户权限错误！')", client.Html);
                // For an unknown user, the page alerts and leaves out the permission table.
                Assert.DoesNotContain("id=\"permission\"", client.Html);
            }
        }

        [Fact]
        public void RoleGroup_IsChanged()
        {
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                try
                {
                    client.Get("SystemSetting/Permission/AccessControl.aspx");
                    client.Post(new Dictionary<string, string> { { "radType", "radRole" }, { "drpRole", "1" }, { "btnFind", "" } });
                    client.Post(new Dictionary<string, string> { { "radType", "radRole" }, { "drpGroup", "-1" }, { "btnOKGroup", "" } });
                    Assert.Contains("alert('用户组权限已更改，已经有权限！')", client.Html);
                    // Group -1 is stored in UR_GRP_NM of role 1.
                    Assert.Equal(-1, Convert.ToInt32(Scalar("SELECT UR_GRP_NM FROM user_role WHERE UR_ID = 1")));
                }
                finally
                {
                    // Restores group 0 even when an assert fails, which
                    // RoleRights_AreSaved_AndAUserTakesThemOverWithTheRole expects to see
                    // selected.
                    SqlHelper.GetInstance().ExecuteNonquery("UPDATE user_role SET UR_GRP_NM = 0 WHERE UR_ID = 1");
                }
            }
        }
    }
}
