/*
 * Covers customer groups end to end over HTTP. A group's condition is saved in the LogicExpression
 * dialog, fetched in the same client, after which the client is put back on CreateCustomerGroup so
 * the page can take the condition over. The page is then moved to its naming step with a menuNav
 * postback, where the group is counted or saved. Saved groups are checked on ShowCustomerGroup,
 * CustomerGroupProfile and SelectCustomerGroup, and in the database by key. NewGroup and
 * AddNameCondition are shared with the other MarketAnalysis tests, and GroupKey finds a group by
 * its name, so every name carries a random tag.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Tests.CustomerResource;
using Xunit;

namespace Lorrolio.CRMS.Tests.MarketAnalysis
{
    /// <summary>
    /// Customer groups. CreateCustomerGroup with its condition built in the LogicExpression dialog,
    /// the list ShowCustomerGroup, the group's CustomerGroupProfile and the dialog SelectCustomerGroup; a condition on the
    /// customer's creation date, entered in the dialog's date box.
    /// </summary>
    [Collection("site")]
    public class CustomerGroupTests
    {
        private const string Create = "MarketAnalysis/CustomerGroup/CreateCustomerGroup.aspx";
        private const string NameField = "Key\u0006CUST\u0006CUS_NM_LINE\u0006202\u0006";
        private readonly SiteFixture site;

        public CustomerGroupTests(SiteFixture site)
        {
            this.site = site;
        }

        private static string Alert(string html)
        {
            // Takes the text of the first alert('...') in the page's script; it is empty when the
            // page has none, so an equality check then fails with both values shown.
            return Regex.Match(html, "alert\\('([^']*)'\\)").Groups[1].Value;
        }

        /// <summary>On CreateCustomerGroup: the condition "customer name contains <paramref name="part"/>"
        /// saved in the dialog (opened in the same session), then taken over by the page.</summary>
        private static void AddNameCondition(WebFormsClient client, string part, string mode = "actAdd", string custType = "0", string button = "btnAddExpression")
        {
            // The page and its URL are kept because fetching the dialog in the same client
            // replaces both.
            string pageHtml = client.Html;
            Uri pageUri = client.Location;
            // mode and custType are passed in the query string; custType must match the customer
            // type already chosen on the page, as the personal-group test does with 1.
            client.Get("MarketAnalysis/CustomerGroup/LogicExpression.aspx?ActionMode=" + mode + "&CustType=" + custType);
            client.Post(new Dictionary<string, string> { { "ddlCategory", "1" }, { "ddlField", NameField }, { "ddlOperator", "LIKE '%~v~%'" },
                { "txtValue", part }, { "btnSave", "保存" } });
            // The dialog echoes the saved condition in words, which shows the save took effect
            // before returning to the page.
            Assert.Contains("(客户名称 包含 " + part + ")", client.Html);
            // Reflection puts the earlier page back, so the next Post is a postback of
            // CreateCustomerGroup with its own form state rather than the dialog's.
            typeof(WebFormsClient).GetProperty("Html").SetValue(client, pageHtml);
            typeof(WebFormsClient).GetProperty("Location").SetValue(client, pageUri);
            // Pressing the page's add button (or btnLogicOr for an OR join) makes the page take
            // over the condition the dialog saved.
            client.Post(new Dictionary<string, string> { { button, "x" } });
        }

        private static string GroupKey(string name)
        {
            // Looks the group up by its description, so it relies on group names being unique,
            // which the random tags give.
            return Convert.ToString(SqlHelper.GetInstance().ExecuteScalar("SELECT CG_CUST_GRP_KEY FROM CUSTOMER_GROUP WHERE CG_GRP_DESC = N'" + name + "'"));
        }

        /// <summary>A customer group of the customers whose name contains <paramref name="part"/>, made on
        /// CreateCustomerGroup; returns its key.</summary>
        internal static string NewGroup(WebFormsClient client, string name, string part)
        {
            client.Get(Create);
            AddNameCondition(client, part);
            // The menuNav postback with argument 1 brings the page to the step where the name is
            // entered and Count or Save is pressed.
            client.Post(new Dictionary<string, string> { { "__EVENTTARGET", "menuNav" }, { "__EVENTARGUMENT", "1" } });
            client.Post(new Dictionary<string, string> { { "txtCustGrpDesc", name }, { "btnExcute", "保存" } });
            Assert.Equal("创建客户群成功!", Alert(client.Html));
            return GroupKey(name);
        }

        [Fact]
        public void GroupOfTheCustomersMeetingTheCondition_IsListed_Renamed_Thinned_Picked_AndDeleted()
        {
            string key;
            string tag = "群" + Guid.NewGuid().ToString("N").Substring(0, 6);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                // first holds the customer key of 甲, used later to find 甲's row in the profile
                // grid.
                string first = CreateCustomerTests.NewCustomer(client, tag + "甲", "0755-1");
                CreateCustomerTests.NewCustomer(client, tag + "乙", "0755-2");

                client.Get(Create);
                AddNameCondition(client, tag);
                // The page shows the condition as SQL text, HTML-encoded, so its quotes appear as
                // &#39;.
                Assert.Contains("CUST.CUS_NM_LINE LIKE &#39;%" + tag + "%&#39;", client.Html);
                client.Post(new Dictionary<string, string> { { "__EVENTTARGET", "menuNav" }, { "__EVENTARGUMENT", "1" } });
                client.Post(new Dictionary<string, string> { { "txtCustGrpDesc", tag }, { "btnCount", "计数" } });
                // Both customers whose names contain the tag are counted.
                Assert.Equal("找到2条记录!", Alert(client.Html));
                client.Post(new Dictionary<string, string> { { "txtCustGrpDesc", tag }, { "btnExcute", "保存" } });
                Assert.Equal("创建客户群成功!", Alert(client.Html));
                key = GroupKey(tag);

                client.Get("MarketAnalysis/CustomerGroup/ShowCustomerGroup.aspx");
                client.Post(new Dictionary<string, string> { { "txtCustGroupName", tag }, { "btnQuery", "查询" } });
                // The list shows the group's name followed by its member count.
                Assert.Contains(">" + tag + "</span></td><td>2</td>", client.Html);
                Assert.Contains("CustomerGroupProfile.aspx&amp;custgroupkey=" + key, client.Html);

                // With Enabled=True the profile accepts the rename and removal posted below.
                client.Get("MarketAnalysis/CustomerGroup/CustomerGroupProfile.aspx?custgroupkey=" + key + "&Enabled=True");
                Assert.Contains(tag + "甲", client.Html);
                Assert.Contains(tag + "乙", client.Html);
                client.Post(new Dictionary<string, string> { { "txtCustGrpDesc", tag + "新" }, { "btnUpdate", "保存" } });
                Assert.Equal("保存成功!", Alert(client.Html));
                // GridView data rows start at ctl02 after the header's ctl01, so if 甲 is the first
                // row its checkbox is ctl02, otherwise it is the second row, ctl03.
                int row = Regex.IsMatch(client.Html, "gvCustList_ctl02_lblCustKey\">" + first + "<") ? 2 : 3;
                client.Post(new Dictionary<string, string> { { "gvCustList$ctl0" + row + "$chkSelect", "on" }, { "btnRemoveCust", "移除" } });
                Assert.Equal("移除成功!", Alert(client.Html));
                Assert.DoesNotContain(tag + "甲", client.Html);
                Assert.Contains(tag + "乙", client.Html);

                client.Get("MarketAnalysis/CustomerGroup/SelectCustomerGroup.aspx");
                client.Post(new Dictionary<string, string> { { "txtCustGroupName", tag + "新" }, { "btnQuery", "查询" } });
                // After the rename and the removal, the group is listed under its new name with
                // one member.
                Assert.Contains(">" + tag + "新</td><td>1</td>", client.Html);
                client.Post(new Dictionary<string, string> { { "gvCustGroupList$ctl02$chkSelect", "on" }, { "btnOk", "确定" } });
                Assert.Contains("<script>CloseWindow();</script>", client.Html);   // returns true: ShowModalDialog2's callers post back

                client.Get("MarketAnalysis/CustomerGroup/ShowCustomerGroup.aspx");
                client.Post(new Dictionary<string, string> { { "txtCustGroupName", tag }, { "btnQuery", "查询" } });
                // The search by tag also finds the renamed group, which contains the tag, and it
                // is the only match, so it is the first row, ctl02.
                client.Post(new Dictionary<string, string> { { "gvCustGroupList$ctl02$chkSelect", "on" }, { "btnDeleteCustGroup", "删除" } });
                Assert.Equal("客户群(" + tag + "新)删除成功!", Alert(client.Html));
                // Only the grid is searched, since the search box still holds the tag and the
                // whole page would always contain it.
                Assert.DoesNotContain(tag, Regex.Match(client.Html, "<table[^>]*id=\"gvCustGroupList\".*?</table>", RegexOptions.Singleline).Value);
            }
            // Deleting the group must also delete its customer links.
            Assert.Equal(0, Convert.ToInt32(SqlHelper.GetInstance().ExecuteScalar("SELECT COUNT(*) FROM CUST_CUST_GRP_REL WHERE CGR_GRP_KEY = " + key)));
        }

        [Fact]
        public void APersonalGroupOfTwoConditionsJoinedByOr_TakesNoBusinessCustomer()
        {
            string tag = "群" + Guid.NewGuid().ToString("N").Substring(0, 6);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                // 乙 is a personal customer, the kind the group below selects.
                CreateCustomerTests.NewCustomer(client, tag + "乙", "0755-4");
                client.Get("CustomerResource/CustomerManage/CreateCustomer.aspx");
                // Changing the customer kind radio list posts back so the business-customer fields
                // appear; 甲 is then saved as a business customer.
                client.Post(new Dictionary<string, string> { { "__EVENTTARGET", "CreateCustomer1$rbtLstCustomer$1" }, { "CreateCustomer1$rbtLstCustomer", "2" } });
                client.Post(new Dictionary<string, string> { { "CreateCustomer1$txtCommerceName", tag + "甲" }, { "CreateCustomer1$txtLinkman", tag + "经办" }, { "CreateCustomer1$btnSave", "x" } });

                client.Get(Create);
                // Sets the group's customer type to 1 before any condition is added, matching the
                // custType passed to the dialog below.
                client.Post(new Dictionary<string, string> { { "__EVENTTARGET", "radlCustType$1" }, { "radlCustType", "1" } });
                AddNameCondition(client, tag + "甲", "actAdd", "1");
                // The second condition is joined to the first with OR; the type filter still keeps
                // the business customer 甲 out.
                AddNameCondition(client, tag + "乙", "actOr", "1", "btnLogicOr");
                client.Post(new Dictionary<string, string> { { "__EVENTTARGET", "menuNav" }, { "__EVENTARGUMENT", "1" } });
                client.Post(new Dictionary<string, string> { { "txtCustGrpDesc", tag }, { "btnCount", "计数" } });
                Assert.Equal("找到1条记录!", Alert(client.Html));   // 乙 only: 甲 is a business customer
            }
        }

        [Fact]
        public void ADateConditionOnTheCreationDate_TakesItsDateBox_AndCountsANewCustomer()
        {
            // The option value of the creation-date field, built like NameField.
            const string DateField = "Key\u0006CUST\u0006CUS_CREATE_DT\u0006135\u0006";
            // A customer is created just before, so a condition of creation date on or after today
            // counts at least one customer.
            string today = DateTime.Today.ToString("yyyy-MM-dd");
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                CreateCustomerTests.NewCustomer(client, "日" + Guid.NewGuid().ToString("N").Substring(0, 6), "0755-3");
                // The dialog is driven inline here because the field change needs its own postback
                // before saving.
                string pageHtml = client.Get(Create);
                Uri pageUri = client.Location;
                client.Get("MarketAnalysis/CustomerGroup/LogicExpression.aspx?ActionMode=actAdd&CustType=0");
                Assert.Contains(">创建日期</option>", client.Html);
                // Posting ddlField as the event target makes the dialog swap the text box for a
                // date box.
                client.Post(new Dictionary<string, string> { { "ddlCategory", "1" }, { "ddlField", DateField }, { "__EVENTTARGET", "ddlField" } });
                Assert.Contains("name=\"txtDate\" id=\"txtDate\" onclick=\"calendar()\"", client.Html);
                Assert.DoesNotContain("name=\"txtValue\"", client.Html);
                client.Post(new Dictionary<string, string> { { "ddlCategory", "1" }, { "ddlField", DateField }, { "ddlOperator", ">=" }, { "txtDate", today }, { "btnSave", "保存" } });
                Assert.Contains("(创建日期 大于等于 " + today + ")", client.Html);
                typeof(WebFormsClient).GetProperty("Html").SetValue(client, pageHtml);
                typeof(WebFormsClient).GetProperty("Location").SetValue(client, pageUri);
                client.Post(new Dictionary<string, string> { { "btnAddExpression", "新增" } });
                client.Post(new Dictionary<string, string> { { "__EVENTTARGET", "menuNav" }, { "__EVENTARGUMENT", "1" } });
                client.Post(new Dictionary<string, string> { { "txtCustGrpDesc", "日期" }, { "btnCount", "计数" } });
                // Other customers created the same day also match, so only a count of one or more
                // is checked.
                Assert.Matches("^找到[1-9]\\d*条记录!$", Alert(client.Html));
            }
        }

        [Fact]
        public void NoCondition_NoName_OrAGroupNameTaken_GiveTheCodesMessages()
        {
            string tag = "群" + Guid.NewGuid().ToString("N").Substring(0, 6);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                client.Get(Create);
                client.Post(new Dictionary<string, string> { { "__EVENTTARGET", "menuNav" }, { "__EVENTARGUMENT", "1" } });
                client.Post(new Dictionary<string, string> { { "txtCustGrpDesc", tag }, { "btnCount", "计数" } });
                // Counting with no condition built yet is refused.
                Assert.Equal("请先构造逻辑表达式!", Alert(client.Html));

                client.Get(Create);
                AddNameCondition(client, tag);
                client.Post(new Dictionary<string, string> { { "__EVENTTARGET", "menuNav" }, { "__EVENTARGUMENT", "1" } });
                // A name of one space is treated as no name.
                client.Post(new Dictionary<string, string> { { "txtCustGrpDesc", " " }, { "btnExcute", "保存" } });
                Assert.Equal("请输入名称!", Alert(client.Html));
                // Same page state, now with a real name, so the group is saved.
                client.Post(new Dictionary<string, string> { { "txtCustGrpDesc", tag }, { "btnExcute", "保存" } });
                Assert.Equal("创建客户群成功!", Alert(client.Html));

                client.Get(Create);
                AddNameCondition(client, tag);
                client.Post(new Dictionary<string, string> { { "__EVENTTARGET", "menuNav" }, { "__EVENTARGUMENT", "1" } });
                client.Post(new Dictionary<string, string> { { "txtCustGrpDesc", tag }, { "btnExcute", "保存" } });
                // A second group under a name that already exists is refused.
                Assert.Equal("该客户群名称已经存在!", Alert(client.Html));
            }
        }
    }
}
