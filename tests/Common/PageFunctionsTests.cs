/*
 * Drives the pages that use the shared script over HTTP with WebFormsClient, which does not run
 * JavaScript. Each test first checks that the page includes PageFunctions.js and wires the
 * function. It then posts the field values the script would have set, or replays the postback its
 * true return would cause. The result is checked in the returned HTML or by a query against the
 * database. A modal dialog is played by a second logged-in client, or by returning the first
 * client to the saved list page.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Tests.CustomerResource;
using Xunit;
using static Lorrolio.CRMS.Tests.CustomerService.MailReceiverTests;

namespace Lorrolio.CRMS.Tests.Common
{
    /// <summary>
    /// The page functions several pages share (web/js/PageFunctions.js), over HTTP: ddlContactChange puts the chosen
    /// contact into contactkey and his phone (AutoCompleteAsyn gettelfromcontacts) into the phone box, and
    /// CommunicationInfo saves that contact (the second one entered on AddCustomerContact); keepingSelectOption keeps GroupMailSend's chosen boxes in
    /// txt_Keeping_email, which the send reads; AddSuccess returns true from ProvinceInfo's dialog, so ProvinceList's
    /// new button posts back and lists the new province; ShowSaveOk does so from CustAlertInfo's edit for CustAlertsList.
    /// </summary>
    [Collection("site")]
    public class PageFunctionsTests
    {
        /// <summary>
        /// One shared helper instance, used to read back saved rows directly.
        /// </summary>
        private static readonly SqlHelper db = SqlHelper.GetInstance();
        private readonly SiteFixture site;

        public PageFunctionsTests(SiteFixture site)
        {
            this.site = site;
        }

        [Fact]
        public void ContactChosenOnCommunicationInfo_BringsHisPhoneAndIsSaved()
        {
            string name = "换" + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                Assert.Contains("function ddlContactChange(select)", client.Get("js/PageFunctions.js"));
                // Creates the customer with its own contact and the phone number 0755-92, and then
                // adds a second contact.
                string key = CreateCustomerTests.NewCustomer(client, name, "0755-92");
                CustomerContactTests.SaveNew(client, key, new Dictionary<string, string> { { "txtName", "李" + name }, { "rblSex", "1" } });
                string page = "CustomerResource/CommunicationInfo.aspx?op=1&custkey=" + key;
                client.Get(page);
                Assert.Contains("<script type=\"text/javascript\" src=\"../js/PageFunctions.js\"></script>", client.Html);
                Assert.Contains("onchange=\"ddlContactChange(this)\"", client.Html);
                // Takes the option values of the two contacts by their displayed names. Both are
                // contact keys.
                string own = Regex.Match(client.Html, "<option[^>]*value=\"([^\"]*)\">" + name).Groups[1].Value;
                string li = Regex.Match(client.Html, "<option[^>]*value=\"([^\"]*)\">李" + name).Groups[1].Value;
                // The phone lookup the script calls must return the first contact's number for his
                // key.
                Assert.Contains("0755-92", client.Get("AutoCompleteAsyn.aspx?type=gettelfromcontacts&words=" + own));
                client.Get(page);
                // Posts the second contact in both the list and the hidden contactkey field, as
                // ddlContactChange would set them, with the phone left blank.
                client.Post(new Dictionary<string, string> { { "txtSubject", "拜访" + name }, { "txtContent", "内容" }, { "ddlContactMethod", "2" },
                    { "ddlContact", li }, { "contactkey", li }, { "txtContactTel", "" }, { "btnSave", "保存" } });
                // The saved communication must carry the chosen contact's key, found through its
                // unique subject.
                Assert.Equal(li, db.ExecuteScalar("SELECT CC_CCM_KEY FROM CUST_COMMUNICATION WHERE CC_TITLE = N'拜访" + name + "'"));
            }
        }

        [Fact]
        public void BoxChosenOnGroupMailSend_IsKeptForTheSend()
        {
            string cust = "留选" + Guid.NewGuid().ToString("N").Substring(0, 6);
            NewContact(CustomerContactTests.NewCustomer(cust), "张留选", "zhang@example.com", null, "1,1", "1,1");
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                string query = SaveQuery(client, cust);
                Search(client, "CustomerService/GroupMailSend.aspx", query);
                Assert.Contains("src=\"../js/PageFunctions.js\"", client.Html);
                Assert.Contains("keepingSelectOption(", client.Html);
                // Picks the checkbox whose value contains the contact's address, not the
                // customer's own box.
                string box = Regex.Match(client.Html, "<input[^>]*name=\"[^\"]*chkSelect\"[^>]*value=\"([^\"]*zhang[^\"]*)\"").Groups[1].Value;   // 张留选's, not the customer's own
                // The value carries the address after the {|$^ separator, as the page builds it.
                Assert.Contains("{|$^zhang@example.com", box);
                // the box's value as the function keeps it: the send takes it as chosen (nobody chosen, it says nothing)
                client.Post(new Dictionary<string, string> { { "drpAllSearch", query }, { "txt_Keeping_email", box }, { "txtTitle", "问候" }, { "txtSMSContent", "你好" }, { "btn_SendEmail_sub", "x" } });
                // Only requires a non-empty message, which shows that the send took the kept box
                // as chosen.
                Assert.Matches("<span id=\"lbl_msg\">[^<]+</span>", client.Html);
            }
        }

        [Fact]
        public void ProvinceAddedInTheDialog_IsListedOnTheListsPostBack()
        {
            string name = "省" + Guid.NewGuid().ToString("N").Substring(0, 6);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                Assert.Matches("function AddSuccess\\(message\\) \\{\\s*window.returnValue = true;", client.Get("js/PageFunctions.js"));
                client.Get("SystemSetting/ProvinceList.aspx");
                // The new button opens ProvinceInfo.aspx and returns true to post back only when
                // the dialog returns 1.
                Assert.Matches("<input[^>]*name=\"btnNew\"[^>]*ProvinceInfo.aspx[^>]*== 1 \\? true : false", client.Html);
                // A second session plays the dialog window, which this client cannot open itself.
                using (WebFormsClient dialog = WebFormsClient.LoggedIn(site.BaseUrl))
                {
                    dialog.Get("SystemSetting/ProvinceInfo.aspx?key=&countryID=1");
                    Assert.Contains("src=\"../js/PageFunctions.js\"", dialog.Html);
                    // The province name goes into the language grid's first data row.
                    dialog.Post(new Dictionary<string, string> { { "ddlCountry", "1" }, { "gbProvinceInfo$ctl02$txtLangData", name }, { "btnSave", "保存" } });
                    Assert.Contains("AddSuccess(\"新增成功！\")", dialog.Html);
                }
                // Replays the list's postback after a true return from the dialog. The new
                // province must now be listed.
                client.Post(new Dictionary<string, string> { { "ddlCountry", "1" }, { "btnNew", "新增" } });
                Assert.Contains(name, client.Html);
            }
        }

        [Fact]
        public void AlertEditedInTheDialog_IsListedOnTheListsPostBack()
        {
            const string Dir = "CustomerResource/CustomerManage/";
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                Assert.Matches("function ShowSaveOk\\(\\) \\{\\s*window.returnValue = true;", client.Get("js/PageFunctions.js"));
                string key = CreateCustomerTests.NewCustomer(client, "警" + Guid.NewGuid().ToString("N").Substring(0, 6), "0755-32");
                client.Get(Dir + "CustAlertInfo.aspx?CUSTKEY=" + key);
                // Saves a first alert, so the list has a row with a CALKEY link to edit.
                client.Post(new Dictionary<string, string> { { "ddlType", "1" }, { "rblAlertInd", "1" }, { "txtExplain", "待核实" }, { "btnOK", "" } });
                client.Get(Dir + "CustAlertsList.aspx?CustKey=" + key);
                string list = client.Html;
                // The list's HTML and URL are kept, so the client can later post back from that
                // page.
                Uri at = client.Location;
                // Takes the alert key from the first CALKEY link in the list.
                string alert = Regex.Match(list, "CALKEY=(\\d+)").Groups[1].Value;
                client.Get(Dir + "CustAlertInfo.aspx?Type=UPDATE&CALKEY=" + alert);
                Assert.Contains("src=\"../../js/PageFunctions.js\"", client.Html);
                client.Post(new Dictionary<string, string> { { "ddlType", "1" }, { "rblAlertInd", "1" }, { "txtExplain", "已核实" }, { "btnOK", "" } });
                Assert.Contains("ShowSaveOk()", client.Html);
                typeof(WebFormsClient).GetProperty("Html").SetValue(client, list);         // back on the list that opened the dialog
                typeof(WebFormsClient).GetProperty("Location").SetValue(client, at);
                // Posts the first data row's image edit button, as the list does after ShowSaveOk
                // returns true. The refreshed row must show the edited text.
                client.Post(new Dictionary<string, string> { { "gvCustAlerts$ctl02$ibtnEdit.x", "1" }, { "gvCustAlerts$ctl02$ibtnEdit.y", "1" } });
                Assert.Contains("<td>已核实</td>", client.Html);
            }
        }
    }
}
