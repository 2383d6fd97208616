using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Lorrolio.CRMS.Tests.CustomerResource;
using Xunit;

namespace Lorrolio.CRMS.Tests.Common
{
    /// <summary>
    /// The confirmations and selection checks of web/js/PageFunctions.js, over HTTP: PromotionList's delete
    /// (ShowConfirm without texts) warns when no row of its grid is ticked and asks otherwise, in the user's language;
    /// ProductSearch's delete (ShowConform with both texts) likewise; ShortcutList's move buttons (CheckSelected) post only
    /// with a ticked row; ShowConform answers true and closes
    /// CustAlertInfo's dialog after a new alert, which the list then shows, and asks before CustAlertsList's delete;
    /// a grid's select-all box (doCheckAll) ticks its rows' boxes.
    /// </summary>
    [Collection("site")]
    public class PageConfirmTests
    {
        private readonly SiteFixture site;

        public PageConfirmTests(SiteFixture site)
        {
            this.site = site;
        }

        [Fact]
        public void DeleteWithoutTicks_Warns_ElseAsks()
        {
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                string script = client.Get("js/PageFunctions.js");
                Assert.Contains("if (grid && !CheckSelected(grid, warn || PageTexts.warn)) return false;\n    return confirm(message || PageTexts.confirm);", script);
                Assert.Contains("if (boxes[i].type == 'checkbox' && boxes[i].checked && !boxes[i].disabled && cell && cell.tagName == 'TD') n++;", script);
                client.Get("MarketAnalysis/Promotion/PromotionList.aspx");
                Assert.Contains("src=\"../../js/PageFunctions.js\"", client.Html);
                Assert.Contains("var PageTexts = { confirm: '确定要删除选中的记录吗？', warn: '请选择要删除的记录' };", client.Html);
                Assert.Matches("<input[^>]*name=\"btnDel\"[^>]*onclick=\"return ShowConfirm\\(&#39;gvPromotion&#39;\\);\"", client.Html);
            }
        }

        /// <summary>ProductSearch's 删除 hands ShowConform the confirmation and the warning; clicked with a warning, ShowConform
        /// looks for a ticked row in the button's form as ShowConfirm does.</summary>
        [Fact]
        public void ProductDeleteWithoutTicks_Warns()
        {
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                Assert.Contains("if (e && e.type == 'click') return ShowConfirm(warn && (e.target || e.srcElement).form.id, message, warn);", client.Get("js/PageFunctions.js"));
                client.Get("MarketAnalysis/Product/ProductSearch.aspx");
                Assert.Contains("onclick=\"return ShowConform(&#39;确认要删除吗?&#39;,&#39;删除警告&#39;);\"", client.Html);
            }
        }

        [Fact]
        public void MoveWithoutTicks_IsStopped()
        {
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                Assert.Matches("function CheckSelected\\(grid, message\\) \\{\\s*if \\(CheckedRows\\(grid\\) > 0\\) return true;\\s*alert\\(message\\);\\s*return false;", client.Get("js/PageFunctions.js"));
                client.Get("SystemSetting/ShortcutList.aspx");
                Assert.Contains("src=\"../js/PageFunctions.js\"", client.Html);
                Assert.Contains("onclick=\"return CheckSelected(&#39;gvNotShow&#39;,&#39;请选择记录&#39;);\"", client.Html);
                Assert.Matches("<td><input id=\"gv(Not)?Show_ctl\\d+_chkSelect\" type=\"checkbox\"", client.Html);   // the rows' boxes, in cells
            }
        }

        [Fact]
        public void AlertAddedInTheDialog_ClosesItAndIsListed()
        {
            const string Dir = "CustomerResource/CustomerManage/";
            string tag = "确" + Guid.NewGuid().ToString("N").Substring(0, 6);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                Assert.Matches("window.returnValue = true;\\s*if \\(/\\[\\?？\\]\\$/.test\\(message\\)\\) \\{\\s*if \\(confirm\\(message\\)\\) return;\\s*\\}\\s*else if \\(message\\) alert\\(message\\);\\s*CloseWindow\\(\\);",
                    client.Get("js/PageFunctions.js"));
                string key = CreateCustomerTests.NewCustomer(client, tag, "0755-37");
                // the grids' select-all box ticks the row boxes whose id ends with the name it gives
                Assert.Contains("(!name || boxes[i].id.slice(-name.length) == name)) boxes[i].checked = box.checked;", client.Get("js/PageFunctions.js"));
                client.Get("CustomerResource/SelectCustomer.aspx");
                Assert.Contains("src=\"../js/PageFunctions.js\"", client.Html);
                Assert.Matches("onclick=\"doCheckAll\\(this,'chkSelect'\\);\"[\\s\\S]*id=\"gvCustList_ctl02_chkSelect\"", client.Html);
                client.Get(Dir + "CustAlertInfo.aspx?CUSTKEY=" + key);
                Assert.Contains("src=\"../../js/PageFunctions.js\"", client.Html);
                client.Post(new Dictionary<string, string> { { "ddlType", "1" }, { "rblAlertInd", "1" }, { "txtExplain", tag }, { "btnOK", "" } });
                Assert.Contains("<script>ShowConform()</script>", client.Html);
                client.Get(Dir + "CustAlertsList.aspx?CustKey=" + key);
                Assert.Contains("<td>" + tag + "</td>", client.Html);
                Assert.Contains("onclick=\"return ShowConform();\"", client.Html);
                Assert.Contains("var PageTexts = { confirm: '确定要删除选中的记录吗？'", client.Html);
            }
        }
    }
}
