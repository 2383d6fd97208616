/*
 * Works on a customer's ServiceInfo page. The first test gives a customer made by
 * CustomerDetailsTests a contact, enters two complaints through the NewComplain dialog, and checks
 * that both are listed in grList. It then checks that deleting with nothing ticked warns, and that
 * ticking one row deletes only that complaint. The other tests check the follow-up list's delete
 * markup and the path from a handed-over complaint's title to its details through
 * ModalDialogFrame.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Lorrolio.CRMS.Common;
using Xunit;

namespace Lorrolio.CRMS.Tests.CustomerResource
{
    /// <summary>
    /// A customer's service page (CustomerManage/ServiceInfo): the complaints entered for him in the
    /// complaint dialog, listed and deleted, over HTTP.
    /// </summary>
    [Collection("site")]
    public class CustomerServiceInfoTests
    {
        /// <summary>
        /// Used to look up the contact key that the complaint dialog needs.
        /// </summary>
        private static readonly SqlHelper db = SqlHelper.GetInstance();
        /// <summary>
        /// Master-page prefix of the posted control names.
        /// </summary>
        private const string Uc = "ctl00$ContentPlaceHolder1$";
        private readonly SiteFixture site;

        public CustomerServiceInfoTests(SiteFixture site)
        {
            this.site = site;
        }

        private static void NewComplaint(WebFormsClient client, string custKey, string content)
        {
            // The dialog's contact list needs a contact key of this customer, so a contact must be
            // saved before this is called.
            string contact = db.ExecuteScalar("SELECT CCM_KEY FROM CUST_CONTACTMAN WHERE CCM_CUST_KEY = '" + custKey + "'").ToString();
            // Posts back to the dialog page just loaded, in ADD mode, for this customer.
            client.Get("CustomerServiceCenter/Complain/NewComplain.aspx?Action=ADD&CustKey=" + custKey);
            client.Post(new Dictionary<string, string> { { "ddlContact", contact }, { "ddlUrgencyLevel", "2" }, { "hfCompEmployee", "1" }, { "txtContent", content }, { "btnSave", "保存" } });
        }

        private static string Complaints(string html)
        {
            // The grid's client id carries the master-page prefix, written with underscores.
            return Regex.Match(html, "<table[^>]*id=\"ctl00_ContentPlaceHolder1_grList\".*?</table>", RegexOptions.Singleline).Value;
        }

        [Fact]
        public void Complaints_ListedAndOneDeleted()
        {
            string name = "服" + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                string key = CustomerDetailsTests.NewCustomer(name);
                // The contact is saved before the complaints because NewComplaint reads its key.
                CustomerContactTests.SaveNew(client, key, new Dictionary<string, string> { { "txtName", name }, { "rblSex", "1" } });
                NewComplaint(client, key, name + "态度差");
                NewComplaint(client, key, name + "送货慢");
                string page = "CustomerResource/CustomerManage/ServiceInfo.aspx?CustKey=" + key + "&Status=EDIT";
                client.Get(page);
                string grid = Complaints(client.Html);
                Assert.Contains(name + "态度差", grid);
                Assert.Contains(name + "送货慢", grid);

                // The value is arbitrary; in WebForms, the button's name in the form is what fires
                // it.
                client.Post(new Dictionary<string, string> { { Uc + "btnDel", "x" } });
                Assert.Contains("alert('删除警告')", client.Html);                     // nothing chosen

                // The page is reloaded after the warning so that the row and checkbox names come
                // from a fresh list.
                client.Get(page);
                // Splits the grid into rows and takes the one holding 送货慢. First throws if that
                // row is missing, which fails the test.
                string row = Regex.Matches(Complaints(client.Html), "<tr.*?</tr>", RegexOptions.Singleline).Cast<Match>().First(m => m.Value.Contains(name + "送货慢")).Value;
                // The row's checkbox is the input whose generated name ends in cbItems.
                string box = Regex.Match(row, "name=\"([^\"]*cbItems)\"").Groups[1].Value;
                client.Post(new Dictionary<string, string> { { box, "on" }, { Uc + "btnDel", "x" } });
                grid = Complaints(client.Html);
                // Only 送货慢 was ticked, so 态度差 must remain.
                Assert.DoesNotContain(name + "送货慢", grid);
                Assert.Contains(name + "态度差", grid);
            }
        }

        /// <summary>The follow-ups' 删除 (ShowConfirm with the list only) warns or asks with the page's PageTexts.</summary>
        [Fact]
        public void FollowUpsDelete_HasItsTexts()
        {
            // A customer with no records; only the rendered markup is checked.
            string cust = CustomerDetailsTests.NewCustomer("跟" + Guid.NewGuid().ToString("N").Substring(0, 8));
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                client.Get("CustomerResource/CustomerManage/ServiceInfo.aspx?CustKey=" + cust + "&Status=EDIT");
                // Quotes inside the onclick attribute are rendered as &#39;, so the expected text
                // is written encoded.
                Assert.Contains("onclick=\"return ShowConfirm(&#39;ctl00_ContentPlaceHolder1_gvResult&#39;);\"", client.Html);
                Assert.Contains("var PageTexts = { confirm: '确定要删除选中的记录吗？', warn: '请选择要删除的记录' };", client.Html);
            }
        }

        /// <summary>The service list's title link of a complaint (page function ViewCompInfo2) opens the complaint's details.</summary>
        [Fact]
        public void AComplaintOfTheServiceList_OpensItsDetails()
        {
            string cust = CustomerDetailsTests.NewCustomer("闪" + Guid.NewGuid().ToString("N").Substring(0, 8));
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                // HandedOver returns the number of the complaint it made for this customer.
                string no = Lorrolio.CRMS.Tests.CustomerServiceCenter.ServiceProcessTests.HandedOver(client, cust, "屏幕闪烁" + cust);
                client.Get("CustomerResource/CustomerManage/ServiceInfo.aspx?CustKey=" + cust + "&Status=EDIT");
                Assert.Contains("onclick=\"ViewCompInfo2(&#39;" + no + "&#39;)\"", client.Html);
                // The page's script builds the dialog URL by appending encodeURIComponent(no).
                Assert.Contains("/ModalDialogFrame.aspx?title=KYTS&linkPath=CustomerServiceCenter/Complain/ComplainDetail.aspx&CMPNO=' + encodeURIComponent(no)", client.Html);
                // The frame page names its inner page in a LoadPage('...') call.
                client.Get("ModalDialogFrame.aspx?title=KYTS&linkPath=CustomerServiceCenter/Complain/ComplainDetail.aspx&CMPNO=" + no);
                // Regex.Unescape turns escape sequences in the captured script string back into
                // plain characters before the inner page is fetched. Get returns that page's body.
                string details = client.Get(Regex.Unescape(Regex.Match(client.Html, "LoadPage\\('([^']*)'\\)").Groups[1].Value));
                Assert.Contains("屏幕闪烁" + cust, details);
            }
        }
    }
}
