using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Lorrolio.CRMS.Tests.SystemSetting;
using Xunit;

namespace Lorrolio.CRMS.Tests.MarketAnalysis
{
    /// <summary>
    /// A campaign saved on MarketingInfo with a principal chosen in the people picker, put in force and executed,
    /// is found by the campaign search (SearchMarketing.aspx, MarketFlow's link) with its principal and its state 执行,
    /// and its number there opens it in MarketingInfo; an unsent one opened for edit from the search is saved.
    /// </summary>
    [Collection("site")]
    public class CampaignSearchTests
    {
        private readonly SiteFixture site;

        public CampaignSearchTests(SiteFixture site)
        {
            this.site = site;
        }

        /// <summary>A campaign saved on MarketingInfo with the employee <paramref name="name"/>人 chosen as its principal in the people picker.</summary>
        private static void NewCampaign(WebFormsClient client, string name)
        {
            EmployeeListTests.NewEmployee(name + "人");
            string query = EmployeeListTests.NameQuery(client, name);
            // the people picker that btnSearchEmp1 opens before it posts back: SelectEmployee, then MuiltEmp
            client.Get("SystemSetting/SelectEmployee.aspx?SearchType=multi");
            client.Post(new Dictionary<string, string> { { "__EVENTTARGET", "drpAllSearch" }, { "drpAllSearch", query } });
            string box = Regex.Match(client.Html, "name=\"([^\"]*ckbSelect)\"").Groups[1].Value;
            client.Post(new Dictionary<string, string> { { box, "on" }, { "btnOK", "x" } });
            client.Get("SystemSetting/MuiltEmp.aspx?op=1&MsRalationClass=MARKETING&MsRalationKey=&sessionName=MarketEmp1");
            client.Post(new Dictionary<string, string> { { "btnAdd", "x" } });
            client.Post(new Dictionary<string, string> { { "btnConfirm", "x" } });

            client.Get("MarketAnalysis/MarketingInfo.aspx?op=1&status=1");
            client.Post(new Dictionary<string, string> { { "btnSearchEmp1", "x" } });
            client.Post(new Dictionary<string, string> { { "txtMarketName", name }, { "txtStartDT", "2026-12-01" }, { "txtEndDT", "2099-12-31" }, { "btnSave", "保存" } });
            Assert.Contains("保存成功！", client.Html);
        }

        private static string Row(WebFormsClient client, string name)
        {
            client.Get("MarketAnalysis/Marketing/SearchMarketing.aspx");
            client.Post(new Dictionary<string, string> { { "txtMarketName", name }, { "btnSearch", "查询" } });
            return Regex.Match(client.Html, "<tr>(?:(?!</tr>).)*" + name + "<.*?</tr>", RegexOptions.Singleline).Value;
        }

        [Fact]
        public void ExecutedCampaign_IsFoundWithItsPrincipalAndState()
        {
            string name = "搜" + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                NewCampaign(client, name);
                client.Post(new Dictionary<string, string> { { "btnEffect", "生效" } });
                client.Post(new Dictionary<string, string> { { "btnExcute", "执行" } });
                Assert.Contains("执行成功！", client.Html);

                string row = Row(client, name);
                Assert.Contains("<td>执行</td>", row);
                Assert.Contains("<td>" + name + "人</td>", row);
                // its number opens the campaign in MarketingInfo (the older MarketingDetail is not in the project)
                string link = System.Net.WebUtility.HtmlDecode(Regex.Match(row, "<a[^>]*lbtnMarketKey[^>]*>").Value);
                string path = Regex.Match(link, "linkPath=([^&]*)&([^']*)'").Result("$1?$2");
                Assert.Contains("value=\"" + name + "\"", client.Get(path));
            }
        }

        [Fact]
        public void UnsentCampaign_OpenedForEditFromTheSearch_IsSaved()
        {
            string name = "改" + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                NewCampaign(client, name);
                // the row's edit button opens MarketingInfo with the campaign's state (0 未发送)
                string edit = Regex.Match(Row(client, name), "linkPath=(MarketAnalysis/MarketingInfo\\.aspx)&amp;(key=\\d+&amp;op=2&amp;status=\\d+)").Result("$1?$2");
                Assert.EndsWith("&amp;status=0", edit);
                client.Get(edit.Replace("&amp;", "&"));
                client.Post(new Dictionary<string, string> { { "txtMarketName", name + "新" }, { "btnSave", "保存" } });
                Assert.Contains("保存成功！", client.Html);
                Assert.Contains("<td>未发送</td>", Row(client, name + "新"));
            }
        }
    }
}
