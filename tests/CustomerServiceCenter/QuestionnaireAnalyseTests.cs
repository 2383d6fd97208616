/*
 * Builds a finished one-question questionnaire, has three new customers answer it, then reads the
 * analysis, participant list and single-answer pages. The questionnaire number is read from the
 * Investigate form before saving. The question id is read back through QuestionnaireLogic, since
 * the test needs it to answer and to check the fill script. Customers are created through
 * CreateCustomerTests and answer through QuestionnaireAnswerTests, where Choose runs before Answer
 * for each customer. The expected counts follow from the fixed answers: two customers pick option
 * 1 and one picks option 2.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Lorrolio.CRMS.BLL.CustomerServiceCenter;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Tests.CustomerResource;
using Xunit;

namespace Lorrolio.CRMS.Tests.CustomerServiceCenter
{
    /// <summary>
    /// The analysis of a finished questionnaire: ReSearchAnalyse (the list's analyse button)
    /// counts the customers who answered and each option's share, JoinCustList lists those
    /// customers and ViewCustAnswer shows one's answers. The customers are entered on the new-customer
    /// screen and answer on the questionnaire's page (as in QuestionnaireAnswerTests).
    /// </summary>
    [Collection("site")]
    public class QuestionnaireAnalyseTests
    {
        private const string Dir = "CustomerServiceCenter/Questionnaire/";
        private readonly SiteFixture site;

        public QuestionnaireAnalyseTests(SiteFixture site)
        {
            this.site = site;
        }

        [Fact]
        public void AnswersOfAFinishedQuestionnaireAreCountedAndTheirCustomersListed()
        {
            string word = "分析" + Guid.NewGuid().ToString("N").Substring(0, 6);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                client.Get(Dir + "Investigate.aspx");
                // The empty form shows the number it will save under, so it is read before the
                // post.
                string inv = Regex.Match(client.Html, "<span id=\"lblNo\">([^<]*)</span>").Groups[1].Value;
                client.Post(new Dictionary<string, string> { { "txtName", word }, { "ddlType", "2" }, { "txtStartDate", "2026-01-01" },
                    { "txtEndDate", "2026-12-31" }, { "btnSave", "保存" } });
                QuestionnaireTests.AddChoice(client, inv, "服务满意吗", "满意", "不满意");
                // The questionnaire has one question, so Rows[0] holds the id used both to answer
                // and in the fill script.
                short qid = short.Parse(new QuestionnaireLogic().GetQuestionsOfInvNo(inv).Rows[0]["INV_QUST_ID"].ToString());
                client.Get(Dir + "QuestionList.aspx?invNo=" + inv);
                // The questionnaire is finished before any customer answers.
                client.Post(new Dictionary<string, string> { { "btnFinish", "完成" } });

                // The first customer's key is not needed later: b is searched for by name and c's
                // answers are viewed.
                CreateCustomerTests.NewCustomer(client, word + "甲", "0755-93");
                string b = CreateCustomerTests.NewCustomer(client, word + "乙", "0755-94");
                string c = CreateCustomerTests.NewCustomer(client, word + "丙", "0755-95");
                // Each pair is a name suffix and the option chosen: 甲 and 乙 pick 1, and 丙 picks 2.
                foreach (string[] answer in new[] { new[] { "甲", "1" }, new[] { "乙", "1" }, new[] { "丙", "2" } })
                {
                    QuestionnaireAnswerTests.Choose(client, word + answer[0]);
                    QuestionnaireAnswerTests.Answer(client, inv, qid, answer[1]);
                }

                // The list offers the analysis of an answered questionnaire.
                client.Get(Dir + "QuestionnireList.aspx");
                client.Post(new Dictionary<string, string> { { "txtName", word }, { "ddlType", "" }, { "ddlState", "" }, { "btnSearch", "查询" } });
                Assert.Contains("ReSearchAnalyse.aspx&amp;invNo=" + inv, client.Html);

                client.Get(Dir + "ReSearchAnalyse.aspx?invNo=" + inv);
                // Three customers answered. A was chosen by 2 of 3, giving 66.67%, and B by 1 of
                // 3, giving 33.33%, both shown with two decimals.
                Assert.Contains("参与调查的客户数量: <font size =4px,color=red > 3</font>", client.Html);
                Assert.Contains("1. 服务满意吗", client.Html);
                Assert.Contains("A. 满意: 2 (66.67%)", client.Html);
                Assert.Contains("B. 不满意: 1 (33.33%)", client.Html);
                Assert.Contains("JoinCustList.aspx&amp;invNo=" + inv, client.Html);

                client.Get(Dir + "JoinCustList.aspx?invNo=" + inv);
                Assert.Contains(word + "甲", client.Html);
                Assert.Contains(word + "丙", client.Html);
                // Searching by 乙's name leaves only his row. Its key cell is b and its link opens
                // his answers.
                client.Post(new Dictionary<string, string> { { "txtCustName", word + "乙" }, { "btnSearch", "查询" } });
                Assert.Contains("<td>" + b + "</td>", client.Html);
                Assert.DoesNotContain(word + "甲", client.Html);
                Assert.Contains("ViewCustAnswer.aspx&amp;invNo=" + inv + "&amp;custKey=" + b, client.Html);

                // One customer's answers fill the questionnaire's page.
                client.Get(Dir + "ViewCustAnswer.aspx?invNo=" + inv + "&custKey=" + c);
                // The view page navigates to the questionnaire's saved page. The captured file
                // name is requested under CustomerServiceCenter/Files, the folder that ../Files
                // names relative to the Questionnaire folder.
                string page = Regex.Match(client.Html, "Navigation\\('\\.\\./Files/([^']*)'\\)").Groups[1].Value;
                client.Get("CustomerServiceCenter/Files/" + page);
                // The saved page fills in 丙's choice 2 for the question id. The last two checks
                // show it includes the script that defines FillDataToItems.
                Assert.Contains("FillDataToItems('" + qid + "','2','Qchoise')", client.Html);
                Assert.Contains("src='../../Javascripts/DevJsFunction.js'", client.Html);
                Assert.Contains("function FillDataToItems(id, value, type)", client.Get("Javascripts/DevJsFunction.js"));
            }
        }
    }
}
