/*
 * Drives the market segment screens over HTTP: segments are defined on a customer-name condition,
 * created and saved, then read back from the database and from the profile page. OpenWithNameField
 * puts the list page into a fresh state with the name field added. NewSegment goes through the
 * create and condition dialogs and then puts the client back on the list page, because the
 * dialogs' results reach the list through the server session and not through the posted form.
 * StandOn does that restoring by setting the client's page and address through reflection. Every
 * name carries a random tag so that customers and segments from earlier runs do not match.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Tests.CustomerResource;
using Xunit;

namespace Lorrolio.CRMS.Tests.MarketAnalysis
{
    /// <summary>
    /// Market segments. ShowMarketSegment with the fields a segment may test, its segments made in
    /// CreateMarketSegment (the condition built in LogicExpression), saved, and one seen in MarketSegmentProfile.
    /// </summary>
    [Collection("site")]
    public class MarketSegmentTests
    {
        private const string Show = "MarketAnalysis/CustomerGroup/ShowMarketSegment.aspx";
        /// <summary>
        /// This is the exact ddlField option value for the customer name, posted by both the list
        /// page and the condition dialog.
        /// </summary>
        private const string NameField = "Key\u0006CUST\u0006CUS_NM_LINE\u0006202\u0006";
        private readonly SiteFixture site;

        public MarketSegmentTests(SiteFixture site)
        {
            this.site = site;
        }

        private static string Alert(string html)
        {
            // Returns the text of the first alert on the page, or an empty string if there is
            // none, so tests can compare messages with Assert.Equal.
            return Regex.Match(html, "alert\\('([^']*)'\\)").Groups[1].Value;
        }

        private static void StandOn(WebFormsClient client, string html, Uri uri)
        {
            // After this, the next Post is built from the given page, as if a dialog had just
            // closed over it.
            typeof(WebFormsClient).GetProperty("Html").SetValue(client, html);
            typeof(WebFormsClient).GetProperty("Location").SetValue(client, uri);
        }

        /// <summary>The segment list with no segments saved (the saved ones split anew) and the customer
        /// name as the field the segments test.</summary>
        internal static void OpenWithNameField(WebFormsClient client)
        {
            client.Get(Show);
            // The rebuild button appears only while saved segments exist. Pressing it first clears
            // them, so the field and segments added next start from nothing.
            if (client.Html.Contains("id=\"btnReBuildMarketSegment\""))
                client.Post(new Dictionary<string, string> { { "btnReBuildMarketSegment", "重新分割" } });
            // Posting this same field a second time raises the duplicate-field alert that the
            // second test checks.
            client.Post(new Dictionary<string, string> { { "ddlCategory", "1" }, { "ddlField", NameField }, { "btnAddCond", "添加" } });
        }

        /// <summary>The dialog CreateMarketSegment (in the list's session): the segment of the customers whose
        /// name contains <paramref name="part"/>; returns its answer and leaves the client on the list.</summary>
        internal static string NewSegment(WebFormsClient client, string name, string part)
        {
            // The list page is remembered here and restored at the end, so callers can call this
            // several times in a row from the list.
            string listHtml = client.Html;
            Uri listUri = client.Location;
            client.Get("MarketAnalysis/CustomerGroup/CreateMarketSegment.aspx?SegmentType=1");
            string html = client.Html;
            Uri uri = client.Location;
            // The LIKE option, with part posted in txtValue, gives the condition "name contains
            // part". It is saved on its own page before the create dialog uses it.
            client.Get("MarketAnalysis/CustomerGroup/LogicExpression.aspx?ActionMode=actAdd&CustType=0");
            client.Post(new Dictionary<string, string> { { "ddlCategory", "1" }, { "ddlField", NameField }, { "ddlOperator", "LIKE '%~v~%'" },
                { "txtValue", part }, { "btnSave", "保存" } });
            // Back on the create dialog, btnAddExpression takes up the condition just saved, which
            // this post does not carry.
            StandOn(client, html, uri);
            client.Post(new Dictionary<string, string> { { "btnAddExpression", "新增" } });
            // Menu argument 1 is posted before the save so that the page being posted holds
            // txtCustGrpDesc and btnExcute.
            client.Post(new Dictionary<string, string> { { "__EVENTTARGET", "menuNav" }, { "__EVENTARGUMENT", "1" } });
            // The answer is either the closing script or an alert, and both tests inspect it.
            string answer = client.Post(new Dictionary<string, string> { { "txtCustGrpDesc", name }, { "btnExcute", "保存" } });
            StandOn(client, listHtml, listUri);
            return answer;
        }

        [Fact]
        public void SegmentsOfTheCustomersMeetingTheirConditions_AreSaved_AndShownWithTheirCustomers()
        {
            string tag = "段" + Guid.NewGuid().ToString("N").Substring(0, 6);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                string first = CreateCustomerTests.NewCustomer(client, tag + "甲", "0755-1");
                string second = CreateCustomerTests.NewCustomer(client, tag + "乙", "0755-2");

                OpenWithNameField(client);
                // Segment A matches only the 甲 customer and B only the 乙 one, so each shows a
                // count of 1 after 新建.
                Assert.Contains("window.close()", NewSegment(client, tag + "A", tag + "甲"));
                NewSegment(client, tag + "B", tag + "乙");
                client.Post(new Dictionary<string, string> { { "btnCreateMarketSegment", "新建" } });
                Assert.Contains(">" + tag + "A</td><td>1</td>", client.Html);
                Assert.Contains(">" + tag + "B</td><td>1</td>", client.Html);
                // Saving writes the segments and adds the 其他 segment for the customers that no
                // condition took.
                client.Post(new Dictionary<string, string> { { "btnSaveMarketSegment", "保存" } });
                Assert.Equal("分割成功!", Alert(client.Html));
                Assert.Contains(">其他</td>", client.Html);

                SqlHelper db = SqlHelper.GetInstance();
                // CG_GRP_TYP 1 selects market segments, and the description picks tag A among
                // them.
                string key = Convert.ToString(db.ExecuteScalar("SELECT CG_CUST_GRP_KEY FROM CUSTOMER_GROUP WHERE CG_GRP_TYP = 1 AND CG_GRP_DESC = N'" + tag + "A'"));
                Assert.Equal(key, Convert.ToString(db.ExecuteScalar("SELECT CUS_MKT_SEG_CD FROM CUST WHERE CUST_KEY = N'" + first + "'")));
                // The second customer's segment code must differ from A's key.
                Assert.NotEqual(key, Convert.ToString(db.ExecuteScalar("SELECT CUS_MKT_SEG_CD FROM CUST WHERE CUST_KEY = N'" + second + "'")));

                client.Get("MarketAnalysis/CustomerGroup/MarketSegmentProfile.aspx?SegmentType=1&ActionMode=DataBase&skey=" + key);
                Assert.Contains(tag + "甲", client.Html);
                Assert.DoesNotContain(tag + "乙", client.Html);
                // Renaming A to B, a name already taken, is refused; renaming it to C is accepted
                // and stored under the same key.
                client.Post(new Dictionary<string, string> { { "txtCustGrpDesc", tag + "B" }, { "btnUpdate", "保存" } });
                Assert.Equal("该分割点名称已经存在!", Alert(client.Html));
                client.Post(new Dictionary<string, string> { { "txtCustGrpDesc", tag + "C" }, { "btnUpdate", "保存" } });
                Assert.Contains("window.close()", client.Html);
                Assert.Equal(tag + "C", db.ExecuteScalar("SELECT CG_GRP_DESC FROM CUSTOMER_GROUP WHERE CG_CUST_GRP_KEY = " + key));
            }
        }

        [Fact]
        public void AFieldTwice_ASegmentNamedOther_OrANameTaken_GiveTheCodesMessages()
        {
            string tag = "段" + Guid.NewGuid().ToString("N").Substring(0, 6);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                OpenWithNameField(client);
                client.Post(new Dictionary<string, string> { { "ddlCategory", "1" }, { "ddlField", NameField }, { "btnAddCond", "添加" } });
                Assert.Equal("该属性已经存在!", Alert(client.Html));

                // 其他 is reserved for the segment the system adds itself, so a user segment with
                // that name is refused with this message.
                Assert.Equal("系统将自动添加名为“其他”的分割点,该分割点将包含所有尚未设置分割点的客户!请使用另一个名称!", Alert(NewSegment(client, "其他", tag)));
                NewSegment(client, tag, tag);
                // Saving a second segment with the same name returns the taken-name alert.
                Assert.Equal("该分割点名称已经存在!", Alert(NewSegment(client, tag, tag)));
            }
        }
    }
}
