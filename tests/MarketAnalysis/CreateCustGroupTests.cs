/*
 * Tests the page that builds a customer group from conditions. Each step is a post back with the
 * form fields the page expects. A condition is set with btnOK and then joined into the final
 * expression with btnAddExpression. btnCaculate counts the matching customers, and btnComplete
 * saves the group under a name. ddlCategory is posted every time, so the page keeps the same
 * category across post backs. Group names carry a random suffix, so the name checks and counts see
 * only this test's data.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Xunit;

namespace Lorrolio.CRMS.Tests.MarketAnalysis
{
    /// <summary>
    /// The new customer group (CreateCustGroup.aspx, opened from CustGroupList): a condition on the customer name
    /// built, joined into the final expression, its customers counted, the group saved and listed; a group on the name and
    /// the city (the city's row clicked: its own post back); no name and a name taken give the code's messages.
    /// </summary>
    [Collection("site")]
    public class CreateCustGroupTests
    {
        private const string Page = "MarketAnalysis/CreateCustGroup.aspx";
        private readonly SiteFixture site;

        public CreateCustGroupTests(SiteFixture site)
        {
            this.site = site;
        }

        /// <summary>On CreateCustGroup: the condition "customer name contains <paramref name="part"/>", added to the final expression.</summary>
        private static void Condition(WebFormsClient client, string part)
        {
            client.Get(Page);
            // The operator value is a SQL fragment in which ~v~ stands for the value in hdfValue.
            // hdfValueDesc supplies the text shown as the condition.
            client.Post(new Dictionary<string, string> { { "ddlCategory", "1" }, { "ddlOperator", "LIKE '%~v~%'" }, { "hdfValue", part }, { "hdfValueDesc", part }, { "btnOK", "确定" } });
            Assert.Contains("客户名称 包含 " + part, client.Html);
            client.Post(new Dictionary<string, string> { { "ddlCategory", "1" }, { "btnAddExpression", "加入" } });
            // Adding the condition wraps it in brackets in the final expression.
            Assert.Contains("(客户名称 包含 " + part + ")", client.Html);
        }

        [Fact]
        public void GroupOfAConditionOnTheName_IsCountedSavedAndListed()
        {
            string name = "新群" + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                Condition(client, name);
                client.Post(new Dictionary<string, string> { { "ddlCategory", "1" }, { "btnCaculate", "计算" } });
                // The name is new and no customer has it, so the count is 0.
                Assert.Contains("alert('符合条件的客户数：0')", client.Html);
                client.Post(new Dictionary<string, string> { { "ddlCategory", "1" }, { "txtCustGroup", name }, { "btnComplete", "完成" } });
                Assert.Contains("<span id=\"lblMessage\">新建客户群成功！", client.Html);

                client.Get("MarketAnalysis/CustGroupList.aspx");
                client.Post(new Dictionary<string, string> { { "txtCustGroupName", name }, { "btnSearch", "查询" } });
                // The search is limited to the grid's table, so a match from the name still in the
                // search box does not count.
                Assert.Contains(name, Regex.Match(client.Html, "<table[^>]*id=\"gvCustGroupList\".*?</table>", RegexOptions.Singleline).Value);
            }
        }

        [Fact]
        public void GroupOnTheNameAndTheCity_ClickingTheCityRow_CountsTheCustomer()
        {
            string name = "城群" + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                // The customer has the group's name and a phone with the 0755 prefix, which gives
                // the city the later condition looks for.
                Lorrolio.CRMS.Tests.CustomerResource.CreateCustomerTests.NewCustomer(client, name, "0755-8");   // city 深圳
                client.Get(Page);
                client.Post(new Dictionary<string, string> { { "ddlCategory", "1" }, { "ddlOperator", "LIKE '%~v~%'" }, { "hdfValue", name }, { "hdfValueDesc", name }, { "btnOK", "确定" } });
                // Choosing AND is its own post back, raised by the radio list as the event target.
                client.Post(new Dictionary<string, string> { { "ddlCategory", "1" }, { "rblAndOr1", " AND " }, { "__EVENTTARGET", "rblAndOr1" } });
                // the row's own onclick: __doPostBack('gvColumnDefine','Select$1')
                client.Post(new Dictionary<string, string> { { "ddlCategory", "1" }, { "rblAndOr1", " AND " }, { "__EVENTTARGET", "gvColumnDefine" }, { "__EVENTARGUMENT", "Select$1" } });
                // The selected row is shown with the grey background, which shows that the city
                // column was chosen.
                Assert.Contains("<td style=\"background-color:#EEEEEE;\">城市</td>", client.Html);
                client.Post(new Dictionary<string, string> { { "ddlCategory", "1" }, { "rblAndOr1", " AND " }, { "ddlOperator", "LIKE '%~v~%'" }, { "hdfValue", "深圳" }, { "hdfValueDesc", "深圳" }, { "btnOK", "确定" } });
                client.Post(new Dictionary<string, string> { { "ddlCategory", "1" }, { "btnAddExpression", "加入" } });
                Assert.Contains("(客户名称 包含 " + name + ") 并且(城市 包含 深圳)", client.Html);
                client.Post(new Dictionary<string, string> { { "ddlCategory", "1" }, { "btnCaculate", "计算" } });
                // Only the customer created above matches both the unique name and the city, so
                // the count is 1.
                Assert.Contains("alert('符合条件的客户数：1')", client.Html);
                client.Post(new Dictionary<string, string> { { "ddlCategory", "1" }, { "txtCustGroup", name }, { "btnComplete", "完成" } });
                Assert.Contains("新建客户群成功！", client.Html);
            }
        }

        [Fact]
        public void NoName_OrANameTaken_GiveTheCodesMessages()
        {
            string name = "重群" + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                Condition(client, name);
                client.Post(new Dictionary<string, string> { { "ddlCategory", "1" }, { "txtCustGroup", "" }, { "btnComplete", "完成" } });
                // An empty name shows the required-field marker, and the group is not saved.
                Assert.Contains("<span id=\"Req1\" style=\"color:Red;\">*</span>", client.Html);
                client.Post(new Dictionary<string, string> { { "ddlCategory", "1" }, { "txtCustGroup", name }, { "btnComplete", "完成" } });
                Assert.Contains("新建客户群成功！", client.Html);

                // The same name with a new condition is refused because a group already has it.
                Condition(client, name);
                client.Post(new Dictionary<string, string> { { "ddlCategory", "1" }, { "txtCustGroup", name }, { "btnComplete", "完成" } });
                Assert.Contains("<span id=\"lblMessage\">该客户群名称已存在！", client.Html);
            }
        }
    }
}
