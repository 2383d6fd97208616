/*
 * Checks the multi-language layer both directly and over HTTP. The direct tests save strings the
 * way the dictionary screens do and read them through MutiLanguageHelper, by an explicit LCID or
 * by the thread culture, covering the fallback order and the fact that an update is seen at once.
 * The HTTP tests log in with hdfCurrentLangKey set to 1033 (English) and then fetch many screens,
 * asserting English labels, buttons, list heads and dictionary entries in the HTML. Each HTTP test
 * makes its own customers, products or orders with random suffixes first, so shared data from
 * other tests does not decide the result.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Threading;
using Lorrolio.CRMS.BLL;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Tests.CustomerResource;
using Lorrolio.CRMS.Tests.MarketingManagement;
using Lorrolio.CRMS.Tests.SalesBehavior;
using Xunit;

namespace Lorrolio.CRMS.Tests.Common
{
    [Collection("site")]
    public class LanguageTests
    {
        /// <summary>
        /// Supplies the site's base URL. It is shared by every test in the "site" collection.
        /// </summary>
        private readonly SiteFixture site;

        public LanguageTests(SiteFixture site)
        {
            this.site = site;
        }

        [Fact]
        public void EnglishLogin_FlowLinksAndSalesGoalFiguresReadEnglish()
        {
            using (WebFormsClient client = new WebFormsClient(site.BaseUrl))
            {
                client.Get("LoginPage.aspx");
                Dictionary<string, string> form = WebFormsClient.LoginForm("admin", "admin");
                // The login form's hidden language field picks the session language; 1033 is
                // English (United States).
                form["hdfCurrentLangKey"] = "1033";
                client.Post(form);
                // the sales flow's links, named by language key
                string flow = client.Get("flow.aspx");
                Assert.Contains(">New&nbsp;customer</a>", flow);
                Assert.Contains(">New&nbsp;contract</a>", flow);
                // Strips script blocks and then all tags, and requires that no CJK ideograph is
                // left in the visible text of the flow page.
                Assert.DoesNotMatch("[\\u4e00-\\u9fff]", Regex.Replace(flow, "<script.*?</script>|<[^>]*>", "", RegexOptions.Singleline));
                // the goal page's labels, which its script takes for the captions and heads of the figures
                string goal = client.Get("SalesGoalErrand.aspx");
                Assert.Matches("data-goal=\"caption:Items\"[^>]*>Sales goal of this month</span>", goal);
                Assert.Matches("data-goal=\"head:RunRate\"[^>]*>Run rate</span>", goal);
                // The captions come from the labels above, and the page script builds the figure
                // heads from them by "head:" plus a key.
                Assert.Contains("goalName(\"head:\" + keys[j])", goal);
            }
        }

        [Fact]
        public void StringByKeyAndLcid_FallsBackToDefaultLanguageThenKey()
        {
            // A string saved the way the dictionary screens save one (LanguageSetBA), in Chinese and English only.
            string key = "_test_" + Guid.NewGuid().ToString("N");
            DataTable values = new DataTable();
            values.Columns.Add("Lan_ID", typeof(int));
            values.Columns.Add("Lan_Value", typeof(string));
            values.Rows.Add(2052, "测试");
            // The trailing space is kept on purpose. The asserts below show that the value comes
            // back exactly as stored, not trimmed.
            values.Rows.Add(1033, "Test ");
            Assert.True(new LanguageSetBA().InsertMutiLangValue(key, values));

            Assert.Equal("Test ", MutiLanguageHelper.GetMutillanguage(key, 1033));
            // 1028 (Traditional Chinese) has no row, so the value for 2052 is returned as the
            // default language.
            Assert.Equal("测试", MutiLanguageHelper.GetMutillanguage(key, 1028));   // no 1028 row: default language
            // With no row in any language, the key itself is returned, here key + "x".
            Assert.Equal(key + "x", MutiLanguageHelper.GetMutillanguage(key + "x", 1033)); // no row at all: the key

            CultureInfo before = Thread.CurrentThread.CurrentCulture;
            try
            {
                // Without an LCID the current culture decides, as Global sets it per request.
                Thread.CurrentThread.CurrentCulture = new CultureInfo(2052);
                // Under culture 2052 the colon variant appends a full-width colon to the Chinese
                // value.
                Assert.Equal("测试：", MutiLanguageHelper.GetMutillanguageWithColon(key));
                Thread.CurrentThread.CurrentCulture = new CultureInfo(1033);
                // The overload without an LCID takes 1033 from the culture and returns the English
                // value.
                Assert.Equal("Test ", MutiLanguageHelper.GetMutillanguage(key));
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = before;
            }
        }

        /// <summary>
        /// Saves a value, reads it, updates it and reads it again in the same process, so a stale
        /// cached copy would fail the second read.
        /// </summary>
        [Fact]
        public void UpdatedString_IsSeenAtOnce()
        {
            string key = "_test_" + Guid.NewGuid().ToString("N");
            DataTable values = new DataTable();
            values.Columns.Add("Lan_ID", typeof(int));
            values.Columns.Add("Lan_Value", typeof(string));
            values.Rows.Add(2052, "旧");
            LanguageSetBA bll = new LanguageSetBA();
            Assert.True(bll.InsertMutiLangValue(key, values));
            Assert.Equal("旧", MutiLanguageHelper.GetMutillanguage(key, 2052));

            values.Rows[0]["Lan_Value"] = "新";
            Assert.True(bll.UpdateMutiLangValue(key, values));
            Assert.Equal("新", MutiLanguageHelper.GetMutillanguage(key, 2052));
            // GetMutiLangValue returns one row per language, and the edit screen loads this table,
            // so it must show the new value too.
            DataTable edit = bll.GetMutiLangValue(key);
            Assert.Equal("新", edit.Select("Lan_ID = 2052")[0]["Lan_Value"]);
        }

        [Fact]
        public void LoginLanguageList_HoldsTheValidLanguages()
        {
            string err = "";
            DataSet ds = new LanguageSetBA().GetAllValidLanguage(ref err);
            Assert.Equal("", err);
            // The order matters: the login list must give the valid languages as 2052, 1033, 1028.
            Assert.Equal(new[] { "2052", "1033", "1028" }, Array.ConvertAll(ds.Tables[0].Select(), r => r["Lan_ID"].ToString()));
            Assert.True(LanguageSetBA.CheckLanValid(1033));
            // 1041 (Japanese) is not among the valid languages.
            Assert.False(LanguageSetBA.CheckLanValid(1041));
        }

        /// <summary>
        /// Unlike WebFormsClient.LoggedIn, this helper logs in with a chosen language. The caller
        /// owns the returned client and must dispose it.
        /// </summary>
        private WebFormsClient LoggedIn(string lcid)
        {
            WebFormsClient client = new WebFormsClient(site.BaseUrl);
            client.Get("LoginPage.aspx");
            Dictionary<string, string> form = WebFormsClient.LoginForm("admin", "admin");
            form["hdfCurrentLangKey"] = lcid;
            client.Post(form);
            return client;
        }

        [Fact]
        public void CustomerScreens_AfterAnEnglishLogin_ShowTheirDictionariesAndInterestsInEnglish()
        {
            // The random suffix makes the name unique, so the customer search below matches only
            // this test's customers.
            string name = "典" + Guid.NewGuid().ToString("N").Substring(0, 8);
            string person = CustomerDetailsTests.NewCustomer(name);
            string company;
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                client.Get("CustomerResource/CustomerManage/CreateCustomer.aspx");
                // Posts back the customer-type radio list with value 2, which redraws the form for
                // a company customer.
                client.Post(new Dictionary<string, string> { { "__EVENTTARGET", "CreateCustomer1$rbtLstCustomer$1" }, { "CreateCustomer1$rbtLstCustomer", "2" } });
                // Reads the generated company key from the value attribute of the
                // txtCommerceCustID input before saving, because it is used to open the company
                // page later.
                company = Regex.Match(Regex.Match(client.Html, "<input[^>]*name=\"CreateCustomer1\\$txtCommerceCustID\"[^>]*>").Value, "value=\"([^\"]*)\"").Groups[1].Value;
                client.Post(new Dictionary<string, string> { { "CreateCustomer1$txtCommerceName", name + "司" }, { "CreateCustomer1$txtLinkman", name }, { "CreateCustomer1$btnSave", "x" } });
            }
            // The customers are made in the default session, and this English session then views
            // them.
            using (WebFormsClient client = LoggedIn("1033"))
            {
                // the name type and source (CODE_DESCR) and the interests (HOBBY_DEF) of the customer forms
                string info = client.Get("CustomerResource/CustomerManage/PersonalInfoNew.aspx?CustKey=" + person + "&Status=EDIT");
                Assert.Matches("_lbName\">Name</span>", info);
                Assert.Matches("_lblSource\">Incoming call</span>", info);
                Assert.Contains(">Cooking</label>", info);
                Assert.Matches("_lbName\">Legal name</span>", client.Get("CustomerResource/CustomerManage/Business.aspx?CustKey=" + company + "&Status=EDIT"));
                // the contact form's lists
                string contact = client.Get("CustomerResource/ContactManManage/AddCustomerContact.aspx?CustKey=" + person);
                foreach (string item in new[] { ">Decision maker</option>", ">Single</option>", ">High school</option>", ">Cooking</label>" })
                    Assert.Contains(item, contact);
                // the customer list's heads, SETWINDOW's stored names by their keys SETWINDOW_SW_NAME_10010_<SW_ID>; sorted by the name
                string query = SalesBehavior.CostTests.Query(client, 2, name);
                client.Get("CustomerResource/CustInfoList.aspx");
                // Selecting the saved search in drpAllSearch posts back and fills gvCustList.
                client.Post(new Dictionary<string, string> { { "__EVENTTARGET", "drpAllSearch" }, { "drpAllSearch", query } });
                string list = client.Post(new Dictionary<string, string> { { "__EVENTTARGET", "gvCustList" }, { "__EVENTARGUMENT", "Sort$CUS_NM_LINE" } });
                // Requires the heads in this order, each as a sort link, followed somewhere later
                // by the test customer's name in a cell.
                Assert.Matches("Sort\\$CUS_NM_LINE&#39;\\)\">Customer name</a></th>.*>Phone</a></th>.*>Created on</a></th>(?s:.*)>" + name + "<", list);
            }
        }

        [Fact]
        public void CategoryLists_AfterAnEnglishLogin_ReadEnglish()
        {
            string pen = "LC-Pen" + Guid.NewGuid().ToString("N").Substring(0, 6);
            // Creates the product through the product screens with category "3", so the search
            // below has a row to show.
            MarketAnalysis.ProductTests.NewProduct(site.BaseUrl, pen, "3");
            using (WebFormsClient client = LoggedIn("1033"))
            {
                client.Get("MarketAnalysis/Product/ProductSearch.aspx");
                // Category 1 of the product search list must read Hardware.
                Assert.Contains("<option value=\"1\">Hardware</option>", client.Html);
                client.Post(new Dictionary<string, string> { { "txtProdName", pen }, { "btnSearch", "Search" } });
                Assert.Matches(pen + "</td><td>Hardware</td>", client.Html);
                Assert.Contains(">Product knowledge</span>", client.Get("KnowledgeWarehouse/DocTree.aspx"));
                client.Get("SystemSetting/DictionaryList.aspx");
                // Posts a tree event on node 1 so the dictionary tree renders that branch's
                // children.
                string tree = client.Post(new Dictionary<string, string> { { "__EVENTTARGET", "tvDictList" }, { "__EVENTARGUMENT", "ec|1" } });
                Assert.Contains(">Customer resources</a>", tree);
                Assert.Contains(">Contact level</a>", tree);
                // CreateCustGroup: the category and field names it stores in Chinese, by that text as key
                string group = client.Get("MarketAnalysis/CreateCustGroup.aspx");
                Assert.Contains(">Customer basic information</option>", group);
                Assert.Contains(">City</td>", group);
            }
        }

        [Fact]
        public void OlderScreens_AfterAnEnglishLogin_ShowEnglishButtonsAndHeads()
        {
            // The name prefix that the master page's content placeholder and the user control give
            // to the personal info controls.
            const string Uc = "ctl00$ContentPlaceHolder1$CustPersonalInfo1$";
            string person = CustomerDetailsTests.NewCustomer("英" + Guid.NewGuid().ToString("N").Substring(0, 8));
            string buyer = SalesChanceTests.NewCustomer();
            string pen = MarketAnalysis.ProductTests.NewProduct(site.BaseUrl, "LT-Pen" + Guid.NewGuid().ToString("N").Substring(0, 6), "3");
            using (WebFormsClient client = new WebFormsClient(site.BaseUrl))
            {
                client.Get("LoginPage.aspx");
                Dictionary<string, string> form = WebFormsClient.LoginForm("admin", "admin");
                form["hdfCurrentLangKey"] = "1033";
                client.Post(form);

                // The personal customer page (CustInfoCustPersonalInfo.ascx): its buttons and choices
                string info = client.Get("CustomerResource/CustomerManage/PersonalInfoNew.aspx?CustKey=" + person + "&Status=EDIT");
                Assert.Contains("name=\"" + Uc + "btnSave\" value=\"Save\"", info);
                Assert.Contains("name=\"" + Uc + "btnReturn\" value=\"Back\"", info);
                Assert.Contains("name=\"" + Uc + "btnName\" value=\"Edit\"", info);
                Assert.Contains(">Male</label>", info);
                Assert.Contains("CustomerComments1$btnNew\" value=\"New\"", info);

                // The order list: buttons, links and the heads of an order found
                SalesChanceTests.Create(client, buyer, "笔", "30");
                OrderTests.NewOrder(client, buyer, pen);
                OrderTests.Save(client, buyer);
                client.Get("MarketingManagement/Orders/SearchOrder.aspx");
                // Searches by customer name with the status list posted blank.
                string list = client.Post(new Dictionary<string, string> { { "txtCustomerName", "客户" + buyer }, { "drpOrderStatus", "" }, { "btnSearch", "Search" } });
                Assert.Contains("name=\"btnCreate\" value=\"New\"", list);
                Assert.Contains("name=\"btnPrint\" value=\"Print\"", list);
                foreach (string head in new[] { "Order no.", "Customer name", "Salesperson", "Order status", "Review status" })
                    Assert.Contains(">" + head + "</th>", list);
                // After the tags are stripped, no raw ODMT_ key may show, which means every head
                // and label was translated.
                Assert.DoesNotContain("ODMT_", Regex.Replace(list, "<[^>]*>", ""));

                // The order picker and order view: their heads and buttons by the keys SearchOrder/EditOrder use
                string found = client.Get("MarketingManagement/Orders/FindOrder.aspx?SearchType=Search&CustName=" + Uri.EscapeDataString("客户" + buyer));
                Assert.Contains("name=\"btnSearch\" value=\"Search\"", found);
                foreach (string head in new[] { "Order no.", "Customer name", "Salesperson", "Order status", "Amount", "Created on" })
                    Assert.Contains(">" + head + "</th>", found);
                // Opens the order view with the order number taken from the text of the list's
                // lkViewOrder link.
                string view = client.Get("MarketingManagement/Orders/ViewOrder.aspx?orderNumber=" + Regex.Match(list, "lkViewOrder\"[^>]*>([^<]*)<").Groups[1].Value);
                foreach (string head in new[] { "No.", "Product no.", "Product name", "Unit price", "Quantity", "Discount", "Actual unit price", "Subtotal" })
                    Assert.Contains(">" + head + "</th>", view);
                Assert.Contains(">LT-Pen", view);
                // The quotation picker: its heads and button (no screen enters these quotations: a row, as OrderTests has it)
                SqlHelper.GetInstance().ExecuteNonqueryWithParam("INSERT INTO QUOTMAST (QUOT_NO, QUOT_CUST_KEY, QUOT_CUST_NAME, QUOT_CREATE_BY, QUOT_CREATE_DT) VALUES (@c, @c, @c, N'1', GETDATE())", new System.Data.SqlClient.SqlParameter("@c", buyer));
                string quots = client.Get("MarketingManagement/Orders/SearcheQuotation.aspx?custNO=" + buyer);
                Assert.Contains("name=\"btn_Searche\" value=\"Search\"", quots);
                foreach (string head in new[] { "Customer no.", "Quotation no.", "Customer name", "Created on", "Amount" })
                    Assert.Contains(">" + head + "</th>", quots);
                Assert.Contains("name=\"btnCreate\" value=\"Save\"", client.Get("MarketingManagement/Orders/OrderItem.aspx"));
                // Checks the search image on OrderItem, using the HTML of the page just fetched.
                Assert.Contains("src=\"../../Images/search.gif\"", client.Html);
            }
        }

        [Fact]
        public void ButtonsTheCodeGivesNoText_ReadTheLoginLanguage()
        {
            // Writes reminder rows first, so the reminder list has data and renders its table
            // heads.
            Studio.CareAndWakeTests.WriteReminders();
            using (WebFormsClient client = new WebFormsClient(site.BaseUrl))
            {
                client.Get("LoginPage.aspx");
                Dictionary<string, string> form = WebFormsClient.LoginForm("admin", "admin");
                form["hdfCurrentLangKey"] = "1033";
                client.Post(form);
                // Each entry is a page path followed by "button=text" pairs that the page must
                // render in the login language.
                foreach (string[] page in new[] {
                    new[] { "Studio/CareAndWake/RemindMsgList.aspx", "btnSearch=Search", "btnCancel=Reset", "btnChangeReaded=Mark as read" },
                    new[] { "CustomerResource/CustomerManage/CustNPOtherNameInfo.aspx", "btnOK=OK", "btnCancel=Cancel" },
                    new[] { "CustomerRelation/ContactmanDetail.aspx", "btnReturn=Back" },
                    new[] { "SalesBehavior/SalesGoal/AddSalesGoal.aspx", "btnSave=Save", "btnCancel=Cancel" },
                    new[] { "SalesBehavior/SalesGoal/ShowSalesGoal.aspx", "btnCancel=Close" },
                    new[] { "Studio/Usercontrols/MailList.aspx", "btnAdd=Add", "btnDel=Delete" },
                    new[] { "SystemSetting/EmployeeInfo.aspx", "btnSetFlow=Approval flow settings", "btnIPSet=Login IP settings", "btnClose=Close" },
                    new[] { "SystemSetting/EmployeeManage.aspx", "btnLoginedUsers=Online users" },
                    new[] { "SystemSetting/UserManage/Users.aspx", "btnSearch=Search", "btnCreate=Add", "btnDelete=Delete" },
                    new[] { "SystemSetting/UserManage/UserInfo.aspx", "btnCreate=Add" },
                    new[] { "SystemSetting/UserManage/UserInfo.aspx?UserID=admin", "btnUpdate=Save" },
                    new[] { "SystemSetting/UserManage/UserPermission.aspx?UserID=admin", "btnOK=OK" },
                    new[] { "FlowAudit/ReAudit.aspx", "btnClose=Cancel" },
                    new[] { "ClearCache.aspx", "btnClearCache=Clear cache" },
                    new[] { "CustomerResource/MoreCommunicateList.aspx", "btnClose=Close" },
                    new[] { "SalesBehavior/ContractRemitInfo.aspx?op=0", "btnClose=Close" },
                    new[] { "MarketingManagement/Orders/CheckOrderList.aspx", "btnSearch=Search" },
                    new[] { "MarketingManagement/Orders/AudiOrderList.aspx", "btnSearch=Search" } })
                {
                    string html = client.Get(page[0]);
                    for (int i = 1; i < page.Length; i++)
                        Assert.Matches("name=\"" + page[i].Replace("=", "\"[^>]*value=\"") + "\"", html);
                }
                // A dialog title passed as a language key (EmployeeInfo's IP settings) reads the language in the dialog frame
                Assert.Matches("<title>\\s*Login IP settings\\s*</title>", client.Get("ModalDialogFrame.aspx?title=SystemSetting_IP_Set&linkPath=SystemSetting/UserIPList.aspx"));
                client.Get("Studio/CareAndWake/RemindMsgList.aspx");
                foreach (string head in new[] { "Reminders", "Reminder type", "Content", "Customer name", "Date", "Status", "Employee" })
                    Assert.Contains(">" + head + "</th>", client.Html);
                client.Get("SystemSetting/Permission/AccessControl.aspx");
                // Choosing the role type and posting btnFind makes the permission page render its
                // group and save buttons.
                string rights = client.Post(new Dictionary<string, string> { { "radType", "radRole" }, { "btnFind", "" } });
                foreach (string button in new[] { "btnOKGroup\" value=\"OK", "btnOK\" value=\"Save", "btnCancel\" value=\"Cancel" })
                    Assert.Contains("name=\"" + button + "\"", rights);
            }
        }
    }
}
