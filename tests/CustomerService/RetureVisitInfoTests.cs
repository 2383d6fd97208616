/*
 * Runs the complaint 处理 page and the consultation 回访 page through a logged-in WebFormsClient. It
 * checks each saved record twice: in the RETURN_VISIT table through SqlHelper, and in the grid on
 * the owning form. Value and Grid cut fields and tables out of the client's last HTML, so each
 * step reads the page the step before it loaded. A random tag in every text keeps each run apart
 * from earlier data.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Tests.CustomerResource;
using Xunit;

namespace Lorrolio.CRMS.Tests.CustomerService
{
    /// <summary>
    /// 处理 and 回访 of a complaint and of a consultation (RetureVisitInfo, opened by ComplainInfo's and RequestInfo's
    /// buttons): the record is written and listed on the complaint's or consultation's form; a record without a result is refused.
    /// </summary>
    [Collection("site")]
    public class RetureVisitInfoTests
    {
        private static readonly SqlHelper db = SqlHelper.GetInstance();
        private readonly SiteFixture site;

        public RetureVisitInfoTests(SiteFixture site)
        {
            this.site = site;
        }

        /// <summary>
        /// Finds the first input tag whose name attribute equals the name, then reads its value
        /// attribute. If either is missing the result is an empty string, so `&lt;input
        /// name="txtNo" value="42" /&gt;` gives "42" and an absent field gives "".
        /// </summary>
        private static string Value(string html, string name)
        {
            return Regex.Match(Regex.Match(html, "<input[^>]*name=\"" + Regex.Escape(name) + "\"[^>]*>").Value, "value=\"([^\"]*)\"").Groups[1].Value;
        }

        /// <summary>
        /// Matches from the table with that id up to the first closing table tag after it.
        /// Singleline lets the match cross line breaks, and a missing table gives an empty string.
        /// </summary>
        private static string Grid(string html, string id)
        {
            return Regex.Match(html, "<table[^>]*id=\"" + id + "\".*?</table>", RegexOptions.Singleline).Value;
        }

        [Fact]
        public void AComplaintIsProcessedAndListedOnItsForm()
        {
            // Eight hex digits of a new GUID, added to the texts so that the asserts and the SQL
            // match only this run's records.
            string tag = Guid.NewGuid().ToString("N").Substring(0, 8);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                string key = Value(ComplaintTests.NewComplaint(client, "处理" + tag, "客户" + tag), "txtComplaintNo");
                // The link ComplainInfo gives its 处理 button.
                Assert.Contains("CustomerService/RetureVisitInfo.aspx&amp;relationKey=" + key + "&amp;actionType=1&amp;revType=2", client.Html);
                client.Get("CustomerService/RetureVisitInfo.aspx?relationKey=" + key + "&actionType=1&revType=2");
                // An empty result must be refused twice over: no success text on the page, and no
                // row under the complaint's key.
                client.Post(new Dictionary<string, string> { { "txtResult", "" }, { "btnSave", "保存" } });
                Assert.DoesNotContain("保存成功！", client.Html);
                Assert.Equal(0, Convert.ToInt32(db.ExecuteScalar("SELECT COUNT(*) FROM RETURN_VISIT WHERE REV_ADV_CLP_KEY = N'" + key + "'")));
                // This post goes back to the page the refused save left.
                client.Post(new Dictionary<string, string> { { "txtResult", "已更换配件" + tag }, { "btnSave", "保存" } });
                Assert.Contains("保存成功！", client.Html);

                client.Get("CustomerService/ComplainInfo.aspx?op=view&compKey=" + key);
                string records = Grid(client.Html, "gvFee");
                Assert.Contains("已更换配件" + tag, records);
                Assert.Contains("处理", records);
            }
        }

        [Fact]
        public void AConsultationIsVisitedWithTheCustomersSatisfaction()
        {
            string tag = Guid.NewGuid().ToString("N").Substring(0, 8);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                string cust = CreateCustomerTests.NewCustomer(client, "访" + tag, "0755-33");
                client.Get("CustomerService/RequestInfo.aspx?op=new&reqKey=&custkey=" + cust);
                client.Post(new Dictionary<string, string> { { "txtSummar", "回访" + tag }, { "btnSave", "保存" } });
                string key = Value(client.Html, "txtNo");
                Assert.Contains("CustomerService/RetureVisitInfo.aspx&amp;relationKey=" + key + "&amp;actionType=2&amp;revType=1", client.Html);
                client.Get("CustomerService/RetureVisitInfo.aspx?relationKey=" + key + "&actionType=2&revType=1");
                client.Post(new Dictionary<string, string> { { "txtResult", "客户已满意" + tag }, { "ddlSatis", "1" }, { "btnSave", "保存" } });
                Assert.Contains("保存成功！", client.Html);
                // ExecuteScalar gives the first column of the first row. With no matching row it
                // gives null, which Convert.ToInt32 turns into 0, and the check fails. The link's
                // revType 1 and actionType 2 are expected back as REV_TYPE 1 and REV_RESULT_TYPE
                // 2, and ddlSatis "1" as REV_CUST_SATIS 1.
                Assert.Equal(1, Convert.ToInt32(db.ExecuteScalar("SELECT REV_CUST_SATIS FROM RETURN_VISIT WHERE REV_TYPE = 1 AND REV_RESULT_TYPE = 2 AND REV_ADV_CLP_KEY = N'" + key + "'")));

                client.Get("CustomerService/RequestInfo.aspx?op=view&reqKey=" + key);
                string records = Grid(client.Html, "gvdealwith");
                Assert.Contains("客户已满意" + tag, records);
                Assert.Contains("回访", records);
            }
        }
    }
}
