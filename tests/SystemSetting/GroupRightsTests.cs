using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using Lorrolio.CRMS.Common;
using Xunit;

namespace Lorrolio.CRMS.Tests.SystemSetting
{
    /// <summary>Rights as a user meets them: a group made on UserGroupList with the boxes of some programs,
    /// an employee with a log-in in it made on EmployeeInfo; logged in as him (admin logged out first, as the unregistered
    /// install admits one user at a time) he sees the menu rows, screens and buttons of the rights given and no others.</summary>
    [Collection("site")]
    public class GroupRightsTests
    {
        private readonly SiteFixture site;

        public GroupRightsTests(SiteFixture site)
        {
            this.site = site;
        }

        /// <summary>Makes on UserGroupList a group with the given rights (program → its eight boxes, "1" ticked, in the order of
        /// App_Data/permissionTerm.xml) and on EmployeeInfo an employee whose log-in (password pw1) is in it; returns the log-in.</summary>
        internal static string GroupAndUser(WebFormsClient admin, IDictionary<int, string> rights)
        {
            string name = "组" + Guid.NewGuid().ToString("N").Substring(0, 6);
            admin.Get("SystemSetting/UserGroupList.aspx");
            admin.Post(new Dictionary<string, string> { { "btnNew", "新增" } });
            Dictionary<string, string> boxes = new Dictionary<string, string>();
            int shown = 1;
            foreach (IGrouping<int, int> module in rights.Keys.GroupBy(p => p / 10000).OrderBy(g => g.Key))
            {
                if (module.Key != shown)   // the module's tab, which keeps the boxes of the tab left
                {
                    boxes["btnhd"] = "";
                    boxes["menuKey"] = module.Key.ToString();
                    admin.Post(boxes);
                    boxes = new Dictionary<string, string>();
                    shown = module.Key;
                }
                DataTable progs = null;   // the tab's rows, in the order the screen lists them
                SqlHelper.GetInstance().LoadData(CommandType.Text, "SELECT UC_PROG FROM USER_CONTL_DEFINE WHERE UC_PROG_FG = 0 AND UC_PROG_CLASS = " + module.Key, ref progs);
                List<int> rows = progs.Rows.Cast<DataRow>().Select(r => Convert.ToInt32(r[0])).OrderBy(p => p).ToList();
                foreach (int prog in module)
                    for (int term = 0; term < 8; term++)
                        if (rights[prog][term] == '1') boxes[string.Format("gvPermission$ctl{0:00}$ctl{1:00}", rows.IndexOf(prog) + 2, term)] = "on";
            }
            boxes["txtName"] = name;
            boxes["btnSave"] = "保存";
            Assert.Contains("保存成功！", admin.Post(boxes));
            string group = Convert.ToString(SqlHelper.GetInstance().ExecuteScalar("SELECT UG_ID FROM USER_GROUP WHERE UG_GROUP_NAME = N'" + name + "'"));

            string login = "gr" + Guid.NewGuid().ToString("N").Substring(0, 8);
            admin.Get("SystemSetting/EmployeeInfo.aspx?op=1");
            admin.Post(new Dictionary<string, string> {
                { "txtEmpName", "员工" + login }, { "txtTel", "021-5555" }, { "txtEmail", login + "@example.com" }, { "txtLoginName", login }, { "txtPassword", "pw1" },
                { "txtConfirmPassword", "pw1" }, { "ddlDept$hfdeptid", "1" }, { "ddlDept$divshow", "总公司" }, { "ddlGroup", group }, { "btnSave", "保存" } });
            Assert.Contains("CloseWindow()", admin.Html);
            return login;
        }

        /// <summary>Logs the client out through the frame's exit button.</summary>
        internal static void LogOut(WebFormsClient client)
        {
            client.Get("Default.aspx");
            client.Post(new Dictionary<string, string> { { "Header1$imgBtnExit.x", "3" }, { "Header1$imgBtnExit.y", "3" } });
        }

        /// <summary>Makes the group and user as admin, logs admin out and runs the check logged in as the user (on the frame),
        /// who is logged out afterwards.</summary>
        internal static void AsUserWith(string baseUrl, IDictionary<int, string> rights, Action<WebFormsClient, string> check)
        {
            string login;
            using (WebFormsClient admin = WebFormsClient.LoggedIn(baseUrl))
            {
                login = GroupAndUser(admin, rights);
                LogOut(admin);
            }
            using (WebFormsClient user = new WebFormsClient(baseUrl))
            {
                user.Get("LoginPage.aspx");
                user.Post(WebFormsClient.LoginForm(login, "pw1"));
                try
                {
                    Assert.EndsWith("/Default.aspx", user.Location.AbsolutePath);
                    check(user, login);
                }
                finally
                {
                    LogOut(user);
                }
            }
        }

        [Fact]
        public void AGroupBUser_SeesTheListsMenuRowsButNoNewAndIsRefusedOtherScreens()
        {
            Dictionary<int, string> groupB = new Dictionary<int, string> { { 10010, "11000000" }, { 10020, "11000000" }, { 60010, "11000000" } };
            AsUserWith(site.BaseUrl, groupB, (user, login) =>
            {
                Assert.Contains("CustomerResource/CustInfoList.aspx", user.Html);       // the menu rows of 10010 and 10020
                Assert.Contains("CustomerResource/ContactsInfoList.aspx", user.Html);
                Assert.DoesNotContain("SalesBehavior/OpportunityList.aspx", user.Html);  // none of 30020

                user.Get("CustomerResource/CustInfoList.aspx");
                Assert.Contains("name=\"btnSearch\"", user.Html);                            // the list opens
                Assert.DoesNotContain("name=\"btnNewCust\"", user.Html);                 // review, no create
                user.Get("SalesBehavior/OpportunityList.aspx");
                Assert.Contains("没有操作权限", user.Html);
            });
        }

        /// <summary>A number that both generations check is one row named after the screens of both: ticked for a
        /// group, its user opens each screen named, the newer from its menu row and the older at its URL.</summary>
        [Fact]
        public void SharedProgramRows_NameTheScreensTheyOpen()
        {
            using (WebFormsClient admin = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                admin.Get("SystemSetting/UserGroupList.aspx");
                admin.Post(new Dictionary<string, string> { { "btnNew", "新增" } });
                admin.Post(new Dictionary<string, string> { { "btnhd", "" }, { "menuKey", "5" } });
                Assert.Contains(">公告<", admin.Html);
                Assert.Contains(">外出拜访；旧版：订单<", admin.Html);
                Assert.DoesNotContain("客户预约", admin.Html);
                LogOut(admin);
            }
            Dictionary<int, string> rights = new Dictionary<int, string> { { 50010, "11000000" }, { 50040, "11000000" }, { 30040, "11000000" } };
            AsUserWith(site.BaseUrl, rights, (user, login) =>
            {
                string frame = user.Html;
                foreach (string url in new[] { "Studio/BulletinList.aspx", "Studio/TrackOutContactList.aspx", "SalesBehavior/TrackAndContactList.aspx" })
                {
                    Assert.Contains(url, frame);
                    Assert.DoesNotContain("没有操作权限", user.Get(url));
                    Assert.Equal(System.Net.HttpStatusCode.OK, user.Status);
                }
                Assert.Contains("name=\"btnSearch\"", user.Get("MarketingManagement/Orders/SearchOrder.aspx"));                   // 50040's older orders
                Assert.Contains("name=\"btnSearch\"", user.Get("SalesBehavior/CustomerDemand/CustomerDemandGeneral.aspx"));        // 30040's older requirements
                Assert.Contains("没有操作权限", user.Get("SalesBehavior/AppointmentList.aspx"));                                // 30030, no longer named by 50010
            });
        }

        /// <summary>A user's own rights, saved on UserPermission (USER_CONTROL), count beside his group's: in a
        /// group with no rights, given every box of 10010, he sees the customer menu rows and the list with its buttons.</summary>
        [Fact]
        public void OwnRightsSavedOnUserPermission_OpenTheMenuRowsAndButtons()
        {
            AsUserWith(site.BaseUrl, new Dictionary<int, string>(), (user, login) =>
            {
                Assert.DoesNotContain("CustomerResource/CustInfoList.aspx", user.Html);
                LogOut(user);
                using (WebFormsClient admin = WebFormsClient.LoggedIn(site.BaseUrl))
                {
                    admin.Get("SystemSetting/UserManage/UserPermission.aspx?UserID=" + login);
                    Dictionary<string, string> boxes = new Dictionary<string, string> { { "btnOK", "" } };
                    string row = Regex.Match(admin.Html, "<td>客户资料</td><td><input id=\"gvPermission_(ctl\\d+)_").Groups[1].Value;
                    for (int term = 0; term < 8; term++)
                        boxes["gvPermission$" + row + "$ctl0" + term] = "on";
                    Assert.Contains("权限信息修改成功！", admin.Post(boxes));
                    LogOut(admin);
                }
                user.Get("LoginPage.aspx");
                user.Post(WebFormsClient.LoginForm(login, "pw1"));
                Assert.Contains("CustomerResource/CustInfoList.aspx", user.Html);
                user.Get("CustomerResource/CustInfoList.aspx");
                Assert.Contains("name=\"btnNewCust\"", user.Html);
            });
        }
    }
}
