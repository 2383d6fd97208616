/*
 * Tests user groups and per-user rights through UserGroupList, EmployeeInfo and AutoCompleteAsyn,
 * checking the rows the pages write with the shared SqlHelper and, for a new user, with
 * Authorization.Validate. Groups and logins take random suffixes so runs don't collide, and
 * finally blocks delete what was made. NewGroup ticks boxes by their posted names
 * gvPermission$ctlNN$ctlMM, where the row picks the program and the column the operation, and
 * Rights reads the saved rows back as a sorted program:operation string for comparison.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Lorrolio.CRMS.Common;
using Xunit;

namespace Lorrolio.CRMS.Tests.SystemSetting
{
    /// <summary>UserGroupList: user groups with their rights per program (USER_GROUP_RIGHT, the rows Authorization.Validate
    /// reads: bit n of a program's string is operation n) and a user's own rights (USER_CONTROL, opened from EmployeeList).</summary>
    [Collection("site")]
    public class UserGroupListTests
    {
        /// <summary>
        /// One SqlHelper, shared by the tests, reads the rights rows and removes what the tests
        /// made.
        /// </summary>
        private static readonly SqlHelper db = SqlHelper.GetInstance();
        private readonly SiteFixture site;

        public UserGroupListTests(SiteFixture site)
        {
            this.site = site;
        }

        private static string Rights(string group)
        {
            System.Data.DataTable dt = null;
            // Rows come back ordered by program, then operation, so the result can be compared as
            // plain text.
            db.LoadData("SELECT R.UGR_FUNCTION, R.UGR_OPERATE FROM USER_GROUP_RIGHT R INNER JOIN USER_GROUP G ON G.UG_ID = R.UGR_UG_ID WHERE G.UG_GROUP_NAME = N'" + group + "' ORDER BY R.UGR_FUNCTION, R.UGR_OPERATE", ref dt);
            string text = "";
            // Builds e.g. "10010:1 10010:2 10020:5 ", each pair followed by a space; a group with
            // no rights, or none of that name, gives an empty string.
            foreach (System.Data.DataRow dr in dt.Rows) text += dr[0] + ":" + dr[1] + " ";
            return text;
        }

        /// <summary>A new group with two programs' rights (KHZL execute and review, LXRGL delete) from the first class's tab.
        /// The boxes render without a value, so a checked one is posted as a browser does, "on".</summary>
        private static void NewGroup(WebFormsClient client, string name)
        {
            client.Get("SystemSetting/UserGroupList.aspx");
            client.Post(new Dictionary<string, string> { { "btnNew", "新增" } });
            // Row ctl02 columns 0 and 1 and row ctl03 column 4 are saved as 10010:1, 10010:2 and
            // 10020:5, so column n stands for operation n+1.
            client.Post(new Dictionary<string, string> { { "txtName", name }, { "gvPermission$ctl02$ctl00", "on" }, { "gvPermission$ctl02$ctl01", "on" }, { "gvPermission$ctl03$ctl04", "on" }, { "btnSave", "保存" } });
        }

        [Fact]
        public void AGroupIsEnteredEditedAndDeletedAndATakenNameRefused()
        {
            // A random six-hex-digit suffix keeps each run's group name its own.
            string name = "组" + Guid.NewGuid().ToString("N").Substring(0, 6);
            try
            {
                using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
                {
                    NewGroup(client, name);
                    Assert.Contains("保存成功！", client.Html);
                    Assert.Equal("10010:1 10010:2 10020:5 ", Rights(name));

                    // Saving the same name again is refused with the group-exists message.
                    NewGroup(client, name);
                    Assert.Contains("该用户组已存在！", client.Html);

                    // Picked in the tree, its rights come back checked; renamed and given LXRGL's print too.
                    client.Get("SystemSetting/UserGroupList.aspx");
                    // Reads the tree node's postback argument, sel| and the id, from the link with
                    // the group's name; it is raised on tvGroupList to open the group.
                    string node = Regex.Match(client.Html, "&#39;(sel\\|\\d+)&#39;\\)\"[^>]*>" + name + "<").Groups[1].Value;
                    client.Post(new Dictionary<string, string> { { "__EVENTTARGET", "tvGroupList" }, { "__EVENTARGUMENT", node } });
                    Assert.Contains("name=\"gvPermission$ctl02$ctl01\" checked=\"checked\"", client.Html);
                    // An unchecked box renders without checked, ending straight in />.
                    Assert.Contains("name=\"gvPermission$ctl02$ctl02\" />", client.Html);
                    // Every box to keep is posted again, since boxes not posted save as unchecked;
                    // ctl03$ctl07 adds 10020:8.
                    client.Post(new Dictionary<string, string> { { "txtName", name + "B" }, { "gvPermission$ctl02$ctl00", "on" }, { "gvPermission$ctl02$ctl01", "on" }, { "gvPermission$ctl03$ctl04", "on" }, { "gvPermission$ctl03$ctl07", "on" }, { "btnSave", "保存" } });
                    Assert.Contains("保存成功！", client.Html);
                    Assert.Equal("10010:1 10010:2 10020:5 10020:8 ", Rights(name + "B"));

                    // Delete acts on the group opened in the tree; both its row and its rights
                    // rows go.
                    client.Post(new Dictionary<string, string> { { "btnDelete", "删除" } });
                    Assert.Equal(0, Convert.ToInt32(db.ExecuteScalar("SELECT COUNT(1) FROM USER_GROUP WHERE UG_GROUP_NAME = N'" + name + "B'")));
                    Assert.Equal("", Rights(name + "B"));
                }
            }
            finally
            {
                // LIKE with the name as prefix also catches the renamed group, name + B.
                db.ExecuteNonquery("DELETE FROM USER_GROUP_RIGHT WHERE UGR_UG_ID IN (SELECT UG_ID FROM USER_GROUP WHERE UG_GROUP_NAME LIKE N'" + name + "%')");
                db.ExecuteNonquery("DELETE FROM USER_GROUP WHERE UG_GROUP_NAME LIKE N'" + name + "%'");
            }
        }

        [Fact]
        public void AUserHasHisGroupsRightsUntilHisOwnAreSaved()
        {
            string name = "组" + Guid.NewGuid().ToString("N").Substring(0, 6);
            string login = "ug" + Guid.NewGuid().ToString("N").Substring(0, 8);
            try
            {
                using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
                {
                    NewGroup(client, name);
                    // The group's UG_ID, chosen for the new employee and passed in the query
                    // string below.
                    string group = Convert.ToString(db.ExecuteScalar("SELECT UG_ID FROM USER_GROUP WHERE UG_GROUP_NAME = N'" + name + "'"));
                    client.Get("SystemSetting/EmployeeInfo.aspx?op=1");
                    // The department picker is posted as its hidden id and its shown text.
                    client.Post(new Dictionary<string, string> {
                        { "txtEmpName", "员工" + login }, { "txtTel", "021-5555" }, { "txtEmail", login + "@example.com" }, { "txtLoginName", login }, { "txtPassword", "pw1" }, { "txtConfirmPassword", "pw1" },
                        { "ddlDept$hfdeptid", "1" }, { "ddlDept$divshow", "总公司" }, { "ddlGroup", group }, { "btnSave", "保存" } });
                    Assert.Equal(group, Convert.ToString(db.ExecuteScalar("SELECT USER_GRP_ID FROM USERS WHERE USER_ID = N'" + login + "'")));
                    // With no USER_CONTROL rows of his own the user gets his group's rights: KHZL
                    // execute is granted, print is not.
                    Assert.True(Authorization.Validate(login, Function.KHZL, Operate.Execute));
                    Assert.False(Authorization.Validate(login, Function.KHZL, Operate.Print));

                    // Opened for the user as EmployeeList's link does: his group's rights, saved as his own with KHZL's print added.
                    client.Get("SystemSetting/UserGroupList.aspx?userId=" + login + "&userGroup=" + group);
                    Assert.Contains("value=\"" + login + "\"", client.Html);
                    Assert.Contains("name=\"gvPermission$ctl02$ctl00\" checked=\"checked\"", client.Html);
                    client.Post(new Dictionary<string, string> { { "gvPermission$ctl02$ctl00", "on" }, { "gvPermission$ctl02$ctl01", "on" }, { "gvPermission$ctl02$ctl07", "on" }, { "gvPermission$ctl03$ctl04", "on" }, { "btnSave", "保存" } });
                    Assert.Contains("保存成功！", client.Html);
                    // Own rights are one eight-character string per program, position n+1 set for
                    // column n: columns 0, 1 and 7 of 10010 give 11000001, column 4 of 10020 gives
                    // 00001000.
                    Assert.Equal("11000001", Convert.ToString(db.ExecuteScalar("SELECT UC_CNTL FROM USER_CONTROL WHERE UC_USER_ID = N'" + login + "' AND UC_PROG = N'10010' AND UC_TYPE = 0")));
                    Assert.Equal("00001000", Convert.ToString(db.ExecuteScalar("SELECT UC_CNTL FROM USER_CONTROL WHERE UC_USER_ID = N'" + login + "' AND UC_PROG = N'10020' AND UC_TYPE = 0")));
                }
            }
            finally
            {
                // The user's rows go first, then the group's rights, then the group.
                db.ExecuteNonquery("DELETE FROM USER_CONTROL WHERE UC_USER_ID = N'" + login + "'");
                db.ExecuteNonquery("DELETE FROM USERS WHERE USER_ID = N'" + login + "'");
                db.ExecuteNonquery("DELETE FROM USER_GROUP_RIGHT WHERE UGR_UG_ID IN (SELECT UG_ID FROM USER_GROUP WHERE UG_GROUP_NAME = N'" + name + "')");
                db.ExecuteNonquery("DELETE FROM USER_GROUP WHERE UG_GROUP_NAME = N'" + name + "'");
            }
        }

        /// <summary>The 删除 hands deleteChk the refusal, and AutoCompleteAsyn's checkexistusers, which deleteChk asks, tells a group
        /// that has a user (made on EmployeeInfo) from an empty one.</summary>
        [Fact]
        public void AGroupWithAUserIsToldFromAnEmptyOne()
        {
            string name = "组" + Guid.NewGuid().ToString("N").Substring(0, 6);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                // The returned login's USER_GRP_ID is the group queried below as one that has a
                // user.
                string login = GroupRightsTests.GroupAndUser(client, new Dictionary<int, string> { { 10010, "11000000" } });
                NewGroup(client, name);
                // The delete button hands deleteChk both the confirmation and the refusal text.
                Assert.Contains("onclick=\"return deleteChk(&#39;确定要删除该用户组吗？&#39;,&#39;该用户组下有用户，不能删除！&#39;);\"", client.Get("SystemSetting/UserGroupList.aspx"));
                // PageFunctions.js asks checkexistusers with the id held in nodeValue.
                Assert.Contains("../AutoCompleteAsyn.aspx?type=checkexistusers&words=\" + encodeURIComponent(document.getElementById('nodeValue').value)", client.Get("js/PageFunctions.js"));
                // The reply is a script object literal: value 1 for the group that has a user, 0
                // for the empty new group.
                Assert.Equal("({value:\"1\"})", client.Get("AutoCompleteAsyn.aspx?type=checkexistusers&words=" + db.ExecuteScalar("SELECT USER_GRP_ID FROM USERS WHERE USER_ID = N'" + login + "'")));
                Assert.Equal("({value:\"0\"})", client.Get("AutoCompleteAsyn.aspx?type=checkexistusers&words=" + db.ExecuteScalar("SELECT UG_ID FROM USER_GROUP WHERE UG_GROUP_NAME = N'" + name + "'")));
            }
        }

        /// <summary>The programs and modules of the rights (USER_CONTL_DEFINE) are shown by name, here and in CustomWindowInfo's list.</summary>
        [Fact]
        public void ProgramsAndModulesAreShownByName()
        {
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                string html = client.Get("SystemSetting/UserGroupList.aspx");
                // The class is shown by its name in a UserGrounding span.
                Assert.Contains("<span class=\"UserGrounding\" nowrap=\"nowrap\">客户资源</span>", html);
                Assert.Contains(">客户资料<", html);
                html = client.Get("SystemSetting/CustomWindowInfo.aspx");
                Assert.Contains("lbtnProg&#39;,&#39;&#39;)\">客户资料</a>", html);
                // The program's code must not appear as a link text.
                Assert.DoesNotContain(">KHZL<", html);
            }
        }
    }
}
