/*
 * Covers FellowTraderInfo together with its contact, product and activity dialogs, all driven in
 * one session. Dialog fetches a dialog, saves it, checks that it signalled success and closed,
 * then puts the client back on the form page. The form's later postbacks pick up what the dialogs
 * saved. After the competitor is saved, it is reopened for edit by its RIVALIFO number, and one
 * contact is replaced through the contact dialog. The view page must then list every saved value,
 * and the contact dialog must show the new one. A contact with only blank content must be stopped
 * by its validator.
 */
using System;
using System.Collections.Generic;
using Lorrolio.CRMS.Common;
using Xunit;

namespace Lorrolio.CRMS.Tests.MarketAnalysis
{
    /// <summary>
    /// FellowTraderInfo's contact, product and activity dialogs (FellowTraderLink, FellowTraderProd, FellowTraderPloy):
    /// a competitor saved with two contacts, a product and an activity, a contact then edited; a contact without its
    /// content is refused.
    /// </summary>
    [Collection("site")]
    public class FellowTraderDialogsTests
    {
        private const string Info = "MarketAnalysis/FellowTraderInfo.aspx";
        private readonly SiteFixture site;

        public FellowTraderDialogsTests(SiteFixture site)
        {
            this.site = site;
        }

        /// <summary>A dialog opened from the form in the same session, filled and saved; then back on the form as it was left.</summary>
        private static void Dialog(WebFormsClient client, string url, Dictionary<string, string> fields)
        {
            // The form page is kept because fetching the dialog in the same client replaces it.
            string html = client.Html;
            Uri location = client.Location;
            client.Get(url);
            // Adds the save button to the caller's dictionary itself, which the caller does not
            // reuse.
            fields["btnSave"] = "保存";
            client.Post(fields);
            // The script the dialog writes only after a successful save.
            Assert.Contains("window.returnValue = true;window.close();", client.Html);
            // Puts the form page back, so the caller's next Post is a postback of the form.
            typeof(WebFormsClient).GetProperty("Html").SetValue(client, html);
            typeof(WebFormsClient).GetProperty("Location").SetValue(client, location);
        }

        [Fact]
        public void CompetitorSaved_WithTwoContactsAProductAndAnActivity()
        {
            string name = "同" + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                // op=1 opens the form for a new competitor; the dialogs below also use op=1,
                // adding to it.
                client.Get(Info + "?op=1");
                Dialog(client, "MarketAnalysis/FellowTraderLink.aspx?op=1", new Dictionary<string, string> { { "ddlType", "1" }, { "txtValue", "0755-8888" } });
                Dialog(client, "MarketAnalysis/FellowTraderLink.aspx?op=1", new Dictionary<string, string> { { "ddlType", "4" }, { "txtValue", "sales@rival.cn" } });
                Dialog(client, "MarketAnalysis/FellowTraderProd.aspx?op=1", new Dictionary<string, string> { { "txtName", "扫描仪" + name }, { "txtPrice", "99.5" }, { "chkMain", "on" } });
                Dialog(client, "MarketAnalysis/FellowTraderPloy.aspx?op=1", new Dictionary<string, string> { { "txtTitle", "春季展" + name }, { "txtDate", "2026-03-01" }, { "txtPlace", "深圳" } });
                // The add-contact postback makes the form show the contacts the dialogs saved,
                // including the second one.
                client.Post(new Dictionary<string, string> { { "btnAddLink", "新增" } });
                Assert.Contains("sales@rival.cn", client.Html);
                // CloseWindow is written only when the competitor is saved.
                client.Post(new Dictionary<string, string> { { "txtName", name }, { "btnSave", "保存" } });
                Assert.Contains("CloseWindow()", client.Html);

                // The new competitor is found by its unique name to get its number for the edit
                // and view URLs.
                string key = SqlHelper.GetInstance().ExecuteScalar("SELECT RIVA_NO FROM RIVALIFO WHERE RIVA_NAME = N'" + name + "'").ToString();
                client.Get(Info + "?op=2&key=" + key);
                // The contact with key=1 is the one holding 0755-8888, which the checks below show
                // replaced by 13800000000.
                Dialog(client, "MarketAnalysis/FellowTraderLink.aspx?op=2&key=1", new Dictionary<string, string> { { "ddlType", "2" }, { "txtValue", "13800000000" } });
                // The form's save writes the dialog's change.
                client.Post(new Dictionary<string, string> { { "btnSave", "保存" } });
                Assert.Contains("保存成功！", client.Html);

                string html = client.Get(Info + "?op=0&key=" + key);
                foreach (string shown in new[] { "13800000000", "手机", "sales@rival.cn", "电子邮件", "扫描仪" + name, "99.5", "春季展" + name, "2026-03-01", "深圳" })
                    Assert.Contains(shown, html);
                Assert.DoesNotContain("0755-8888", html);
                // op=0 opens the same contact for viewing, which must now carry the new number.
                Assert.Contains("value=\"13800000000\"", client.Get("MarketAnalysis/FellowTraderLink.aspx?op=0&key=1"));
            }
        }

        [Fact]
        public void ContactWithoutContent_IsRefused()
        {
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                // The form is opened first, so the dialog belongs to a new competitor in this
                // session.
                client.Get(Info + "?op=1");
                client.Get("MarketAnalysis/FellowTraderLink.aspx?op=1");
                client.Post(new Dictionary<string, string> { { "ddlType", "1" }, { "txtValue", " " }, { "btnSave", "保存" } });
                // The validator's red marker is rendered and the success script is not, so nothing
                // was saved.
                Assert.Contains("<span id=\"Req1\" style=\"color:Red;\">*</span>", client.Html);
                Assert.DoesNotContain("window.returnValue = true", client.Html);
            }
        }
    }
}
