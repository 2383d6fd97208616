/*
 * Drives the save-then-close flow of modal dialogs with two logged-in clients, one acting as the
 * list page and one as the page inside the dialog frame. Each test first asserts the script text
 * that carries the dialog's answer. It then saves in the dialog client and posts the list's button
 * in the list client, as the browser does when the dialog answers true, and finally checks the new
 * row. One test walks many dialog pages and checks that each loads PageFunctions.js at its own
 * folder depth.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using Lorrolio.CRMS.Tests.CustomerResource;
using Lorrolio.CRMS.Tests.CustomerServiceCenter;
using Xunit;

namespace Lorrolio.CRMS.Tests.Common
{
    /// <summary>
    /// Closing a dialog after a good save (web/js/PageFunctions.js), over HTTP: the list opens the page in
    /// ModalDialogFrame's iframe (frmDialog); CloseWindow answers true and closes that frame's window, so the list's
    /// button posts back and lists the new row; NewAddress's ConfirmMessage offers the next entry before it closes.
    /// </summary>
    [Collection("site")]
    public class DialogCloseTests
    {
        /// <summary>
        /// Base address for every client; xUnit supplies it once per test.
        /// </summary>
        private readonly SiteFixture site;

        public DialogCloseTests(SiteFixture site)
        {
            this.site = site;
        }

        [Fact]
        public void MemoSavedInTheDialog_ClosesItAndTheListShowsTheMemo()
        {
            // DC- plus eight GUID hex characters keeps the memo title unique, so the final check
            // finds only this run's memo.
            string title = "DC-" + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                string script = client.Get("js/PageFunctions.js");
                // Inside the frame named frmDialog the script acts on the parent, which is the
                // dialog window itself; anywhere else it acts on its own window.
                Assert.Contains("var dialog = window.name == 'frmDialog' ? window.parent : window;", script);
                // CloseWindow must set the answer before it closes, or the list's button would see
                // no true answer.
                Assert.Matches("function CloseWindow\\(\\) \\{\\s*window.returnValue = true;\\s*closeDialogWindow\\(\\);", script);
                client.Get("Studio/MemoList.aspx");
                // The New button's onclick opens ModalDialogFrame with MemoInfo as linkPath and
                // posts back only when the dialog returns 1; &amp; is how the attribute encodes
                // the query's &.
                Assert.Matches("name=\"btnNew\"[^>]*ModalDialogFrame.aspx\\?title=Studio_Memo&amp;linkPath=Studio/MemoInfo.aspx&amp;op=1[^>]*== 1 \\? true : false", client.Html);
                // A second client plays the dialog, so its Get and Post leave the list client's
                // page untouched for the later postback.
                using (WebFormsClient dialog = WebFormsClient.LoggedIn(site.BaseUrl))
                {
                    // ModalDialogFrame loads the linked page and carries title and op onto its
                    // query string.
                    Assert.Contains("LoadPage('Studio/MemoInfo.aspx?title=Studio_Memo&op=1')", dialog.Get("ModalDialogFrame.aspx?title=Studio_Memo&linkPath=Studio/MemoInfo.aspx&op=1"));
                    Assert.Contains("src=\"../js/PageFunctions.js\"", dialog.Get("Studio/MemoInfo.aspx?title=Studio_Memo&op=1"));
                    // Today at 10:00, in yyyy-MM-dd HH:mm form, fills the memo time; btnSave names
                    // the clicked button.
                    dialog.Post(new Dictionary<string, string> { { "txtTitle", title }, { "txtMemoTime", DateTime.Today.ToString("yyyy-MM-dd") + " 10:00" }, { "txtContent", "c" }, { "btnSave", "x" } });
                    // A good save answers with a script that calls CloseWindow.
                    Assert.Contains("<script>CloseWindow()</script>", dialog.Html);
                }
                client.Post(new Dictionary<string, string> { { "btnNew", "x" } });      // the dialog answered true
                Assert.Contains(title, client.Html);
            }
        }

        /// <summary>The dialogs whose code closes them with CloseWindow() or window.close(), opened as their callers open
        /// them, load the script that hands that close from the dialog frame's iframe to the dialog window (checked in Chromium).</summary>
        [Fact]
        public void DialogsClosedByTheirCode_LoadTheScriptThatClosesTheDialogWindow()
        {
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                foreach (string page in new[] { "SalesBehavior/SelectOpportunity.aspx", "MarketAnalysis/CustomerGroup/SelectCustomerGroup.aspx",
                    "MarketAnalysis/FellowTraderLink.aspx?op=1", "MarketAnalysis/FellowTraderPloy.aspx?op=1", "MarketAnalysis/FellowTraderProd.aspx?op=1",
                    "CustomerServiceCenter/Complain/NewComplain.aspx?Action=ADD", "CustomerServiceCenter/Consultation/NewConsulatin.aspx?Action=ADD",
                    "CustomerServiceCenter/Communication/NewCommunication.aspx?Action=ADD", "CustomerServiceCenter/Communication/CommunicationDetail.aspx?sKey=0",
                    "MarketingManagement/Orders/OrderItem.aspx", "MarketingManagement/Orders/SearcheQuotation.aspx?custNO=0",
                    "CustomerResource/CustomerManage/AddCustIncome.aspx?Action=ADD&CustKey=0", "CustomerRival/AddRivalinfo.aspx?type=2",
                    "FlowAudit/Audit.aspx?adid=0&auid=0", "FlowAudit/ReAudit.aspx?auid=0&fpkey=0", "MarketAnalysis/CreateCustGroup.aspx",
                    "SalesBehavior/ContractPayItems.aspx?op=new&orderNo=1000.00", "SalesBehavior/CustomerDemand/AddCustomerDemand.aspx",
                    "SalesBehavior/CustomerDemand/ShowCustomerDemand.aspx?id=", "SalesBehavior/OrderProduct.aspx?SearchType=single&isUpdate=y&op=new",
                    "SalesBehavior/QuotationSelect.aspx", "SalesBehavior/SelectOrder.aspx",
                    "SalesBehavior/SelectContract.aspx", "CustomerService/SelectRequest.aspx", "CustomerService/SelectComplain.aspx",
                    "SystemSetting/SelectProduct.aspx?SearchType=multi", "SystemSetting/EmployeeSelect.aspx?SearchType=search",
                    "CustomerRival/UpdateRivallink.aspx?type=1", "CustomerRival/UpdateRivalploy.aspx?type=1", "CustomerRival/UpdateRivalprod.aspx?type=1",
                    "CustomerServiceCenter/Process/UICreateCustVisit.aspx?str=0|1|0|1||False", "CustomerServiceCenter/Process/UIServicesExecute.aspx",
                    "MarketAnalysis/AddTestCustGroup.aspx?OP=ADD", "MarketAnalysis/CustomerGroup/CreateMarketSegment.aspx?SegmentType=1",
                    "MarketAnalysis/CustomerGroup/LogicExpression.aspx?ActionMode=actAdd&CustType=0", "MarketAnalysis/SelectMarketing_sub.aspx",
                    "MarketAnalysis/CustomerGroup/MarketSegmentProfile.aspx?SegmentType=1&ActionMode=Buffer&skey=0", "MarketAnalysis/Promotion/PromoXsellDetail.aspx?XSellID=0",
                    "MarketingManagement/Orders/FindOrder.aspx?SearchType=search", "Studio/Bulletin/EditBulletin.aspx?id=", "SystemSetting/companyInfoSet.aspx?operate=alter",
                    "CustomerService/RetureVisitInfo.aspx?relationKey=0&actionType=1&revType=1", "CustomerServiceCenter/Complain/ComplainDetail.aspx?CMPNO=0" })
                {
                    // Adds one ../ for each folder in the path before any query string.
                    // SalesBehavior/SelectOpportunity.aspx has two segments and gets ../, while
                    // MarketAnalysis/CustomerGroup/SelectCustomerGroup.aspx has three and gets
                    // ../../. Splitting on ? first keeps slashes in a query out of the count.
                    string up = new StringBuilder().Insert(0, "../", page.Split('?')[0].Split('/').Length - 1).ToString();
                    // The exact tag is required, so a page loading the script from the wrong
                    // depth, or in any other form, fails with that page named.
                    Assert.Contains("<script type=\"text/javascript\" src=\"" + up + "js/PageFunctions.js\"></script>", client.Get(page));
                }
            }
        }

        /// <summary>A save that calls PageBase.RefreshParentPage (top.Refresh()) in the dialog: ModalDialogFrame's Refresh answers true and
        /// closes it (checked in Chromium), so the list's edit cell posts back; here the questionnaire renamed on Investigate.</summary>
        [Fact]
        public void QuestionnaireEditedInTheDialog_RefreshesTheList()
        {
            string name = "RF-" + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                // Refresh in the frame page must set the answer to true before closing, the same
                // pairing CloseWindow uses.
                Assert.Matches("function Refresh\\(\\) \\{\\s*window.returnValue = true;\\s*window.close\\(\\);",
                    client.Get("ModalDialogFrame.aspx?title=x&linkPath=CustomerServiceCenter/Questionnaire/Investigate.aspx"));
                // Creates the questionnaire through the shared helper with this client and returns
                // its number for the edit page.
                string no = QuestionnaireTests.Create(client, name);
                client.Get("CustomerServiceCenter/Questionnaire/Investigate.aspx?invNo=" + no);
                // Renames it by appending 改 and keeps type 1.
                client.Post(new Dictionary<string, string> { { "txtName", name + "改" }, { "ddlType", "1" }, { "btnSave", "保存" } });
                // The success alert must be followed by top.Refresh, which reaches the frame
                // page's Refresh checked above.
                Assert.Matches("alert\\('更新问卷成功!'\\);</script>\\s*<script language=javascript>top.Refresh\\(\\);</script>", client.Html);
                client.Get("CustomerServiceCenter/Questionnaire/QuestionnireList.aspx");
                // Empty type and state leave those filters open, so only the name narrows the
                // list.
                client.Post(new Dictionary<string, string> { { "txtName", name }, { "ddlType", "" }, { "ddlState", "" }, { "btnSearch", "查询" } });
                // Matches adjacent cells, so the renamed row must show its state and type right
                // after the name.
                Assert.Contains(">" + name + "改</td><td>未发布</td><td>市场调查</td>", client.Html);
            }
        }

        /// <summary>A dialog that answers true after its save and stays open (AddCustomerDemand, RequestInfo's 处理…): the answer is on
        /// frmDialog's window, and ModalDialogFrame hands it to the dialog window when the user closes it (checked in Chromium), so the
        /// list's 新建 posts back and lists the new demand.</summary>
        [Fact]
        public void DemandSavedInTheDialogClosedByHand_TheListShowsTheDemand()
        {
            string theme = "DH-" + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                // The demand needs a customer; its key is sent below in hidEmployeeID.
                string cust = CreateCustomerTests.NewCustomer(client, theme + "客", "0755-116");
                // On unload the frame page copies frmDialog's answer to its own window only when
                // the inner page set one, so a dialog closed without saving answers nothing.
                Assert.Matches("window.onbeforeunload = function \\(\\) \\{\\s*var answer = document.getElementById\\('frmDialog'\\).contentWindow.returnValue;\\s*if \\(answer !== undefined\\) window.returnValue = answer;",
                    client.Get("ModalDialogFrame.aspx?title=x&linkPath=SalesBehavior/CustomerDemand/AddCustomerDemand.aspx"));
                client.Get("SalesBehavior/CustomerDemand/CustomerDemandGeneral.aspx");
                // Button1 on the demand list opens AddCustomerDemand through the frame and posts
                // back only when the answer is 1.
                Assert.Matches("name=\"Button1\"[^>]*linkPath=SalesBehavior/CustomerDemand/AddCustomerDemand.aspx[^>]*== 1 \\? true : false", client.Html);
                using (WebFormsClient dialog = WebFormsClient.LoggedIn(site.BaseUrl))
                {
                    dialog.Get("SalesBehavior/CustomerDemand/AddCustomerDemand.aspx");
                    // The customer's key goes in hidEmployeeID and its name in txtCustName;
                    // btnSave names the clicked button.
                    dialog.Post(new Dictionary<string, string> { { "hidEmployeeID", cust }, { "txtCustName", theme + "客" }, { "ddlUrgency", "1" }, { "txtQestionTheme", theme }, { "txtDescript", "d" }, { "btnSave", "保存" } });
                    // The saved page sets the answer itself and stays open, unlike the memo dialog
                    // that closes on save.
                    Assert.Contains("alert('添加客户需求问题成功!'); window.returnValue = true;</script>", dialog.Html);
                }
                client.Post(new Dictionary<string, string> { { "Button1", "x" } });      // the dialog window answered true
                // Bracketed by > and < so the theme must fill a whole cell.
                Assert.Contains(">" + theme + "<", client.Html);
            }
        }

        [Fact]
        public void AddressSavedOnNewAddress_OffersTheNextEntry()
        {
            string name = "续" + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                // ConfirmMessage answers true at once, then closes through CloseWindow only when
                // the user declines the next entry.
                Assert.Matches("function ConfirmMessage\\(btnId\\) \\{\\s*window.returnValue = true;\\s*if \\(!confirm\\('[^']+'\\)\\) CloseWindow\\(\\);",
                    client.Get("js/PageFunctions.js"));
                // Each run's addresses belong to a new customer, so the grid holds only them.
                string key = CreateCustomerTests.NewCustomer(client, name, "0755-93");
                client.Get("CustomerResource/CustomerManage/AddressInfo.aspx?CustId=" + key);
                // model=new opens the entry form for this customer.
                client.Get("CustomerResource/CustomerManage/NewAddress.aspx?model=new&CustId=" + key);
                Assert.Contains("src=\"../../js/PageFunctions.js\"", client.Html);
                // Two saves in a row prove that the form accepts a second entry after the first.
                foreach (string line in new[] { name + "仓库", name + "门店" })
                {
                    client.Post(new Dictionary<string, string> { { "ddlAddrType", "2" }, { "hdnCountry", "中国" }, { "hdnProvince", "广东" },
                        { "hdnCity", "广州" }, { "txtAddress", line }, { "txtPostCode", "510000" }, { "btnSave", "保存" } });
                    Assert.Contains(">ConfirmMessage()</script>", client.Html);
                    Assert.DoesNotContain(line, client.Html);      // the boxes are empty for the next one
                }
                client.Get("CustomerResource/CustomerManage/AddressInfo.aspx?CustId=" + key);
                // Only the address grid is searched, so both names must appear as saved rows and
                // not elsewhere on the page.
                string grid = Regex.Match(client.Html, "<table[^>]*id=\"AddressProperty1_gvAddress\".*?</table>", RegexOptions.Singleline).Value;
                Assert.Contains(name + "仓库", grid);
                Assert.Contains(name + "门店", grid);
            }
        }
    }
}
