/*
 * Tests the department list together with its separate edit and view pages. Save opens the edit
 * page in new mode and posts a number, name and description. Each run makes its department numbers
 * unique from a GUID. The first test enters two departments, renames the second in edit mode,
 * checks the view page and the list grid, and deletes the first through its row checkbox. The
 * second test posts the view page back with no fields and checks that the department is still
 * shown.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Xunit;

namespace Lorrolio.CRMS.Tests.SystemSetting
{
    /// <summary>
    /// Departments of the older classes (SystemSetting/Department with DepartmentEdit, DepartmentView):
    /// enter two, change one, delete one, over HTTP.
    /// </summary>
    [Collection("site")]
    public class DepartmentTests
    {
        private readonly SiteFixture site;

        public DepartmentTests(SiteFixture site)
        {
            this.site = site;
        }

        private static void Save(WebFormsClient client, string no, string name, string desc)
        {
            client.Get("SystemSetting/DepartmentEdit.aspx?mode=1");
            client.Post(new Dictionary<string, string> { { "txtDeptNo", no }, { "txtDeptName", name }, { "txtDesc", desc }, { "btnSave", "x" } });
            // The reply carries the closing script only after a successful save.
            Assert.Contains("window.execScript('window.close()')", client.Html);
        }

        private static string Grid(string html)
        {
            // With Singleline the dot crosses line breaks, and the lazy .*? stops at the first
            // </table> after the grid's opening tag.
            return Regex.Match(html, "<table[^>]*id=\"gvDepartment\".*?</table>", RegexOptions.Singleline).Value;
        }

        [Fact]
        public void EnterChangeAndDelete_ShowsInTheList()
        {
            // "D" plus the first 8 hex digits of a new GUID, for example "D1a2b3c4d"; the
            // departments then get that number with "1" or "2" appended.
            string no = "D" + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                Save(client, no + "1", "部门" + no + "甲", "一");
                Save(client, no + "2", "部门" + no + "乙", "二");

                client.Get("SystemSetting/DepartmentEdit.aspx?deptId=" + no + "2&mode=2");
                Assert.Contains("value=\"部门" + no + "乙\"", client.Html);
                // In edit mode (mode=2) the department number is rendered disabled, so only the
                // name can change.
                Assert.Matches("name=\"txtDeptNo\"[^>]*disabled=\"disabled\"", client.Html);
                client.Post(new Dictionary<string, string> { { "txtDeptName", "部门" + no + "丙" }, { "btnSave", "x" } });
                Assert.Contains("window.execScript('window.close()')", client.Html);

                client.Get("SystemSetting/DepartmentView.aspx?deptId=" + no + "2");
                Assert.Contains("部门" + no + "丙", client.Html);
                // The edit link in the view page's HTML has its ampersand encoded as &amp;.
                Assert.Contains("DepartmentEdit.aspx?deptId=" + no + "2&amp;mode=2", client.Html);

                client.Get("SystemSetting/Department.aspx");
                string grid = Grid(client.Html);
                Assert.Contains("部门" + no + "甲", grid);
                Assert.Contains("部门" + no + "丙", grid);
                // The tempered group (?:(?!chkSelect).)* forbids another checkbox between the
                // captured name and the cell, so the checkbox is the one on the same row as the
                // cell holding no + "1".
                string box = Regex.Match(grid, "name=\"([^\"]*chkSelect)\"(?:(?!chkSelect).)*<td>" + no + "1</td>", RegexOptions.Singleline).Groups[1].Value;
                Assert.NotEmpty(box);
                // Ticking that checkbox and posting btnDele removes the first department, while
                // the renamed one stays in the grid.
                client.Post(new Dictionary<string, string> { { box, "on" }, { "btnDele", "x" } });
                Assert.DoesNotContain("部门" + no + "甲", Grid(client.Html));
                Assert.Contains("部门" + no + "丙", Grid(client.Html));
            }
        }

        [Fact]
        public void TheViewPage_StillShowsTheDepartmentOnPostBack()
        {
            string no = "D" + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                Save(client, no, "部门" + no, "一");
                client.Get("SystemSetting/DepartmentView.aspx?deptId=" + no);
                // An empty dictionary makes a plain postback with none of the page's fields
                // changed.
                client.Post(new Dictionary<string, string>());
                Assert.Equal(System.Net.HttpStatusCode.OK, client.Status);
                Assert.Contains("部门" + no, client.Html);
                Assert.Contains("DepartmentEdit.aspx?deptId=" + no + "&amp;mode=2", client.Html);
            }
        }
    }
}
