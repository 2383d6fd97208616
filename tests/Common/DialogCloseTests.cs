using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Lorrolio.CRMS.Tests.CustomerResource;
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
        private readonly SiteFixture site;

        public DialogCloseTests(SiteFixture site)
        {
            this.site = site;
        }

        [Fact]
        public void MemoSavedInTheDialog_ClosesItAndTheListShowsTheMemo()
        {
            string title = "DC-" + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                string script = client.Get("js/PageFunctions.js");
                Assert.Contains("var dialog = window.name == 'frmDialog' ? window.parent : window;", script);
                Assert.Matches("function CloseWindow\\(\\) \\{\\s*window.returnValue = true;\\s*closeDialogWindow\\(\\);", script);
                client.Get("Studio/MemoList.aspx");
                Assert.Matches("name=\"btnNew\"[^>]*ModalDialogFrame.aspx\\?title=Studio_Memo&amp;linkPath=Studio/MemoInfo.aspx&amp;op=1[^>]*== 1 \\? true : false", client.Html);
                using (WebFormsClient dialog = WebFormsClient.LoggedIn(site.BaseUrl))
                {
                    Assert.Contains("LoadPage('Studio/MemoInfo.aspx?title=Studio_Memo&op=1')", dialog.Get("ModalDialogFrame.aspx?title=Studio_Memo&linkPath=Studio/MemoInfo.aspx&op=1"));
                    Assert.Contains("src=\"../js/PageFunctions.js\"", dialog.Get("Studio/MemoInfo.aspx?title=Studio_Memo&op=1"));
                    dialog.Post(new Dictionary<string, string> { { "txtTitle", title }, { "txtMemoTime", DateTime.Today.ToString("yyyy-MM-dd") + " 10:00" }, { "txtContent", "c" }, { "btnSave", "x" } });
                    Assert.Contains("<script>CloseWindow()</script>", dialog.Html);
                }
                client.Post(new Dictionary<string, string> { { "btnNew", "x" } });      // the dialog answered true
                Assert.Contains(title, client.Html);
            }
        }

        [Fact]
        public void AddressSavedOnNewAddress_OffersTheNextEntry()
        {
            string name = "续" + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                Assert.Matches("function ConfirmMessage\\(btnId\\) \\{\\s*window.returnValue = true;\\s*if \\(!confirm\\('[^']+'\\)\\) CloseWindow\\(\\);",
                    client.Get("js/PageFunctions.js"));
                string key = CreateCustomerTests.NewCustomer(client, name, "0755-93");
                client.Get("CustomerResource/CustomerManage/AddressInfo.aspx?CustId=" + key);
                client.Get("CustomerResource/CustomerManage/NewAddress.aspx?model=new&CustId=" + key);
                Assert.Contains("src=\"../../js/PageFunctions.js\"", client.Html);
                foreach (string line in new[] { name + "仓库", name + "门店" })
                {
                    client.Post(new Dictionary<string, string> { { "ddlAddrType", "2" }, { "hdnCountry", "中国" }, { "hdnProvince", "广东" },
                        { "hdnCity", "广州" }, { "txtAddress", line }, { "txtPostCode", "510000" }, { "btnSave", "保存" } });
                    Assert.Contains(">ConfirmMessage()</script>", client.Html);
                    Assert.DoesNotContain(line, client.Html);      // the boxes are empty for the next one
                }
                client.Get("CustomerResource/CustomerManage/AddressInfo.aspx?CustId=" + key);
                string grid = Regex.Match(client.Html, "<table[^>]*id=\"AddressProperty1_gvAddress\".*?</table>", RegexOptions.Singleline).Value;
                Assert.Contains(name + "仓库", grid);
                Assert.Contains(name + "门店", grid);
            }
        }
    }
}
