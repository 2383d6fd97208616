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
    /// 070: a new customer whose source (客户来源) is a marketing activity: NewCustInfo's picker (MarketAnalysis/SelectMarketing_sub)
    /// lists the activities and returns the chosen one as "number|name", and the customer is saved with it, over HTTP.
    /// The activities are entered directly.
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

        [Fact]
        public void CustomerFromAMarketingActivity_IsSaved()
        {
            string tag = Guid.NewGuid().ToString("N").Substring(0, 8);
            foreach (string[] m in new[] { new[] { "MS" + tag, "5" }, new[] { "MN" + tag, "1" } })
                db.ExecuteNonqueryWithParam("INSERT INTO MARKETING (MKT_KEY, MKT_NAME, MKT_STATUS_CD, MKT_TYPE_CD, MKT_BEGIN_DATE, MKT_END_DATE) VALUES (@k, @n, @s, 1, GETDATE(), DATEADD(day, 30, GETDATE()))",
                    new SqlParameter("@k", m[0]), new SqlParameter("@n", "展会" + m[0]), new SqlParameter("@s", int.Parse(m[1])));
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                client.Get("CustomerResource/NewCustInfo.aspx");
                Assert.Contains("linkPath=MarketAnalysis/SelectMarketing_sub.aspx", client.Html);
                Dictionary<string, string> form = new Dictionary<string, string> { { "txtCustName", "源" + tag }, { "hdnCustNameKey", "源" + tag }, { "txtContact", "张" + tag },
                    { "txtAreaCode", "0755" }, { "txtTel", "81000009" }, { "hdnCountry", "1" }, { "hfNewFG", "0" }, { "ddlOrigin", "2" }, { "btnAdd", "" } };

                using (WebFormsClient picker = WebFormsClient.LoggedIn(site.BaseUrl))
                {
                    picker.Get("MarketAnalysis/SelectMarketing_sub.aspx");
                    Assert.Equal(HttpStatusCode.OK, picker.Status);
                    Assert.Contains("returnVal(&#39;MS" + tag + "&#39;,&#39;展会MS" + tag + "&#39;)", picker.Html);    // an activity under way is picked
                    Assert.Contains("展会MN" + tag, picker.Html);
                    Assert.DoesNotContain("returnVal(&#39;MN" + tag, picker.Html);                                 // one not yet approved is not
                }
                client.Post(form);                                        // nothing picked: the code's check refuses it
                Assert.Equal(0, Convert.ToInt32(db.ExecuteScalar("SELECT COUNT(*) FROM CUST WHERE CUS_NM_LINE = N'源" + tag + "'")));
                form["hfOrigin"] = "MS" + tag;
                form["txtOriginInfo"] = "展会MS" + tag;
                client.Post(form);
                Assert.Equal("2|MS" + tag, Convert.ToString(db.ExecuteScalar("SELECT CAST(CUS_ORIGIN_CD AS varchar) + '|' + CUS_ORIGIN_INFO FROM CUST WHERE CUS_NM_LINE = N'源" + tag + "'")));
            }
        }
    }
}
