using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Text.RegularExpressions;
using Lorrolio.CRMS.Common;
using Xunit;

namespace Lorrolio.CRMS.Tests.MarketAnalysis
{
    /// <summary>
    /// 025's cross-sell screen (PromotionXsell.aspx?CustKey=...): a customer's current offers, one refused with a
    /// reason and saved with an activity. Customers, promotions and their offers are entered as rows, products on 062's ProductInfo.
    /// </summary>
    [Collection("site")]
    public class PromotionXsellTests
    {
        private static readonly SqlHelper db = SqlHelper.GetInstance();
        private readonly SiteFixture site;

        public PromotionXsellTests(SiteFixture site)
        {
            this.site = site;
        }

        /// <summary>A customer with a contact and a current offer of a new promotion's product; the offer's id.</summary>
        private string NewOffer(string cust, string promotion)
        {
            PromotionFormTests.NewProduct(site.BaseUrl, cust, "扫描仪", "10");
            db.ExecuteNonqueryWithParam(@"INSERT INTO CUST (CUST_KEY, CUS_NM_LINE, CUS_EMP_ID, CUS_TYP_CD, CUS_CREATE_DT) VALUES (@c, @n, N'1', 2, '2020-01-01');
INSERT INTO CUST_CONTACTMAN (CCM_KEY, CCM_CUST_KEY, CCM_NAME, CCM_TEL, CCM_CHIEFLY_FG, CCM_DEL_FG) VALUES (@c, @c, N'张三', N'0755-88', 1, 0);
INSERT INTO PROMOTION (PRO_PROM_NM, PRO_STAT_CD) VALUES (@p, 2)", new SqlParameter("@c", cust), new SqlParameter("@n", "客户" + cust), new SqlParameter("@p", promotion));
            db.ExecuteNonqueryWithParam(@"INSERT INTO CUST_XSELL_PROMPT (AXS_C_CUST_KEY, AXS_P_PROD_CD, AXS_PM_PROM_ID, AXS_EXPIRATION_DT, AXS_EFFECTIVE_DT, AXS_STATUS_CD, AXS_ST_FLG)
 SELECT @c, @c, PRO_PROM_ID, '2020-01-01', '2099-01-01', 0, 0 FROM PROMOTION WHERE PRO_PROM_NM = @p", new SqlParameter("@c", cust), new SqlParameter("@p", promotion));
            return db.ExecuteScalar("SELECT MAX(AXS_XSELL_ID) FROM CUST_XSELL_PROMPT").ToString();
        }

        [Fact]
        public void Offer_RefusedWithAReason_IsSavedWithAnActivity()
        {
            string cust = "XS" + Guid.NewGuid().ToString("N").Substring(0, 8);
            string offer = NewOffer(cust, "推" + cust);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                client.Get("MarketAnalysis/PromotionXsell.aspx?CustKey=" + cust);
                Assert.Contains("value=\"客户" + cust + "\"", client.Html);
                Assert.Contains("value=\"0755-88\"", client.Html);
                Assert.Contains("推" + cust, client.Html);
                client.Post(new Dictionary<string, string> { { "__EVENTTARGET", "gvXsell$ctl02$ddlPromStatus" }, { "gvXsell$ctl02$ddlPromStatus", "1" }, { "ddlContact", cust } });
                client.Post(new Dictionary<string, string> { { "gvXsell$ctl02$ddlPromStatus", "1" }, { "gvXsell$ctl02$ddlRejectReason", "1" }, { "ddlContact", cust },
                    { "txtCommunicateContent", "电话联系" }, { "btnSave", "保存" } });
                Assert.Contains("<span id=\"lblMessage\">保存成功！", client.Html);
                Assert.Equal("1|1", Convert.ToString(db.ExecuteScalar("SELECT CAST(AXS_STATUS_CD AS nvarchar(5)) + N'|' + CAST(AXS_REJ_REASON_CD AS nvarchar(5)) FROM CUST_XSELL_PROMPT WHERE AXS_XSELL_ID = " + offer)));
                string desc = Convert.ToString(db.ExecuteScalar("SELECT ACT_DESCRIPTION FROM ACTIVITY WHERE ACT_CUS_KEY = N'" + cust + "' AND ACT_REMARKS = N'电话联系'"));
                Assert.Contains("推广：推" + cust, desc);
                Assert.Contains("拒绝原因：价格太高", desc);
            }
        }

        [Fact]
        public void OfferClosedMeanwhile_IsNotSaved()
        {
            string cust = "XC" + Guid.NewGuid().ToString("N").Substring(0, 8);
            string offer = NewOffer(cust, "推" + cust);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                client.Get("MarketAnalysis/PromotionXsell.aspx?CustKey=" + cust);
                db.ExecuteNonquery("UPDATE CUST_XSELL_PROMPT SET AXS_ST_FLG = 1 WHERE AXS_XSELL_ID = " + offer);
                client.Post(new Dictionary<string, string> { { "gvXsell$ctl02$ddlPromStatus", "2" }, { "ddlContact", cust }, { "btnSave", "保存" } });
                Assert.Contains("资料状态已改变，不能删除！", client.Html);
                Assert.Contains("CloseWindow()", client.Html);
                Assert.Equal(0, Convert.ToInt32(db.ExecuteScalar("SELECT COUNT(*) FROM ACTIVITY WHERE ACT_CUS_KEY = N'" + cust + "'")));
            }
        }
    }
}
