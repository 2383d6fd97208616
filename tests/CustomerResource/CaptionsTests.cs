/*
 * Walks a fixed list of screens in English and hands each page's HTML to Captions.Check. Before
 * that, the login page is checked with Captions.Unlabelled while still logged out. A customer and
 * one address are created first, so that pages taking {0} get a real customer key. The saved
 * address also gives the address list a row, whose edit button's alternate text is asserted.
 */
using System;
using System.Collections.Generic;
using Lorrolio.CRMS.Tests.Common;
using Xunit;

namespace Lorrolio.CRMS.Tests.CustomerResource
{
    /// <summary>
    /// In English the customer, contact, rival, key and login screens caption each entry box by key
    /// (no box without text before it) and give each image button its alternate text.
    /// </summary>
    [Collection("site")]
    public class CaptionsTests
    {
        private readonly SiteFixture site;

        public CaptionsTests(SiteFixture site)
        {
            this.site = site;
        }

        [Fact]
        public void CustomerScreens_CaptionEachBox_AndNameEachImageButton()
        {
            // string.Format fills each {0} with the new customer's key and leaves entries without
            // a placeholder unchanged.
            string[] pages = {
                "CustomerResource/CustomerManage/CreateCustomer.aspx", "CustomerResource/EditCustInfo.aspx?op=edit&custkey={0}",
                "CustomerResource/NewCustInfo.aspx", "CustomerResource/CustomerManage/PersonalInfoNew.aspx?CustKey={0}&Status=EDIT",
                "CustomerResource/AddressInfo.aspx?op=new&custkey={0}", "CustomerResource/AddressList.aspx?custkey={0}",
                "CustomerResource/CustomerManage/NewAddress.aspx?CustId={0}", "CustomerResource/ContactsInfo.aspx?op=new&custkey={0}",
                "CustomerResource/CustInfoList.aspx", "CustomerResource/RecordList.aspx", "CustomerResource/SMSRecordList.aspx",
                "CustomerResource/SMSRecordInfo.aspx", "CustomerResource/SendMail.aspx", "CustomerResource/MoreCustRelList.aspx?custkey={0}",
                "CustomerResource/SalesList.aspx?custkey={0}", "CustomerResource/CustomerManage/TransferCustomer.aspx",
                "CustomerResource/CustomerManage/AddCustIncome.aspx?Action=ADD&CustKey={0}", "CustomerRival/AddRivalinfo.aspx?type=2",
                "CustomerRival/UpdateRivalprod.aspx?type=1", "CustomerRival/UpdateRivalploy.aspx?type=1", "Protection/EditedKeyRWPass.aspx",
                "UserInformation.aspx", "TodayErrand.aspx", "FrmCrossCompany.aspx" };
            // A separate client that never logs in, so the login page is read as an anonymous
            // visitor gets it.
            using (WebFormsClient start = new WebFormsClient(site.BaseUrl))
                Assert.Empty(Captions.Unlabelled(start.Get("LoginPage.aspx")));
            // The second argument picks the language; 1033 is the English locale id, matching the
            // English texts asserted below.
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl, "1033"))
            {
                string key = CreateCustomerTests.NewCustomer(client, "题" + Guid.NewGuid().ToString("N").Substring(0, 8), "0755-109");
                client.Get("CustomerResource/AddressInfo.aspx?op=new&custkey=" + key);
                // Without a saved address the address list would have no row and no Edit image to
                // assert on.
                client.Post(new Dictionary<string, string> { { "txtAddress", "科技园109号" }, { "btnSave", "x" } });
                foreach (string page in pages)
                {
                    string html = client.Get(string.Format(page, key));
                    Captions.Check(page, html);
                    if (page.StartsWith("CustomerResource/AddressList")) Assert.Contains("alt=\"Edit\"", html);
                    if (page == "UserInformation.aspx") Assert.Contains("<td>Old password</td>", html);
                }
            }
        }
    }
}
