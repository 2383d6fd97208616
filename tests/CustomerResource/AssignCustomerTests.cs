/*
 * Checks the two customer-choosing screens with one routine, ChooseAndShow, run once for assigning
 * and once for transferring. The page, the user-control prefix and the expected refusal text are
 * the only differences between the two runs. The routine makes two customers sharing a random name
 * and searches for that name through the control's fields. It posts the assign button once with
 * nothing ticked to get the alert. It then posts again with the second customer's box ticked and
 * reads the AssignMiddle1 grid that follows.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Xunit;

namespace Lorrolio.CRMS.Tests.CustomerResource
{
    /// <summary>
    /// Choosing customers to assign (CustomerManage/CustomerAssign with TranCustomer) or to transfer
    /// (CustomerManage/TransferCustomer with AssignCustomer) to an employee, and the next step that shows them
    /// (CustomerManage/AssignMiddle with AssignMiddle), over HTTP.
    /// </summary>
    [Collection("site")]
    public class AssignCustomerTests
    {
        private readonly SiteFixture site;

        public AssignCustomerTests(SiteFixture site)
        {
            this.site = site;
        }

        /// <summary>
        /// Returns the HTML of the table with the given id, or an empty string when there is none.
        /// Singleline lets .*? cross line breaks, and the lazy match ends at the first closing
        /// table tag after the opening one.
        /// </summary>
        private static string Grid(string html, string id)
        {
            return Regex.Match(html, "<table[^>]*id=\"" + id + "\".*?</table>", RegexOptions.Singleline).Value;
        }

        /// <summary>The check box of the grid row that shows the text.</summary>
        private static string Box(string grid, string text)
        {
            // Rows are scanned in order and the first containing the text wins. A row without a
            // box yields an empty string, and no matching row yields null.
            foreach (Match row in Regex.Matches(grid, "<tr.*?</tr>", RegexOptions.Singleline))
                if (row.Value.Contains(text))
                    return Regex.Match(row.Value, "name=\"([^\"]*chkSelect)\"").Groups[1].Value;
            return null;
        }

        private void ChooseAndShow(string page, string uc, string refused)
        {
            string name = "配" + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                CreateCustomerTests.NewCustomer(client, name + "甲", "0755-11");
                CreateCustomerTests.NewCustomer(client, name + "乙", "0755-12");
                client.Get("CustomerResource/CustomerManage/" + page);
                // Posted field names carry the user control's id with $, as ASP.NET names the
                // fields of controls inside a user control.
                client.Post(new Dictionary<string, string> { { uc + "$txtCustName", name }, { uc + "$btSearch", "x" } });
                string grid = Grid(client.Html, uc + "_gvCustomer");
                Assert.Contains(name + "甲", grid);
                Assert.Contains(name + "乙", grid);
                Assert.Contains("0755-12", grid);

                // Nothing is ticked in this post, so the page must answer with the refusal alert
                // rather than the next step.
                client.Post(new Dictionary<string, string> { { uc + "$btnAssign", "x" } });
                Assert.Contains("alert('" + refused + "')", client.Html);

                client.Post(new Dictionary<string, string> { { Box(grid, name + "乙"), "on" }, { uc + "$btnAssign", "x" } });
                string chosen = Grid(client.Html, "AssignMiddle1_gvCustomer");
                Assert.Contains(name + "乙</td><td>个人客户</td><td>" + name + "乙</td>", chosen);   // name, type, contact
                Assert.DoesNotContain(name + "甲", chosen);
            }
        }

        [Fact]
        public void Assign_ShowsTheChosenCustomersForTheNextStep()
        {
            ChooseAndShow("CustomerAssign.aspx", "TranCustomer1", "请选择要分配的客户!");
        }

        [Fact]
        public void Transfer_ShowsTheChosenCustomersForTheNextStep()
        {
            ChooseAndShow("TransferCustomer.aspx", "AssignCustomer1", "请选择要转移的客户!");
        }
    }
}
