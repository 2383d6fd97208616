/*
 * Logs in with the English language code and walks a table of page addresses, each paired with
 * fragments its HTML must hold. On every page it also fetches each image and image button to prove
 * the art is served and is icon-sized. A second test checks the column heads of two rights
 * screens, one of them reached by a postback. Both tests share the fixture's base address, and
 * each Post follows a Get of the page it posts back.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

namespace Lorrolio.CRMS.Tests.Common
{
    /// <summary>
    /// In English the listed screens' image buttons and images show art that answers
    /// (the placeholders under web/images, web/Images), the pickers their alt by key, the grids head their data and the dictionary lists read English.
    /// The art is of icon size (16x16), the rights screens head their columns in the language, and the left panel's reminders,
    /// AddCustPhone's countries, the customer group searches' conditions and ImportDict's dictionary lines read English.
    /// The quotation's, order's, appointment's, employee's and customer status setting's check boxes, companyInfoSet's logo box and CostInfo's picker show their text.
    /// </summary>
    [Collection("site")]
    public class ArtAndHeadsTests
    {
        /// <summary>
        /// Base address every client in this class logs in against; xUnit sets it once through the
        /// constructor.
        /// </summary>
        private readonly SiteFixture site;

        public ArtAndHeadsTests(SiteFixture site)
        {
            this.site = site;
        }

        [Fact]
        public void Screens_ShowTheirButtonsArt_AndHeadTheirData()
        {
            // Runs before any page is fetched so the reminders page already holds entries; its
            // expected text counts two customer birthdays.
            Lorrolio.CRMS.Tests.Studio.CareAndWakeTests.WriteReminders();
            // Maps each page address to the fragments its HTML must contain. An empty array, as
            // for SetCommonFunc, checks only the page's art. Addresses carry the query strings the
            // pages need to open, such as CustKey=1 or op=new.
            Dictionary<string, string[]> pages = new Dictionary<string, string[]> {
                { "SystemSetting/SysParaSetting.aspx", new[] { "No.", "Parameter description", "Value" } },
                { "SystemSetting/UserManage/Users.aspx", new[] { "Login name", "Name", "Status", "User group", ">Disabled</option>" } },
                { "SystemSetting/CountryList.aspx", new[] { "No." } },
                { "SystemSetting/DictionaryList.aspx", new[] { "Action" } },
                { "SystemSetting/IDGenerator/IDConfigList.aspx", new[] { "Number type", "Prefix", "Sequence digits", "Action" } },
                { "SalesBehavior/SalesCost/SalesCostGeneral.aspx", new[] { "alt=\"Select employee\"", "alt=\"Select customer\"", ">Travel</option>" } },
                { "Studio/MyPlanOrTask/PlanOrTaskGeneral.aspx", new[] { "alt=\"Select employee\"", ">Not started</option>" } },
                { "MyStudio/Bulletin/BulletinGeneral.aspx", new[] { "alt=\"Select employee\"", ">Published</option>" } },
                { "SystemSetting/SetCommonFunc.aspx", new string[0] },
                { "SystemSetting/AwareSetting.aspx", new[] { ">Customer birthday</span>" } },
                { "CustomerResource/CustomerManage/CustAlertInfo.aspx", new[] { ">Valid</label>" } },
                { "SalesBehavior/SalesChance/CreateNewSale.aspx", new[] { ">High</option>" } },
                { "SystemSetting/SystemDescrption.aspx", new[] { "Category" } },
                { "SystemSetting/LoginedUsers.aspx", new[] { ">Login name</a></th>", ">Last active</a></th>" } },
                { "Studio/ShowContent.aspx?ShowPnl=~/Studio/Usercontrols/CareAndWake.ascx", new[] { ">Customer birthday (2)</a>" } },
                { "CustomerResource/CustomerManage/AddCustPhone.aspx?Action=ADD&CustKey=1", new[] { ">China</option>" } },
                { "MarketAnalysis/CustomerGroup/SelectCustomerGroup.aspx", new[] { ">Customer name</option>" } },
                { "MarketAnalysis/CustomerGroup/ShowCustomerGroup.aspx", new[] { ">Customer name</option>" } },
                { "SystemSetting/ImportDict.aspx", new[] { "Business customer(2)&nbsp;&nbsp;&nbsp;</td>" } },
                { "SystemSetting/ImportData.aspx", new[] { ">Customer</option>" } },
                { "Studio/CareAndWake/RemindMsgList.aspx", new[] { ">All</option>" } },
                { "SalesBehavior/QuotationInfo.aspx?op=1", new[] { "<label for=\"chkSendMail\">Send e-mail</label>", "<label for=\"chkSendAtt\">With attachments</label>" } },
                { "SalesBehavior/NewOrder.aspx?op=new", new[] { "<label for=\"chkSendMail\">Send e-mail</label>", "<label for=\"chkSendAtt\">With attachments</label>" } },
                { "SalesBehavior/AppointmentInfo.aspx?op=new", new[] { "<label for=\"cbAddTits\">Message reminder</label>", "<label for=\"chstatus\">Completed</label>" } },
                { "SalesBehavior/CostInfo.aspx?op=new&FeeNo=", new[] { "alt=\"Select employee\"" } },
                { "SystemSetting/EmployeeEdit.aspx?mode=1", new[] { "<label for=\"cbxSMSService\">Accepts SMS</label>", "<label for=\"ckbIsUser\">System user</label>", "<label for=\"chkUnActive\">Disabled</label>" } },
                { "SystemSetting/CustStatusSet.aspx", new[] { "<label for=\"chkAllowChangeStatus\">Allow changing the customer status</label>" } },
                { "SystemSetting/companyInfoSet.aspx?operate=alter", new[] { ">Company logo</span>" } },
            };
            // 1033 is the Windows locale ID for English (United States), so pages render in
            // English, the language every expected fragment is written in.
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl, "1033"))
            {
                foreach (KeyValuePair<string, string[]> page in pages)
                {
                    string html = client.Get(page.Key);
                    // Image sources are relative to the page's own address, which Location gives
                    // after the Get, so paths on nested pages resolve from there.
                    Uri at = client.Location;
                    foreach (string text in page.Value)
                        Assert.Contains(text.StartsWith("alt") || text.EndsWith(">") ? text : "<th scope=\"col\">" + text + "</th>", html);
                    // Matches every img tag and every image input; [^>]* stops at the tag's first
                    // >, so m.Value is exactly one tag.
                    foreach (Match m in Regex.Matches(html, "<(?:img|input type=\"image\")[^>]*>"))
                    {
                        // Group 1 is the src value, or an empty string when the tag has no src
                        // attribute, which the next assertion rejects with the page and tag in its
                        // message.
                        string src = Regex.Match(m.Value, " src=\"([^\"]*)\"").Groups[1].Value;
                        Assert.True(src != "", page.Key + ": " + m.Value);
                        // HtmlDecode turns &amp; in the attribute back into &, and new Uri(at,
                        // ...) resolves relative paths: ../images/a.gif on
                        // SystemSetting/UserManage/Users.aspx becomes SystemSetting/images/a.gif
                        // under the base address.
                        string art = client.Get(new Uri(at, WebUtility.HtmlDecode(src)).AbsoluteUri);
                        // Status reflects the image request just made, so a missing file fails
                        // here with its src named.
                        Assert.True(client.Status == HttpStatusCode.OK, page.Key + ": " + src);
                        // 16x16: the GIF's width and height at bytes 6 and 8, the PNG's at 19 and 23
                        if (Regex.IsMatch(src, "\\.(gif|png)$")) Assert.True(art.StartsWith("GIF") ? art[6] == 16 && art[8] == 16 : art[19] == 16 && art[23] == 16, src);
                    }
                }
                // the product's units in the user's language; the value saved stays the code's description
                Assert.Contains("<option value=\"个\">Piece</option>", client.Get("MarketAnalysis/Product/ProductCreate.aspx"));
            }
        }

        [Fact]
        public void RightsScreens_HeadTheirColumnsInTheLanguage()
        {
            // The eight permission columns in order; both screens must show them contiguously
            // right after their own leading heads.
            string heads = "<th scope=\"col\">Execute</th><th scope=\"col\">Browse</th><th scope=\"col\">New</th><th scope=\"col\">Edit</th>"
                + "<th scope=\"col\">Delete</th><th scope=\"col\">Review</th><th scope=\"col\">Approve</th><th scope=\"col\">Print</th>";
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl, "1033"))
            {
                // Loads the admin user's rights grid; the check below reads it back through
                // client.Html.
                client.Get("SystemSetting/UserManage/UserPermission.aspx?UserID=admin");
                Assert.Contains("<th scope=\"col\">Function</th>" + heads, client.Html);
                client.Get("SystemSetting/Permission/AccessControl.aspx");
                // Posts AccessControl back with the role radio chosen, role 1 picked and btnFind
                // sent as the clicked button; the role grid puts a No. column after Function,
                // which the next check expects.
                client.Post(new Dictionary<string, string> { { "radType", "radRole" }, { "drpRole", "1" }, { "btnFind", "" } });
                Assert.Contains("<th scope=\"col\">Function</th><th scope=\"col\">No.</th>" + heads, client.Html);
            }
        }
    }
}
