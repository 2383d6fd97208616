using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Net;
using System.Text.RegularExpressions;
using Lorrolio.CRMS.Common;
using Xunit;

namespace Lorrolio.CRMS.Tests.CustomerResource
{
    /// <summary>
    /// A new customer whose source (客户来源) is a marketing activity: NewCustInfo's picker (MarketAnalysis/SelectMarketing_sub)
    /// lists the activities and returns the chosen one as "number|name", and the customer is saved with it, over HTTP.
    /// The activities are entered on MarketingInfo: one made effective and run, one only made effective.
    /// </summary>
    [Collection("site")]
    public class MarketingSourceTests
    {
        private static readonly SqlHelper db = SqlHelper.GetInstance();
        private readonly SiteFixture site;

        public MarketingSourceTests(SiteFixture site)
        {
            this.site = site;
        }

        /// <summary>A campaign saved on MarketingInfo and made effective, run too if asked; its number.</summary>
        private static string Campaign(WebFormsClient client, string name, bool run)
        {
            client.Get("MarketAnalysis/MarketingInfo.aspx?op=1&status=1");
            client.Post(new Dictionary<string, string> { { "txtMarketName", name }, { "txtStartDT", "2026-12-01" }, { "txtEndDT", "2099-12-31" }, { "txtLeader", "张三" }, { "btnSave", "保存" } });
            string no = Regex.Match(client.Html, "value=\"(\\d+)\" readonly=\"ReadOnly\" name=\"txtMarketNo\"").Groups[1].Value;
            client.Post(new Dictionary<string, string> { { "btnEffect", "生效" } });
            if (run) client.Post(new Dictionary<string, string> { { "btnExcute", "执行" } });
            return no;
        }

        [Fact]
        public void CustomerFromAMarketingActivity_IsSaved()
        {
            string tag = Guid.NewGuid().ToString("N").Substring(0, 8);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                string run = Campaign(client, "展会MS" + tag, true), effective = Campaign(client, "展会MN" + tag, false);
                client.Get("CustomerResource/NewCustInfo.aspx");
                Assert.Contains("linkPath=MarketAnalysis/SelectMarketing_sub.aspx", client.Html);
                Dictionary<string, string> form = new Dictionary<string, string> { { "txtCustName", "源" + tag }, { "hdnCustNameKey", "源" + tag }, { "txtContact", "张" + tag },
                    { "txtAreaCode", "0755" }, { "txtTel", "81000009" }, { "hdnCountry", "1" }, { "hfNewFG", "0" }, { "ddlOrigin", "2" }, { "btnAdd", "" } };

                using (WebFormsClient picker = WebFormsClient.LoggedIn(site.BaseUrl))
                {
                    picker.Get("MarketAnalysis/SelectMarketing_sub.aspx");
                    Assert.Equal(HttpStatusCode.OK, picker.Status);
                    Assert.Contains("returnVal(&#39;" + run + "&#39;,&#39;展会MS" + tag + "&#39;)", picker.Html);    // an activity under way is picked
                    Assert.Contains("展会MN" + tag, picker.Html);
                    Assert.DoesNotContain("returnVal(&#39;" + effective + "&#39;", picker.Html);                                 // one not yet approved is not
                }
                client.Post(form);                                        // nothing picked: the code's check refuses it
                Assert.Equal(0, Convert.ToInt32(db.ExecuteScalar("SELECT COUNT(*) FROM CUST WHERE CUS_NM_LINE = N'源" + tag + "'")));
                form["hfOrigin"] = run;
                form["txtOriginInfo"] = "展会MS" + tag;
                client.Post(form);
                Assert.Equal("2|" + run, Convert.ToString(db.ExecuteScalar("SELECT CAST(CUS_ORIGIN_CD AS varchar) + '|' + CUS_ORIGIN_INFO FROM CUST WHERE CUS_NM_LINE = N'源" + tag + "'")));
            }
        }
    }
}
