/*
 * Exercises the employee management list and its edit and view dialogs over HTTP. Create opens the
 * edit dialog in mode 1 and reads the employee number the form proposes before posting. It returns
 * that number, so tests can find the row later with Row. The main test makes one employee with a
 * login and one without, both tagged from the clock's ticks. It then searches them, edits and
 * views the first, and deletes the second. Two smaller tests cover a taken login name and a
 * non-numeric extension in the search.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Xunit;

namespace Lorrolio.CRMS.Tests.SystemSetting
{
    /// <summary>
    /// The employees (SystemSetting/EmployeeManage, its dialog EmployeeEdit and EmployeeView): new employees
    /// with and without a login, the list and its search, an edit, the view, a delete, over HTTP.
    /// </summary>
    [Collection("site")]
    public class EmployeeManageTests
    {
        private const string List = "SystemSetting/EmployeeManage.aspx";
        private readonly SiteFixture site;

        public EmployeeManageTests(SiteFixture site)
        {
            this.site = site;
        }

        /// <summary>Saves a new employee through the dialog (mode 1) and returns the number it was given.</summary>
        private static string Create(WebFormsClient client, Dictionary<string, string> fields)
        {
            client.Get("SystemSetting/EmployeeEdit.aspx?mode=1");
            // The number is taken from the pre-filled txtEmpNo field of the new form, and callers
            // look the row up by it after saving.
            string no = Regex.Match(client.Html, "value=\"([^\"]*)\" name=\"txtEmpNo\"").Groups[1].Value;
            fields["btnSave"] = "保存";
            client.Post(fields);
            return no;
        }

        /// <summary>The list's row of an employee number: its cells' text.</summary>
        private static string Row(string html, string no)
        {
            // Matches one <tr> that has a cell equal to the number, with the tempered part keeping
            // it inside that row. It returns empty when no row has the number, which the delete
            // and refusal tests assert.
            return Regex.Match(html, "<tr>\\s*<td>(?:(?!</tr>).)*<td>" + no + "</td>.*?</tr>", RegexOptions.Singleline).Value;
        }

        [Fact]
        public void Employees_AreCreatedListedEditedViewedAndDeleted()
        {
            // Ticks from position 10 on are the fast-changing digits, so names and logins differ
            // between runs.
            string tag = DateTime.Now.Ticks.ToString().Substring(10);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                string user = Create(client, new Dictionary<string, string> { { "txtEmpName", "EM" + tag + "张伟" }, { "txtTel", "021-1234" }, { "txtPhoneExt", "801" },
                    { "ckbIsUser", "on" }, { "txtUserName", "em" + tag }, { "txtPassword", "pw" }, { "txtConfrim", "pw" } });
                Assert.Contains("<script>OnGoing()</script>", client.Html);
                Assert.Contains("function OnGoing() { window.returnValue = 1; }", client.Html);   // the list's 新建 then posts back and lists it
                // Without ckbIsUser this employee has no login and so no user name in the list.
                string plain = Create(client, new Dictionary<string, string> { { "txtEmpName", "EM" + tag + "李娜" }, { "txtTel", "021-5678" } });
                Assert.Contains("OnGoing()", client.Html);

                client.Get(List);
                client.Post(new Dictionary<string, string> { { "txtEmployeeName", "EM" + tag }, { "btnSearch", "查询" } });
                // Both rows are cut from the same search result.
                string withLogin = Row(client.Html, user), without = Row(client.Html, plain);
                Assert.Contains("<td>em" + tag + "</td>", withLogin);
                Assert.Contains("<td>801</td>", withLogin);
                Assert.Matches("ckbSelect\"[^>]*disabled", withLogin);   // a user cannot be deleted
                Assert.DoesNotMatch("ckbSelect\"[^>]*disabled", without);

                client.Get("SystemSetting/EmployeeEdit.aspx?EmployeeId=" + user + "&mode=2");
                // ckbIsUser is posted again because a form post leaves out unticked boxes, and
                // omitting it would post the box as unticked.
                client.Post(new Dictionary<string, string> { { "txtTel", "021-9999" }, { "ckbIsUser", "on" }, { "btnSave", "保存" } });
                Assert.Contains("window.returnValue = 1", client.Html);
                client.Get("SystemSetting/EmployeeView.aspx?EmployeeId=" + user);
                Assert.Contains(">021-9999<", client.Html);
                Assert.Contains(">em" + tag + "<", client.Html);

                client.Get(List);
                client.Post(new Dictionary<string, string> { { "txtEmployeeName", "EM" + tag }, { "btnSearch", "查询" } });
                // The box name comes from the row captured before the edit. That relies on the
                // fresh search listing the rows in the same positions.
                string box = Regex.Match(without, "name=\"(gvEmployee\\$ctl\\d+\\$ckbSelect)\"").Groups[1].Value;
                // The delete button on this list is named btnDele.
                client.Post(new Dictionary<string, string> { { box, "on" }, { "btnDele", "删除" } });
                Assert.Equal("", Row(client.Html, plain));
                Assert.Contains("<td>021-9999</td>", Row(client.Html, user));
            }
        }

        [Fact]
        public void Create_RefusesATakenLoginName()
        {
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                // Create still returns the proposed number although the save is refused, and the
                // list must not show it.
                string no = Create(client, new Dictionary<string, string> { { "txtEmpName", "EM-taken" }, { "ckbIsUser", "on" }, { "txtUserName", "admin" } });
                Assert.Contains("用户名已存在,请重新输入!", client.Html);
                client.Get(List);
                Assert.Equal("", Row(client.Html, no));
            }
        }

        [Fact]
        public void Search_RefusesAnExtensionThatIsNoNumber()
        {
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                client.Get(List);
                // "8a" in the extension field must draw the page's digits-only message.
                client.Post(new Dictionary<string, string> { { "txtPartPhone", "8a" }, { "btnSearch", "查询" } });
                Assert.Contains("分机号只能是数字!", client.Html);
            }
        }
    }
}
