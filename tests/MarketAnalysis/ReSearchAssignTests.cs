/*
 * Tests the questionnaire assignment screen against data its constructor builds: a market segment,
 * one unfinished questionnaire and sixteen published ones, each with one choice question. xUnit
 * makes a new instance per test, so this setup runs before every test. It first deletes what
 * earlier runs left under the "RSA " names, taking the relation rows before the groups, since
 * their subquery finds the groups by name. Each test makes two fresh groups, opens the screen for
 * one of them and reads the questionnaire names out of a grid's HTML with Listed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Lorrolio.CRMS.Common;
using Xunit;

namespace Lorrolio.CRMS.Tests.MarketAnalysis
{
    /// <summary>ReSearchAssign: the published questionnaires, page by page, assigned to a customer group and taken off it.</summary>
    [Collection("site")]
    public class ReSearchAssignTests
    {
        private readonly SiteFixture site;

        public ReSearchAssignTests(SiteFixture site)
        {
            // The relation rows must go while their groups still exist, because the first delete
            // finds them through CUSTOMER_GROUP.
            this.site = site;
            // The customer groups are entered on CreateCustomerGroup (NewGroups), the market segment on
            // ShowMarketSegment, the questionnaires on Investigate (with a question, published by QuestionList's finish).
            SqlHelper.GetInstance().ExecuteNonquery("DELETE FROM INV_CUST_GRP_REL WHERE CG_CUST_GRP_KEY IN (SELECT CG_CUST_GRP_KEY FROM CUSTOMER_GROUP WHERE CG_GRP_DESC LIKE N'RSA group %'); "
                + "DELETE FROM CUSTOMER_GROUP WHERE CG_GRP_DESC LIKE N'RSA group %'; DELETE FROM INVESTIGATION WHERE INV_NAME LIKE N'RSA %'");
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                MarketSegmentTests.OpenWithNameField(client);
                // A segment with the same prefix, to show later that the group list leaves
                // segments out.
                MarketSegmentTests.NewSegment(client, "RSA segment", "RSA");
                client.Post(new Dictionary<string, string> { { "btnCreateMarketSegment", "新建" } });
                client.Post(new Dictionary<string, string> { { "btnSaveMarketSegment", "保存" } });
                // This questionnaire is never finished, so it stays unpublished; its name also
                // lacks the two digits Listed looks for.
                CustomerServiceCenter.QuestionnaireTests.Create(client, "RSA draft");
                // Sixteen published at 15 a page puts survey 16 alone on the second page.
                for (int i = 1; i <= 16; i++)
                {
                    // i.ToString("00") gives "01" to "16", the two digits Listed's pattern needs.
                    string no = CustomerServiceCenter.QuestionnaireTests.Create(client, "RSA survey " + i.ToString("00"));
                    CustomerServiceCenter.QuestionnaireTests.AddChoice(client, no, "满意吗", "是", "否");
                    client.Get("CustomerServiceCenter/Questionnaire/QuestionList.aspx?invNo=" + no);
                    client.Post(new Dictionary<string, string> { { "btnFinish", "完成" } });
                }
            }
        }

        /// <summary>
        /// Keys of the two groups NewGroups makes, set anew in each test.
        /// </summary>
        private string one, two;

        /// <summary>
        /// Both groups share the "RSA" prefix, which the constructor's cleanup removes on the next
        /// run.
        /// </summary>
        private void NewGroups(WebFormsClient client)
        {
            one = CustomerGroupTests.NewGroup(client, "RSA group one", "RSA");
            two = CustomerGroupTests.NewGroup(client, "RSA group two", "RSA");
        }

        private static List<string> Listed(string html, string grid)
        {
            // Singleline lets .*? cross lines, and being lazy it stops at the first </table> after
            // the grid's id.
            string table = Regex.Match(html, "<table[^>]*id=\"" + grid + "\".*?</table>", RegexOptions.Singleline).Value;
            table = table.Replace("&nbsp;", " ");   // a link button's text comes with its spaces as &nbsp;
            // Only names like "RSA survey 03" match; "RSA group one" has no two digits and is
            // never picked up.
            return Regex.Matches(table, "RSA [a-z]+ \\d\\d").Cast<Match>().Select(m => m.Value).ToList();
        }

        [Fact]
        public void QuestionnairesTickedOnEachPage_AreAssignedToTheGroup_AndOneIsTakenOff()
        {
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                NewGroups(client);
                client.Get("MarketAnalysis/ReSearchAssign.aspx?groupkey=" + one);
                // The customer groups (not the segments) and the published questionnaires, 15 a page.
                Assert.Contains("RSA group two", client.Html);
                Assert.DoesNotContain("RSA segment", client.Html);
                // Page one holds surveys 01 to 15 in order, and neither the draft nor the segment
                // appears.
                Assert.Equal(Enumerable.Range(1, 15).Select(i => "RSA survey " + i.ToString("00")), Listed(client.Html, "gvQuestList"));

                // Rows ctl02 and ctl04 are the first and third data rows, so surveys 01 and 03 are
                // ticked.
                client.Post(new Dictionary<string, string> { { "gvQuestList$ctl02$chkSelect", "on" }, { "gvQuestList$ctl04$chkSelect", "on" }, { "btnSelect", ">>" } });
                Assert.Equal(new[] { "RSA survey 01", "RSA survey 03" }, Listed(client.Html, "gvQuesListSelect"));

                // A pager postback with argument 2 moves the list to its second page.
                client.Post(new Dictionary<string, string> { { "__EVENTTARGET", "ANPageQues" }, { "__EVENTARGUMENT", "2" } });
                Assert.Equal(new[] { "RSA survey 16" }, Listed(client.Html, "gvQuestList"));
                // On page two ctl02 is survey 16, added to the two already assigned.
                client.Post(new Dictionary<string, string> { { "gvQuestList$ctl02$chkSelect", "on" }, { "btnSelect", ">>" } });
                Assert.Equal(new[] { "RSA survey 01", "RSA survey 03", "RSA survey 16" }, Listed(client.Html, "gvQuesListSelect"));

                // The delete button of the first assigned questionnaire.
                client.Post(new Dictionary<string, string> { { "gvQuesListSelect$ctl02$ctl00.x", "1" }, { "gvQuesListSelect$ctl02$ctl00.y", "1" } });
                Assert.Equal(new[] { "RSA survey 03", "RSA survey 16" }, Listed(client.Html, "gvQuesListSelect"));

                // Another group (its select link) has none of them.
                string groups = Regex.Match(client.Html, "<table[^>]*id=\"gvCustGropList\".*?</table>", RegexOptions.Singleline).Value;
                // Skip(1) drops the header row, so the index found equals the data row's index
                // that Select$n expects.
                int row = Regex.Matches(groups, "<tr>.*?</tr>", RegexOptions.Singleline).Cast<Match>().Skip(1).ToList().FindIndex(r => r.Value.Contains("RSA group two"));
                client.Post(new Dictionary<string, string> { { "__EVENTTARGET", "gvCustGropList" }, { "__EVENTARGUMENT", "Select$" + row } });
                Assert.Empty(Listed(client.Html, "gvQuesListSelect"));
            }
            // After the session is gone the database still holds two relations for group one: 03
            // and 16, with 01 removed.
            Assert.Equal(2, Convert.ToInt32(SqlHelper.GetInstance().ExecuteScalar("SELECT COUNT(*) FROM INV_CUST_GRP_REL WHERE CG_CUST_GRP_KEY = " + one)));
        }

        [Fact]
        public void NothingTicked_GivesTheCodesMessage()
        {
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                NewGroups(client);
                client.Get("MarketAnalysis/ReSearchAssign.aspx?groupkey=" + two);
                // Pressing >> with no checkbox ticked.
                client.Post(new Dictionary<string, string> { { "btnSelect", ">>" } });
                Assert.Contains("alert('please select one!')", client.Html);
                Assert.Empty(Listed(client.Html, "gvQuesListSelect"));
            }
        }
    }
}
