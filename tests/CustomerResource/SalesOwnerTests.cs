using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Text.RegularExpressions;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Tests.SalesBehavior;
using Xunit;
using static Lorrolio.CRMS.Tests.SendMail.SendMailHost;

namespace Lorrolio.CRMS.Tests.CustomerResource
{
    /// <summary>
    /// The owners of a customer (SalesList, which the customer card opens): employees added with their relation, each
    /// reminded, mailed 负责人提醒 (49) and the customer's contact 联系人提醒 (50) while their mail is switched on on
    /// EmailNoteInfo, and sent 49's SMS (the text SendSMS fills in for the contact) while its SMS is; a second add of the
    /// same employee refused; removed, but not one who still has an open sales opportunity with the customer, over HTTP.
    /// </summary>
    [Collection("site")]
    public class SalesOwnerTests
    {
        private static readonly SqlHelper db = SqlHelper.GetInstance();
        private readonly SiteFixture site;

        public SalesOwnerTests(SiteFixture site)
        {
            this.site = site;
        }

        /// <summary>The employee as the picker returns him, with the relation, confirmed; the script or alert the page gave.</summary>
        internal static string Add(WebFormsClient client, string empNo, string relation)
        {
            client.Post(new Dictionary<string, string> { { "hdnEmpNo", empNo }, { "txtEscOwnerName", empNo }, { "ddlRelationType", relation }, { "btnConfirm", "确定" } });
            return Regex.Match(client.Html, "SetEscOwners\\('[^']*'\\)|alert\\('[^']*'\\)").Value;
        }

        private static string Box(string html, string text)
        {
            string grid = Regex.Match(html, "<table[^>]*id=\"gvMoreCustSalesList\".*?</table>", RegexOptions.Singleline).Value;
            string row = Regex.Match(grid, "<tr>(?:(?!</tr>).)*" + Regex.Escape(text) + ".*?</tr>", RegexOptions.Singleline).Value;
            return Regex.Match(row, "name=\"([^\"]*chbSelect)\"").Groups[1].Value;
        }

        private static string Email(string empNo)
        {
            return Convert.ToString(Scalar("SELECT EMP_EMAIL FROM EMPLOYEE WHERE EMP_EMP_NO = @p0", empNo));
        }

        private static int Owners(string cust, string empNo)
        {
            return Convert.ToInt32(db.ExecuteScalar("SELECT COUNT(*) FROM CUST_EMP_REL WHERE CER_CUST_KEY = '" + cust + "' AND CER_EMP_NO = '" + empNo + "'"));
        }

        [Fact]
        public void Owners_AddedOnceAndRemoved_ButNotOneWithAnOpenOpportunity()
        {
            string tag = Guid.NewGuid().ToString("N").Substring(0, 6);
            string contact = "c" + tag + "@example.com", mobile = NewMobile();
            RunServers();
            UseMailServer(2525);
            UseSmsAccount();
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            try
            {
                // entered on NewCustInfo, the administrator who enters him is his first owner
                string cust = CustomerCardTests.NewCustomer(client, "负责" + tag, "联负责" + tag, "81000005", contact);
                string first = FlowAudit.AuditRemindTests.Employee(client, "甲" + tag, "o" + tag + "@example.com", mobile), second = SystemSetting.EmployeeListTests.NewEmployee("乙" + tag);
                Assert.Contains("保存成功！", SystemSetting.EmailNoteInfoTests.Switch(client, "负责人提醒", true, true));
                Assert.Contains("保存成功！", SystemSetting.EmailNoteInfoTests.Switch(client, "联系人提醒", true, false));
                client.Get("CustomerResource/SalesList.aspx?custkey=" + cust);
                Assert.Equal("SetEscOwners('admin;甲" + tag + "')", Add(client, first, "1"));
                Assert.Contains("admin把客户负责" + tag + "交给您负责", Assert.Single(MailsTo(Email(first))).Body);
                // his SMS fills all of 49's SMS, as SendSMS (toPerson=emp, cky the customer's contact) fills its box with it
                string sms = Regex.Match(SmsRecorded(), "\"to\": \"" + mobile + "\", \"content\": \"([^\"]*)\"").Groups[1].Value;
                Assert.Equal("客户负责" + tag + "，联系人联负责" + tag + "，电话81000005", sms);
                string ccm = Convert.ToString(Scalar("SELECT CCM_KEY FROM CUST_CONTACTMAN WHERE CCM_CUST_KEY = @p0", cust));
                Assert.Contains(sms + "</textarea>", client.Get("CustomerResource/SendSMS.aspx?toPerson=emp&cky=" + ccm));
                Assert.Contains("您的负责人是甲" + tag, Assert.Single(MailsTo(contact)).Body);
                Assert.Contains("保存成功！", SystemSetting.EmailNoteInfoTests.Switch(client, "负责人提醒", false, false));
                client.Get("CustomerResource/SalesList.aspx?custkey=" + cust);
                Assert.Equal("SetEscOwners('admin;甲" + tag + ";乙" + tag + "')", Add(client, second, "2"));
                Assert.Empty(MailsTo(Email(second)));
                Assert.Contains("相关人员", client.Html);
                // The page function SetEscOwners writes them into the customer form's owner box, the one that opens this list.
                Assert.Contains("opener.document.getElementById('txtEscOwner').value = names;", client.Html);
                Assert.Contains("value=\"admin;甲" + tag + ";乙" + tag + "\" name=\"txtEscOwner\"", client.Get("CustomerResource/EditCustInfo.aspx?op=edit&custkey=" + cust));
                client.Get("CustomerResource/SalesList.aspx?custkey=" + cust);
                Assert.Equal("alert('您已是该客户的负责人！')", Add(client, first, "2"));
                Assert.Equal(1, Owners(cust, first));
                Assert.Equal(1, Convert.ToInt32(db.ExecuteScalar("SELECT COUNT(*) FROM SYS_REMIND WHERE RMD_EMP_ID = '" + second + "' AND RMD_CUSK_KEY = '" + cust + "'")));

                SalesChanceTests.Create(client, cust, "机会" + tag, "1000", second);
                client.Get("CustomerResource/SalesList.aspx?custkey=" + cust);
                client.Post(new Dictionary<string, string> { { Box(client.Html, first), "on" }, { Box(client.Html, second), "on" }, { "btnDel", "删除" } });
                Assert.Contains("乙" + tag + "在此客户上还有进行中的销售机会，不能删除！", client.Html);
                Assert.Equal(0, Owners(cust, first));
                Assert.Equal(1, Owners(cust, second));
                Assert.Equal(0, Convert.ToInt32(db.ExecuteScalar("SELECT COUNT(*) FROM SYS_REMIND WHERE RMD_EMP_ID = '" + first + "' AND RMD_CUSK_KEY = '" + cust + "'")));
            }
            finally
            {
                SystemSetting.EmailNoteInfoTests.Switch(client, "负责人提醒", false, false);
                SystemSetting.EmailNoteInfoTests.Switch(client, "联系人提醒", false, false);
            }
        }
    }
}
