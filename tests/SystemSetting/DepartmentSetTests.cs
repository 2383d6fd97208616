/*
 * Tests the department tree page by posting as a browser would. New clicks the new button and
 * saves a name and description, Select posts the tree's postback for a node found by its link
 * text, and Msg reads the status label. Scalar reads DEPT directly. The main test clears DS-
 * departments and enters one. It checks that a duplicate name is refused, enters a child under the
 * first, renames the parent, and checks that deleting the parent is refused while the child exists
 * before it deletes the child. The second test checks that a restricted user sees the name
 * read-only with no save or add button.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Lorrolio.CRMS.Common;
using Xunit;

namespace Lorrolio.CRMS.Tests.SystemSetting
{
    /// <summary>DepartmentSet: the department tree (DEPT), a department entered under the company or another
    /// department, renamed, and deleted only when it holds no department or employee.</summary>
    [Collection("site")]
    public class DepartmentSetTests
    {
        internal const string Page = "SystemSetting/DepartmentSet.aspx";
        private readonly SiteFixture site;

        public DepartmentSetTests(SiteFixture site)
        {
            this.site = site;
        }

        internal static string Msg(string html)
        {
            // Returns "" when the page has no lblMsg span.
            return Regex.Match(html, "<span id=\"lblMsg\">([^<]*)</span>").Groups[1].Value;
        }

        /// <summary>Clicks a department's node in the tree.</summary>
        internal static string Select(WebFormsClient client, string name)
        {
            // The node is matched by its exact link text, and the postback argument "sel|"
            // followed by digits and underscores is captured; the pipe is escaped in the pattern.
            string path = Regex.Match(client.Html, "__doPostBack\\(&#39;tvGroupList&#39;,&#39;(sel\\|[0-9_]+)&#39;\\)\">" + Regex.Escape(name) + "</a>").Groups[1].Value;
            // Fails here when no node carries that name, before a postback is posted with an empty
            // argument.
            Assert.NotEqual("", path);
            return client.Post(new Dictionary<string, string> { { "__EVENTTARGET", "tvGroupList" }, { "__EVENTARGUMENT", path } });
        }

        internal static string New(WebFormsClient client, string name)
        {
            // The new button has to be posted first to put the form in new mode; the save then
            // sends the name with the description "d " + name.
            client.Post(new Dictionary<string, string> { { "btnNew", "新建" } });
            return client.Post(new Dictionary<string, string> { { "txtDeptName", name }, { "txtDescr", "d " + name }, { "btnSave", "保存" } });
        }

        internal static object Scalar(string sql)
        {
            return SqlHelper.GetInstance().ExecuteScalar(sql);
        }

        [Fact]
        public void DepartmentsAreEnteredRenamedAndDeleted()
        {
            // Both test departments have names that start with DS-, so one statement clears parent
            // and child left by an earlier run.
            SqlHelper.GetInstance().ExecuteNonquery("DELETE FROM DEPT WHERE DEPT_NAME LIKE N'DS-%'");
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                client.Get(Page);
                New(client, "DS-研发");
                Assert.Contains(">DS-研发</a>", client.Html);
                // The page is fetched again so no node is selected, and the duplicate is attempted
                // at the same level as the first entry.
                client.Get(Page);
                Assert.Equal("部门名称已存在！", Msg(New(client, "DS-研发")));

                client.Get(Page);
                Select(client, "DS-研发");
                New(client, "DS-测试");
                string parent = Scalar("SELECT DEPT_ID FROM DEPT WHERE DEPT_NAME = N'DS-研发'").ToString();
                Assert.Equal(parent, Scalar("SELECT DEPT_PARENT FROM DEPT WHERE DEPT_NAME = N'DS-测试'").ToString());
                // The path is "0/" followed by the parent's id, so a parent with id 12 gives
                // "0/12".
                Assert.Equal("0/" + parent, Scalar("SELECT DEPT_PARENT_PATH FROM DEPT WHERE DEPT_NAME = N'DS-测试'"));

                client.Get(Page);
                Select(client, "DS-研发");
                // Selecting a node loads its description, entered by New as "d " plus the name,
                // into the textarea.
                Assert.Contains("d DS-研发</textarea>", client.Html);
                client.Post(new Dictionary<string, string> { { "txtDeptName", "DS-研发一" }, { "txtDescr", "x" }, { "btnSave", "保存" } });
                Assert.Equal("保存成功！", Msg(client.Html));
                Assert.Equal("x", Scalar("SELECT DEPT_DESCR FROM DEPT WHERE DEPT_NAME = N'DS-研发一'"));

                // A department with a department under it stays; an empty one goes.
                client.Post(new Dictionary<string, string> { { "btnDelete", "删除" } });
                // The renamed parent is still selected, so the delete is attempted on it and
                // refused because the child is under it.
                Assert.Equal("该部门下有下属部门或员工，不能删除！", Msg(client.Html));
                Select(client, "DS-测试");
                client.Post(new Dictionary<string, string> { { "btnDelete", "删除" } });
                Assert.DoesNotContain(">DS-测试</a>", client.Html);
                // The deleted row must be gone from DEPT as well as from the tree.
                Assert.Equal(0, System.Convert.ToInt32(Scalar("SELECT COUNT(1) FROM DEPT WHERE DEPT_NAME = N'DS-测试'")));
            }
        }

        [Fact]
        public void AUserWithoutTheUpdateRight_CannotChangeADepartment()
        {
            GroupRightsTests.AsUserWith(site.BaseUrl, new Dictionary<int, string> { { 90140, "11000000" } }, (user, login) =>
            {
                user.Get(Page);
                // Selecting the 总部 node renders the form as the restricted user sees it.
                string html = Select(user, "总部");
                Assert.Contains("readonly=\"ReadOnly\" name=\"txtDeptName\"", html);
                // Without the update right, neither the save button nor the add button is
                // rendered.
                Assert.DoesNotContain("name=\"btnSave\"", html);
                Assert.DoesNotContain("name=\"btnAdd\"", html);
            });
        }
    }
}
