/*
 * Drives the promotion form as a user would, through a logged-in WebFormsClient that posts form
 * fields. Results are checked in the page's lblMessage text and, where the page doesn't show them,
 * in the PROMOTION tables read through SqlHelper. The internal helpers NewProduct, Enter, Launch,
 * Offered and Back are shared with the other promotion tests. Enter builds a group and a product,
 * picks both through their dialogs and saves, returning the new id; Launch then executes that id.
 * Dialogs run on the same client, so the form page is kept before each dialog and put back with
 * Back afterwards.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Lorrolio.CRMS.Common;
using Xunit;
using static Lorrolio.CRMS.Tests.SendMail.SendMailHost;

namespace Lorrolio.CRMS.Tests.MarketAnalysis
{
    /// <summary>
    /// The promotion form (CreateOrEditPromotion.aspx, opened from PromotionList) with the dialogs it opens:
    /// SelectProduct (over a saved custom search of module 90030) and SelectCustGroup, and the trial customer group
    /// dialog (AddTestCustGroup). A promotion entered, edited and viewed; a trial group's checks; a trial, a launch
    /// (which mails 市场推广通知 (40) to the group's contacts while its mail is switched on on EmailNoteInfo) and the end
    /// of a promotion, and a page whose promotion was launched meanwhile. Customers are entered as
    /// rows (their screens are not in the build), products on ProductInfo, groups on CreateCustGroup.
    /// </summary>
    [Collection("site")]
    public class PromotionFormTests
    {
        /// <summary>
        /// Relative path of the form. The query string chooses its mode: OP=NEW, or OP=EDIT and
        /// OP=VIEW together with PromotionID.
        /// </summary>
        private const string Form = "MarketAnalysis/CreateOrEditPromotion.aspx";
        /// <summary>
        /// Shared SqlHelper, used for ids and state codes that the pages don't display.
        /// </summary>
        private static readonly SqlHelper db = SqlHelper.GetInstance();
        private readonly SiteFixture site;

        public PromotionFormTests(SiteFixture site)
        {
            this.site = site;
        }

        /// <summary>A product entered on the product form (ProductInfo), picked on SelectProduct through a saved custom search of its number.</summary>
        private static void PickProduct(WebFormsClient client, string tag)
        {
            // NewProduct needs the site root, so it is cut from the client's current location
            // (scheme, host and port) plus a slash. The product number PF plus the tag is what the
            // saved search below matches.
            NewProduct(client.Location.GetLeftPart(UriPartial.Authority) + "/", "PF" + tag, "打印机", "100");
            // A saved search on module 90030 narrows the SelectProduct dialog to this one product.
            // Its name is 品 plus the tag, and its first condition is the product number.
            client.Get("CustomerResource/AdvancedCustomSearch.aspx?ModuleID=90030");
            client.Post(new Dictionary<string, string> { { "txtSearchName", "品" + tag }, { "AdvancedSearchControl1$txtValue0", "PF" + tag }, { "AdvancedSearchControl1$chkDisplay0", "on" }, { "btnSave", "保存" } });
            // After the save, the new search's id is taken from the dropdown option whose label is
            // that search name.
            string query = Regex.Match(client.Html, "value=\"(\\d+)\">品" + tag + "<").Groups[1].Value;
            client.Get("SystemSetting/SelectProduct.aspx?SearchType=multi");
            // Choosing the saved search through an __EVENTTARGET postback fills gvProduct, which
            // has to happen before a row can be ticked.
            client.Post(new Dictionary<string, string> { { "__EVENTTARGET", "drpAllSearch" }, { "drpAllSearch", query } });
            // The dropdown value is posted again together with the tick, and Box gives the name of
            // the first row's checkbox. The asserted script is what the dialog sends back when it
            // closes with a true result.
            client.Post(new Dictionary<string, string> { { "drpAllSearch", query }, { Box(client.Html, "gvProduct", "ckbSelect"), "on" }, { "btnOK", "确定" } });
            Assert.Contains("window.returnValue = true;window.close();", client.Html);
        }

        /// <summary>A product entered on the product form (ProductInfo).</summary>
        internal static void NewProduct(string baseUrl, string no, string name, string price)
        {
            // The save counts only if the answer holds CloseWindow(); otherwise the assertion
            // fails and stops the calling test.
            using (System.Net.Http.HttpClient http = Lorrolio.CRMS.Tests.SystemSetting.ProductInfoTests.LoggedIn(baseUrl))
                Assert.Contains("CloseWindow()", Lorrolio.CRMS.Tests.SystemSetting.ProductInfoTests.Save(http, "SystemSetting/ProductInfo.aspx?op=new",
                    new Dictionary<string, string> { { "txtProductNumber", no }, { "txtProductName", name }, { "txtUnitPrice", price } }));
        }

        /// <summary>A group of the two customers named <paramref name="name"/>甲/乙, made on CreateCustGroup.</summary>
        private static void NewGroup(WebFormsClient client, string name)
        {
            // Two customers, name plus 甲 and name plus 乙, are created with the same phone. The
            // group condition below matches the shared name, so the group holds both of them.
            foreach (string n in new[] { "甲", "乙" })
                CustomerResource.CreateCustomerTests.NewCustomer(client, name + n, "0755-1");
            client.Get("MarketAnalysis/CreateCustGroup.aspx");
            // The group is built in three posts: set the condition value, add it as an expression,
            // then save under the name. ddlCategory is sent with each post so the page keeps the
            // same category.
            client.Post(new Dictionary<string, string> { { "ddlCategory", "1" }, { "ddlOperator", "LIKE '%~v~%'" }, { "hdfValue", name }, { "hdfValueDesc", name }, { "btnOK", "确定" } });
            client.Post(new Dictionary<string, string> { { "ddlCategory", "1" }, { "btnAddExpression", "加入" } });
            // The group takes the same name that the customers start with, and PickGroup later
            // searches for it by that name.
            client.Post(new Dictionary<string, string> { { "ddlCategory", "1" }, { "txtCustGroup", name }, { "btnComplete", "完成" } });
            Assert.Contains("新建客户群成功！", client.Html);
        }

        /// <summary>The group picked on SelectCustGroup (multi for the form, single for the trial group dialog).</summary>
        private static void PickGroup(WebFormsClient client, string name, bool single)
        {
            // SearchType picks the dialog mode. In single mode the dialog returns on a click of a
            // group's name link; in multi mode it returns on ticked rows and OK.
            client.Get("SystemSetting/SelectCustGroup.aspx?SearchType=" + (single ? "single" : "multi"));
            client.Post(new Dictionary<string, string> { { "txtCustGroupName", name }, { "btnSearch", "查询" } });
            // The search by the tag-bearing name narrows the grid first. In single mode the first
            // name link found in the page is clicked through __EVENTTARGET; in multi mode the
            // first row's checkbox is ticked.
            if (single)
                client.Post(new Dictionary<string, string> { { "__EVENTTARGET", Regex.Match(client.Html, "(gvCustGroupList\\$ctl\\d+\\$lbtnCustomerGroupName)").Value } });
            else
                client.Post(new Dictionary<string, string> { { Box(client.Html, "gvCustGroupList", "chkSelect"), "on" }, { "btnOK", "确定" } });
            Assert.Contains("window.returnValue = true;window.close();", client.Html);
        }

        /// <summary>
        /// Returns the name attribute of the first checkbox with the given id inside the given
        /// grid, e.g. gvProduct$ctl02$ckbSelect for the first data row.
        /// </summary>
        private static string Box(string html, string grid, string id)
        {
            return Regex.Match(html, "name=\"(" + grid + "\\$ctl\\d+\\$" + id + ")\"").Groups[1].Value;
        }

        /// <summary>
        /// Text of the lblMessage label, where the form reports the outcome of a save, a launch or
        /// an end.
        /// </summary>
        private static string Message(string html)
        {
            return Regex.Match(html, "id=\"lblMessage\">([^<]*)<").Groups[1].Value;
        }

        /// <summary>
        /// Uses MAX because names may repeat across runs; since every name carries the run's tag,
        /// this gives the promotion just saved.
        /// </summary>
        private static string Promotion(string name)
        {
            return db.ExecuteScalar("SELECT MAX(PRO_PROM_ID) FROM PROMOTION WHERE PRO_PROM_NM = N'" + name + "'").ToString();
        }

        /// <summary>
        /// The tests below see PRO_STAT_CD as 0 after a save, 1 after a trial, 2 after a launch and
        /// 3 after the promotion is ended.
        /// </summary>
        private static string State(string id)
        {
            return db.ExecuteScalar("SELECT PRO_STAT_CD FROM PROMOTION WHERE PRO_PROM_ID = " + id).ToString();
        }

        /// <summary>
        /// Fields for a save: the name, dates as yyyy-MM-dd, a fixed description, and btnSave as
        /// the clicked button.
        /// </summary>
        private static Dictionary<string, string> Fields(string name, string start, string end)
        {
            return new Dictionary<string, string> { { "txtPromotionName", name }, { "txtStartDate", start }, { "txtEndDate", end }, { "txtDescription", "春季" }, { "btnSave", "保存" } };
        }

        /// <summary>Back on the opener window (the form) after a dialog: its page as it was left.</summary>
        internal static void Back(WebFormsClient client, string html, Uri location)
        {
            // Reflection sets Html and Location, so the steps that follow act again on the form
            // page as it was before the dialog's pages replaced it on the shared client.
            typeof(WebFormsClient).GetProperty("Html").SetValue(client, html);
            typeof(WebFormsClient).GetProperty("Location").SetValue(client, location);
        }

        /// <summary>A promotion entered on the form with a product and a group (new unless given) picked in its dialogs; returns its id.</summary>
        internal static string Enter(WebFormsClient client, string tag, string name, string group = null, string start = "2030-03-01", string end = "2030-03-31")
        {
            // With no group given, a new one named 群 plus the tag is made. The assignment inside
            // the call also sets group for the pick and the check below.
            if (group == null)
                NewGroup(client, group = "群" + tag);
            // The product dialog runs before the form is opened, and btnAddProduct then brings its
            // choice into the form.
            PickProduct(client, tag);
            client.Get(Form + "?OP=NEW");
            client.Post(new Dictionary<string, string> { { "btnAddProduct", "新增" } });
            // A first save without a group must be refused, and the assertion pins the form's
            // message for that case.
            client.Post(Fields(name, start, end));
            Assert.Equal("请加入推广的客户群！", Message(client.Html));
            // The form page is kept here because PickGroup loads its dialog on the same client.
            string html = client.Html;
            Uri location = client.Location;
            PickGroup(client, group, false);
            Back(client, html, location);
            // The add button brings the picked group into the form's grid, and the page must then
            // show the group's name.
            client.Post(new Dictionary<string, string> { { "btnAddCustGroup", "新增" } });
            Assert.Contains(group, client.Html);
            // The second save, now with both product and group, succeeds. The id is read back from
            // the table by the promotion's name.
            client.Post(Fields(name, start, end));
            Assert.Equal("保存成功！", Message(client.Html));
            return Promotion(name);
        }

        /// <summary>A promotion running from today, entered and launched on the form: its group's customer 群tag甲 is offered its product; returns his key.</summary>
        internal static string Offered(WebFormsClient client, string tag, string name)
        {
            // The promotion runs from today until 30 days on, both as yyyy-MM-dd. After the
            // launch, the key returned is that of the group's first customer, found by his name
            // 群tag甲.
            Launch(client, Enter(client, tag, name, null, DateTime.Today.ToString("yyyy-MM-dd"), DateTime.Today.AddDays(30).ToString("yyyy-MM-dd")));
            return db.ExecuteScalar("SELECT CUST_KEY FROM CUST WHERE CUS_NM_LINE = N'群" + tag + "甲'").ToString();
        }

        /// <summary>The promotion launched on the form for its (only) group.</summary>
        internal static void Launch(WebFormsClient client, string id)
        {
            // Edit mode shows the promotion's group grid. The first group's box is ticked and
            // btnExcute_sub launches it; the next test shows that a launch with no box ticked is
            // refused.
            client.Get(Form + "?OP=EDIT&PromotionID=" + id);
            client.Post(new Dictionary<string, string> { { Box(client.Html, "gvCustGroupList", "chkSelect"), "on" }, { "btnExcute_sub", "执行" } });
            Assert.Equal("操作成功！", Message(client.Html));
        }

        /// <summary>
        /// One pass over the form: a save with no product is refused, Enter saves a new promotion
        /// in state 0, edit mode shows and changes it, and view mode shows the change with no save
        /// button.
        /// </summary>
        [Fact]
        public void Promotion_EnteredThroughTheForm_EditedAndViewed()
        {
            string tag = Guid.NewGuid().ToString("N").Substring(0, 8);
            string name = "推" + tag;
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                client.Get("MarketAnalysis/PromotionList.aspx");
                // The list links to the form in NEW mode; &amp; is the link's ampersand as escaped
                // in the HTML.
                Assert.Contains("CreateOrEditPromotion.aspx&amp;OP=NEW", client.Html);
                client.Get(Form + "?OP=NEW");
                // With neither product nor group, the save is refused first for the missing
                // product.
                client.Post(Fields(name, "2030-03-01", "2030-03-31"));
                Assert.Equal("请加入推广的产品！", Message(client.Html));

                string id = Enter(client, tag, name);
                Assert.Equal("0", State(id));
                client.Get(Form + "?OP=EDIT&PromotionID=" + id);
                Assert.Contains("value=\"" + name + "\"", client.Html);
                Assert.Contains("PF" + tag, client.Html);
                // The edit renames the promotion and moves the end date a month later. View mode
                // below must show the new name and the new end date in the page's y/M/d form.
                client.Post(Fields("改" + name, "2030-03-01", "2030-04-30"));
                Assert.Equal("保存成功！", Message(client.Html));

                client.Get(Form + "?OP=VIEW&PromotionID=" + id);
                Assert.Contains("value=\"改" + name + "\"", client.Html);
                Assert.Contains("2030/4/30", client.Html);
                Assert.Contains("群" + tag, client.Html);
                // No btnSave field in view mode means the page offers no way to save.
                Assert.DoesNotContain("name=\"btnSave\"", client.Html);
            }
        }

        /// <summary>
        /// Trial group rules: empty dialog fields are flagged, the same group can't be added twice,
        /// and trial dates outside the promotion stop the save. A 50 percent trial then reaches one
        /// of the group's two customers.
        /// </summary>
        [Fact]
        public void TrialGroup_EmptyFields_ATakenGroup_AndDatesOutsideThePromotion_GiveTheCodesMessages_ThenTheTrialRuns()
        {
            string tag = Guid.NewGuid().ToString("N").Substring(0, 8);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                NewGroup(client, "试" + tag);
                PickProduct(client, tag);
                client.Get(Form + "?OP=NEW");
                client.Post(new Dictionary<string, string> { { "btnAddProduct", "新增" } });
                // Posting back rblIsTest as 1 puts the form in trial mode, where it offers the
                // trial group dialog whose link is asserted.
                client.Post(new Dictionary<string, string> { { "__EVENTTARGET", "rblIsTest" }, { "rblIsTest", "1" } });
                Assert.Contains("AddTestCustGroup.aspx&amp;OP=NEW", client.Html);
                // Kept so Back can restore the form once the trial dialogs are done.
                string html = client.Html;
                Uri location = client.Location;

                client.Get("MarketAnalysis/AddTestCustGroup.aspx?OP=NEW");
                // OK on an empty dialog must mark each of the four required fields, Req1 to Req4,
                // with a red star.
                client.Post(new Dictionary<string, string> { { "btnOK", "确定" } });
                foreach (string req in new[] { "Req1", "Req2", "Req3", "Req4" })
                    Assert.Contains("<span id=\"" + req + "\" style=\"color:Red;\">*</span>", client.Html);
                // The dialog runs twice for the same group. The first pass adds the group; on the
                // second pass it must be refused as already added, and the loop breaks.
                for (int i = 0; i < 2; i++)
                {
                    client.Get("MarketAnalysis/AddTestCustGroup.aspx?OP=NEW");
                    // The dialog page is kept because the group pick runs on the same client, and
                    // Back brings the dialog back afterwards.
                    string dialog = client.Html;
                    Uri dialogLocation = client.Location;
                    PickGroup(client, "试" + tag, true);
                    Back(client, dialog, dialogLocation);
                    // ibtnSearch is an image button, so its click posts .x and .y coordinates. The
                    // click loads the picked group into the dialog, with the test percent sent
                    // along.
                    client.Post(new Dictionary<string, string> { { "ibtnSearch.x", "1" }, { "ibtnSearch.y", "1" }, { "txtTestPercent", "50" } });
                    if (i == 1)
                    {
                        Assert.Contains("该客户群已加入！", client.Html);
                        break;
                    }
                    // Two customers at 50 percent give a test quantity of 2 × 0.5 = 1, read from
                    // the value of the txtTestQty input.
                    Assert.Contains("value=\"1\"", Regex.Match(client.Html, "<input[^>]*id=\"txtTestQty\"[^>]*>").Value);
                    // The trial dates saved here start before the promotion start posted in the
                    // first save below, which is why that save is refused.
                    client.Post(new Dictionary<string, string> { { "txtTestPercent", "50" }, { "txtStartDate", "2030-03-01" }, { "txtEndDate", "2030-03-10" }, { "btnOK", "确定" } });
                    Assert.Contains("window.returnValue = true;window.close();", client.Html);
                }

                Back(client, html, location);
                // rblIsTest goes with every post so that the form stays in trial mode.
                client.Post(new Dictionary<string, string> { { "rblIsTest", "1" }, { "btnAddCustGroup", "新增" } });
                // This save's promotion starts after the trial starts, so it must be refused with
                // a message naming the group. The next save, whose promotion dates cover the
                // trial, passes.
                client.Post(new Dictionary<string, string> { { "rblIsTest", "1" }, { "txtPromotionName", "试" + tag }, { "txtStartDate", "2030-03-05" }, { "txtEndDate", "2030-03-31" }, { "btnSave", "保存" } });
                Assert.Equal("客户群试" + tag + "的试做日期须在推广期间内！", Message(client.Html));
                client.Post(new Dictionary<string, string> { { "rblIsTest", "1" }, { "txtPromotionName", "试" + tag }, { "txtStartDate", "2030-03-01" }, { "txtEndDate", "2030-03-31" }, { "btnSave", "保存" } });
                Assert.Equal("保存成功！", Message(client.Html));
                string id = Promotion("试" + tag);
                // The stored test percent must be the 50 entered in the dialog.
                Assert.Equal("50", db.ExecuteScalar("SELECT PCGR_TEST_PCT FROM PROM_CUST_GRP_REL WHERE PCGR_PROM_ID = " + id).ToString());

                // The trial offers the product to half the group (one of its two customers).
                client.Get(Form + "?OP=EDIT&PromotionID=" + id);
                // btnExcuteTest runs the trial for the ticked group. Afterwards the promotion's
                // state is 1 and one prompt row exists for it.
                client.Post(new Dictionary<string, string> { { Box(client.Html, "gvCustGroupList", "chkSelect"), "on" }, { "btnExcuteTest", "试做" } });
                Assert.Equal("1", State(id));
                Assert.Equal("1", db.ExecuteScalar("SELECT COUNT(*) FROM CUST_XSELL_PROMPT WHERE AXS_PM_PROM_ID = " + id).ToString());
            }
        }

        /// <summary>
        /// Launch rules: with no group ticked the launch is refused, and the launch mails the
        /// contact of a customer in the group. A page opened before the launch can't save over it,
        /// and the end button stops the promotion.
        /// </summary>
        [Fact]
        public void Launch_NeedsOneGroup_StopsAPageLeftBehind_AndEnds()
        {
            string tag = Guid.NewGuid().ToString("N").Substring(0, 8);
            string address = "p" + tag + "@example.com";
            // RunServers and UseMailServer come from the statically imported SendMailHost; MailsTo
            // below reads what was sent to an address.
            RunServers();
            UseMailServer(2525);
            // Two separate logins: stale opens the edit page before the launch and posts after it,
            // while client does the launch.
            using (WebFormsClient stale = WebFormsClient.LoggedIn(site.BaseUrl))
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            try
            {
                // The customer's name starts with 群 plus the tag, so the group Enter makes for
                // that same name takes him in. His contact with the mail address is the one
                // expected to receive the notice.
                CustomerResource.CustomerCardTests.NewCustomer(client, "群" + tag + "丙", "联群" + tag + "丙", "81000005", address);
                // The notice mail is switched on for this test and switched off again in the
                // finally block, whatever the outcome.
                Assert.Contains("保存成功！", SystemSetting.EmailNoteInfoTests.Switch(client, "市场推广通知", true, false));
                string id = Enter(client, tag, "行" + tag);
                // stale loads the edit page now, while the promotion is still in state 0.
                stale.Get(Form + "?OP=EDIT&PromotionID=" + id);
                client.Get(Form + "?OP=EDIT&PromotionID=" + id);
                // Posting the launch with no box ticked must be refused.
                client.Post(new Dictionary<string, string> { { "btnExcute_sub", "执行" } });
                Assert.Equal("请选择一个客户群执行！", Message(client.Html));
                Launch(client, id);
                Assert.Equal("2", State(id));
                // Assert.Single requires exactly one mail at the address. Its body greets the
                // contact and names the promotion dates and the product.
                Assert.Contains("尊敬的联群" + tag + "丙：<br/>2030/3/1至2030/3/31推广：打印机。", Assert.Single(MailsTo(address)).Body);

                // The stale page still holds the form from before the launch. Its save must be
                // answered with the alert text stored in MUTI_LANGUAGE for Lan_ID 2052, and the
                // stored name must stay unchanged.
                stale.Post(new Dictionary<string, string> { { "txtPromotionName", "改" + tag }, { "btnSave", "保存" } });
                Assert.Contains("alert('" + db.ExecuteScalar("SELECT Lan_Value FROM MUTI_LANGUAGE WHERE Lan_Key = N'COMMON_Message_StateHasChanged' AND Lan_ID = 2052") + "')", stale.Html);
                Assert.Equal("行" + tag, db.ExecuteScalar("SELECT PRO_PROM_NM FROM PROMOTION WHERE PRO_PROM_ID = " + id).ToString());

                // client is still on the launched promotion's page, so btnEndExcute ends it and
                // the state becomes 3.
                client.Post(new Dictionary<string, string> { { "btnEndExcute", "终止" } });
                Assert.Equal("推广已终止！", Message(client.Html));
                Assert.Equal("3", State(id));
            }
            finally
            {
                SystemSetting.EmailNoteInfoTests.Switch(client, "市场推广通知", false, false);
            }
        }
    }
}
