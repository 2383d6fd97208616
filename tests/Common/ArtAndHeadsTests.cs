using System;
using System.Collections.Generic;
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

namespace Lorrolio.CRMS.Tests.Common
{
    /// <summary>
    /// Issue 104.3/4/5/6: in English the listed screens' image buttons and images show art that answers
    /// (the placeholders under web/images, web/Images), the pickers their alt by key, the grids head their data and the dictionary lists read English.
    /// </summary>
    [Collection("site")]
    public class ArtAndHeadsTests
    {
        private readonly SiteFixture site;

        public ArtAndHeadsTests(SiteFixture site)
        {
            this.site = site;
        }

        [Fact]
        public void Screens_ShowTheirButtonsArt_AndHeadTheirData()
        {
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
            };
            using (WebFormsClient client = new WebFormsClient(site.BaseUrl))
            {
                client.Get("LoginPage.aspx");
                Dictionary<string, string> form = WebFormsClient.LoginForm("admin", "admin");
                form["hdfCurrentLangKey"] = "1033";
                client.Post(form);
                foreach (KeyValuePair<string, string[]> page in pages)
                {
                    string html = client.Get(page.Key);
                    Uri at = client.Location;
                    foreach (string text in page.Value)
                        Assert.Contains(text.StartsWith("alt") || text.EndsWith(">") ? text : "<th scope=\"col\">" + text + "</th>", html);
                    foreach (Match m in Regex.Matches(html, "<(?:img|input type=\"image\")[^>]*>"))
                    {
                        string src = Regex.Match(m.Value, " src=\"([^\"]*)\"").Groups[1].Value;
                        Assert.True(src != "", page.Key + ": " + m.Value);
                        client.Get(new Uri(at, WebUtility.HtmlDecode(src)).AbsoluteUri);
                        Assert.True(client.Status == HttpStatusCode.OK, page.Key + ": " + src);
                    }
                }
            }
        }
    }
}
