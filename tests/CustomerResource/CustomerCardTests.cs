/*
 * Tests the customer card over HTTP. NewCustomer posts NewCustInfo as its save script would and
 * returns the new key by looking the unique name up in CUST. The tests create customers, check the
 * main contact and the saved reminder boxes, and open one in view mode. They also edit another and
 * read CUST back, confirm that a nameless customer is refused, and open a new customer on
 * CustomerInfoNew. NewCustomer is internal and static so that the other customer tests build their
 * data with it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text.RegularExpressions;
using Lorrolio.CRMS.Common;
using Xunit;

namespace Lorrolio.CRMS.Tests.CustomerResource
{
    /// <summary>
    /// The customer card: a customer created with his main contact (NewCustInfo), opened and changed (EditCustInfo),
    /// and refused without a name, over HTTP.
    /// </summary>
    [Collection("site")]
    public class CustomerCardTests
    {
        private static readonly SqlHelper db = SqlHelper.GetInstance();
        private readonly SiteFixture site;

        public CustomerCardTests(SiteFixture site)
        {
            this.site = site;
        }

        private static string KeyOf(string name)
        {
            // The name must match exactly. With no such customer, Convert.ToString of the null
            // scalar gives an empty string.
            return Convert.ToString(db.ExecuteScalar("SELECT CUST_KEY FROM CUST WHERE CUS_NM_LINE = N'" + name + "'"));
        }

        /// <summary>A customer entered on NewCustInfo (as its save button's script posts it: the name key filled, the hidden add button),
        /// his contact given an address that takes reminder mail (接收邮件's second box, 提醒) when one is named; returns his key.</summary>
        internal static string NewCustomer(WebFormsClient client, string name, string contact, string tel, string email = null)
        {
            client.Get("CustomerResource/NewCustInfo.aspx");
            // The hidden name key gets the lower-cased name, and the add is triggered by posting
            // the hidden btnAdd.
            Dictionary<string, string> form = new Dictionary<string, string> { { "txtCustName", name }, { "hdnCustNameKey", name.ToLower() }, { "txtContact", contact }, { "txtAreaCode", "0755" }, { "txtTel", tel },
                { "hdnCountry", "1" }, { "hfNewFG", "0" }, { "btnAdd", "" } };
            // Only with an e-mail is the second accept box (chkMailList$1, value 2) ticked.
            if (email != null) { form["txtEmail"] = email; form["chkMailList$1"] = "2"; }
            client.Post(form);
            // CloseWindow() in the response marks a saved customer.
            Assert.Contains("CloseWindow()", client.Html);
            return KeyOf(name);
        }

        [Fact]
        public void Customer_IsCreatedOpenedAndChanged()
        {
            string name = "卡" + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                string first = NewCustomer(client, name + "甲", "张" + name, "81000001");
                string second = NewCustomer(client, name + "乙", "李" + name, "81000002");
                Assert.NotEqual(first, second);
                // the accept boxes are the message types of 短信邮件接收设置 (SYS_INFO 3, 4); a ticked one is saved with the contact
                client.Get("CustomerResource/NewCustInfo.aspx");
                // Ticks only the first accept box (value 1) to see it stored with the contact.
                client.Post(new Dictionary<string, string> { { "txtCustName", name + "丁" }, { "hdnCustNameKey", name + "丁" }, { "txtContact", "王" + name }, { "txtAreaCode", "0755" },
                    { "txtTel", "81000004" }, { "hdnCountry", "1" }, { "hfNewFG", "0" }, { "chkMailList$0", "1" }, { "btnAdd", "" } });
                // The ticked values are stored as a comma-separated list, so one box with value 1
                // gives a value starting with "1,".
                Assert.StartsWith("1,", Convert.ToString(db.ExecuteScalar("SELECT CCM_ACCEPT_EMAIL FROM CUST_CONTACTMAN WHERE CCM_CUST_KEY = '" + KeyOf(name + "丁") + "'")));
                // The contact entered with the customer becomes his main one (CCM_CHIEFLY_FG = 1).
                Assert.Equal("张" + name, Convert.ToString(db.ExecuteScalar("SELECT CCM_NAME FROM CUST_CONTACTMAN WHERE CCM_CHIEFLY_FG = 1 AND CCM_CUST_KEY = '" + first + "'")));

                client.Get("CustomerResource/EditCustInfo.aspx?rmdType=&op=view&custkey=" + second);
                Assert.Contains("value=\"" + name + "乙\"", client.Html);
                Assert.Contains("value=\"81000002\"", client.Html);
                // View mode embeds the customer's record and communication grids as frames keyed
                // by his custkey.
                Assert.Contains("src=\"RecordGrid.aspx?custkey=" + second + "\"", client.Html);
                Assert.Contains("src=\"CommunicateGrid.aspx?custkey=" + second + "\"", client.Html);

                string url = "CustomerResource/EditCustInfo.aspx?rmdType=&op=edit&custkey=" + first;
                client.Get(url);
                // The edit posts the customer number with the new name, phone, contact cycle and
                // third spare field.
                client.Post(new Dictionary<string, string> { { "txtCustNo", first }, { "txtCustName", name + "丙" }, { "txtAreaCode", "0755" }, { "txtTel", "81000003" },
                    { "txtCycDays", "7" }, { "txtResField3", "备用" }, { "btnAdd", "" } });
                Assert.Contains("保存成功", client.Html);
                // LoadData fills the table passed by reference. It starts as null.
                DataTable dt = null;
                db.LoadData("SELECT CUS_NM_LINE, CUS_PHONE_NO, CUS_CONTACT_CYC_DAYS, CUS_RES_FLD_3 FROM CUST WHERE CUST_KEY = '" + first + "'", ref dt);
                Assert.Equal(name + "丙", dt.Rows[0]["CUS_NM_LINE"]);
                Assert.Equal("81000003", dt.Rows[0]["CUS_PHONE_NO"]);
                // The cycle days are compared as a number, whatever type the column returns.
                Assert.Equal(7, Convert.ToInt32(dt.Rows[0]["CUS_CONTACT_CYC_DAYS"]));
                Assert.Equal("备用", dt.Rows[0]["CUS_RES_FLD_3"]);
            }
        }

        [Fact]
        public void Customer_WithoutName_IsNotSaved()
        {
            string contact = "无" + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                client.Get("CustomerResource/NewCustInfo.aspx");
                // No hidden name key and no country are posted, only an empty name with a contact
                // and phone.
                client.Post(new Dictionary<string, string> { { "txtCustName", "" }, { "txtContact", contact }, { "txtTel", "81000009" }, { "btnAdd", "" } });
                // The required-field marker next to the name shows its asterisk.
                Assert.Matches("<span id=\"rdfCustName\"[^>]*>\\*</span>", client.Html);
                // A refused customer leaves no contact row behind.
                Assert.Equal(0, Convert.ToInt32(db.ExecuteScalar("SELECT COUNT(*) FROM CUST_CONTACTMAN WHERE CCM_NAME = N'" + contact + "'")));
            }
        }

        [Fact]
        public void ACustomerOfNewCustInfo_OpensOnTheCardHisRemindersOpen()
        {
            string name = "醒" + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                string key = NewCustomer(client, name, "赵" + name, "81000041");
                client.Get("CustomerResource/CustomerManage/CustomerInfoNew.aspx?CustKey=" + key);    // the 打开 of his reminders of type 0 and 5
                // The page must answer 200 and show the customer's name in an input.
                Assert.Equal(System.Net.HttpStatusCode.OK, client.Status);
                Assert.Contains("value=\"" + name + "\"", client.Html);
            }
        }
    }
}
