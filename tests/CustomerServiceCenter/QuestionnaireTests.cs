/*
 * Exercises the questionnaire screens from creation through questions, finishing, listing,
 * deleting and review. It also checks on disk the HTML page that finishing writes under the site's
 * Files folder. Create and AddChoice are reused by other test classes. Create reads the proposed
 * number before saving. AddChoice opens Question.aspx for the questionnaire before AddQuestion,
 * whose URL carries no questionnaire number of its own. AddOption works the AddQuestion grid by
 * finding its image buttons in the HTML, and Search reaches the list through the market flow
 * page's link. Random name suffixes keep each search to this test's rows.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

namespace Lorrolio.CRMS.Tests.CustomerServiceCenter
{
    /// <summary>
    /// The questionnaires: entered on Investigate (the market flow's "new questionnaire" dialog),
    /// listed, searched and deleted on QuestionnireList (the market flow's link), their questions
    /// entered and edited on AddQuestion (the question controls), listed on Question/QuestionList
    /// and the questionnaire finished there, then reviewed.
    /// </summary>
    [Collection("site")]
    public class QuestionnaireTests
    {
        private const string Dir = "CustomerServiceCenter/Questionnaire/";
        private readonly SiteFixture site;

        public QuestionnaireTests(SiteFixture site)
        {
            this.site = site;
        }

        /// <summary>A new questionnaire saved on Investigate; returns its number.</summary>
        internal static string Create(WebFormsClient client, string name)
        {
            client.Get(Dir + "Investigate.aspx");
            // The number is read from the new form's label, and the status must read unpublished
            // before anything is saved.
            string no = Regex.Match(client.Html, "<span id=\"lblNo\">([^<]*)</span>").Groups[1].Value;
            Assert.Contains("<span id=\"lblStatus\">未发布</span>", client.Html);
            client.Post(new Dictionary<string, string> { { "txtName", name }, { "ddlType", "2" }, { "txtStartDate", "2026-01-01" },
                { "txtEndDate", "2026-12-31" }, { "btnSave", "保存" } });
            // The answer after saving opens the questionnaire's page by the same number, which
            // shows the number was kept.
            Assert.Contains("ShowOnGoing('Question.aspx?invNo=" + no + "')", client.Html);
            return no;
        }

        /// <summary>Adds an option on AddQuestion's grid: its "add new option" row, then its save button.</summary>
        private static void AddOption(WebFormsClient client, string text)
        {
            // The add-option image button is found by its title, and its click is posted as name.x
            // and name.y, the coordinates an image button sends. If no such button is on the page,
            // the add is skipped and the text goes into whatever option box is shown.
            Match add = Regex.Match(client.Html, "name=\"([^\"]*)\" title=\"添加新选项\"");
            if (add.Success)
                client.Post(new Dictionary<string, string> { { add.Groups[1].Value + ".x", "1" }, { add.Groups[1].Value + ".y", "1" } });
            // The option textarea in the SingleUserControl grid and the image button drawn with
            // save.gif are read from the page, so the generated row names never have to be known.
            string box = Regex.Match(client.Html, "<textarea[^>]*name=\"(SingleUserControl\\$gvItem[^\"]*)\"").Groups[1].Value;
            string save = Regex.Match(client.Html, "type=\"image\" name=\"([^\"]*)\"[^>]*save\\.gif").Groups[1].Value;
            client.Post(new Dictionary<string, string> { { box, text }, { save + ".x", "1" }, { save + ".y", "1" } });
        }

        /// <summary>A single-choice question entered as the question list's "new" button opens AddQuestion.</summary>
        internal static void AddChoice(WebFormsClient client, string invNo, string text, params string[] options)
        {
            client.Get(Dir + "Question.aspx?invNo=" + invNo);
            // quesNo=0 with type=-1 opens an empty new question.
            client.Get(Dir + "AddQuestion.aspx?quesNo=0&type=-1");
            foreach (string option in options)
                AddOption(client, option);
            // ddlType 0 saves the question as single choice, which the list shows as 单选.
            client.Post(new Dictionary<string, string> { { "SingleUserControl$txtQuestion", text }, { "ddlType", "0" }, { "btnSave", "保存" } });
            Assert.Contains("alert('保存成功!')", client.Html);
        }

        /// <summary>The list opened from the market flow's link, searched by name.</summary>
        private static void Search(WebFormsClient client, string name)
        {
            client.Get("MarketFlow.aspx");
            // The link posts back, and the answer's loadMainPage script names the list page, which
            // is then requested and searched.
            client.Post(new Dictionary<string, string> { { "__EVENTTARGET", "lbtnSeeInquiryContent" }, { "__EVENTARGUMENT", "" } });
            client.Get(Regex.Match(client.Html, "loadMainPage\\('([^']*)'\\)").Groups[1].Value);
            client.Post(new Dictionary<string, string> { { "txtName", name }, { "ddlType", "" }, { "ddlState", "" }, { "btnSearch", "查询" } });
        }

        [Fact]
        public void QuestionnairesAreEnteredGivenQuestionsFinishedListedAndDeleted()
        {
            string word = "问卷" + Guid.NewGuid().ToString("N").Substring(0, 6);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                string first = Create(client, word + "甲");
                string second = Create(client, word + "乙");
                // The list's edit cell opens the form on the questionnaire; saving updates it.
                client.Get(Dir + "Investigate.aspx?invNo=" + second);
                // Type 1 replaces the type given at creation, so the list later shows this one as
                // 市场调查 while the first keeps type 2, 客户满意度调查.
                client.Post(new Dictionary<string, string> { { "txtName", word + "乙" }, { "ddlType", "1" }, { "btnSave", "保存" } });
                Assert.Contains("alert('更新问卷成功!');", client.Html);
                AddChoice(client, first, "服务满意吗", "满意", "不满意");
                AddChoice(client, first, "会推荐吗", "会", "不会");
                // The third question exists only to be deleted further down.
                AddChoice(client, first, "多余的问题", "是", "否");
                // The type list switches the form to the text question's control.
                client.Get(Dir + "AddQuestion.aspx?quesNo=0&type=-1");
                // Posting ddlType as __EVENTTARGET raises its change. Value 2 swaps in the text
                // question's control, whose generated textbox name is then read from the page.
                client.Post(new Dictionary<string, string> { { "__EVENTTARGET", "ddlType" }, { "ddlType", "2" } });
                string context = Regex.Match(client.Html, "name=\"([^\"]*txtContext)\"").Groups[1].Value;
                client.Post(new Dictionary<string, string> { { context, "您的建议" }, { "ddlType", "2" }, { "btnSave", "保存" } });
                Assert.Contains("alert('保存成功!')", client.Html);

                // The questionnaire's page shows it and lists its questions.
                client.Get(Dir + "Question.aspx?invNo=" + first);
                Assert.Contains("<span id=\"lblName\">" + word + "甲</span>", client.Html);
                Assert.Contains("<span id=\"lblType\">客户满意度调查</span>", client.Html);
                Assert.Contains("ShowQuestions('" + first + "')", client.Html);
                client.Get(Dir + "QuestionList.aspx?invNo=" + first);
                Assert.Matches("<td>1</td><td>服务满意吗</td>.*<td>单选</td>", client.Html);
                // A row's edit cell opens AddQuestion on the question; saving changes it.
                string edit = Regex.Match(client.Html, "Navigation\\(&#39;(\\d+)&#39;,&#39;0&#39;\\)\"><img[^<]*</td><td class=\"hide\">\\d+</td><td>2</td>").Groups[1].Value;
                client.Get(Dir + "AddQuestion.aspx?quesNo=" + edit + "&type=0");
                // Showing 不会 proves the second question's own options were loaded.
                Assert.Contains(">不会</td>", client.Html);
                client.Post(new Dictionary<string, string> { { "SingleUserControl$txtQuestion", "会推荐给朋友吗" }, { "btnSave", "保存" } });
                Assert.Contains("alert('保存成功!')", client.Html);
                client.Get(Dir + "QuestionList.aspx?invNo=" + first);
                Assert.Contains("<td>2</td><td>会推荐给朋友吗</td>", client.Html);
                // The text question is listed with hidden cell 2, the type it was saved with,
                // shown as 文本.
                Assert.Contains("<td>您的建议</td><td class=\"hide\">2</td><td>文本</td>", client.Html);
                // The same tempered row pattern finds the checkbox in the row of the extra
                // question.
                string extra = Regex.Match(client.Html, "name=\"(gvQuestionList\\$ctl\\d+\\$chkSingleSelect)\"(?:(?!</tr>).)*>多余的问题<", RegexOptions.Singleline).Groups[1].Value;
                client.Post(new Dictionary<string, string> { { extra, "on" }, { "btnDelete", "删除" } });
                Assert.Contains("alert('更新成功');", client.Html);
                Assert.DoesNotContain("多余的问题", client.Html);
                // Finishing writes the questionnaire's page as its number plus .html under
                // web/CustomerServiceCenter/Files in the site root, which is checked on disk.
                client.Post(new Dictionary<string, string> { { "btnFinish", "完成" } });
                Assert.True(File.Exists(Path.Combine(SiteFixture.Root, "web", "CustomerServiceCenter", "Files", first + ".html")));

                Search(client, word);
                // The finished row reads number, name, state 完成, type, then the start and end
                // dates. The draft still reads 未发布.
                Assert.Matches(">" + first + "</a>\\s*</td><td>" + word + "甲</td><td>完成</td><td>客户满意度调查</td><td>2026-01-01</td><td>2026-12-31</td>", client.Html);
                Assert.Matches(">" + second + "</a>\\s*</td><td>" + word + "乙</td><td>未发布</td><td>市场调查</td>", client.Html);
                Assert.Contains("Investigate.aspx&amp;invNo=" + second, client.Html);
                // A finished one is reviewed from its saved page, a draft from a fresh preview.
                Assert.Contains("Review.aspx&amp;status=off&amp;invNo=" + first, client.Html);
                Assert.Contains("Review.aspx&amp;status=on&amp;invNo=" + second, client.Html);

                string box = Regex.Match(client.Html, "name=\"(gvResult\\$ctl\\d+\\$chkSingleSelect)\"(?:(?!</tr>).)*>" + second + "<", RegexOptions.Singleline).Groups[1].Value;
                // Only the draft is ticked, so the finished one stays listed.
                client.Post(new Dictionary<string, string> { { box, "on" }, { "btnDelete", "删除" } });
                Assert.Contains("alert('更新成功');", client.Html);
                Assert.DoesNotContain(second, client.Html);
                Assert.Contains(first, client.Html);

                // The finished one's review shows the saved page with the customer header.
                client.Get(Dir + "Review.aspx?status=off&invNo=" + first);
                // The review page loads the customer header and the saved page. That page is
                // fetched to check that it posts its answers to Result.aspx for this number.
                Assert.Contains("ShowReviewHead('ReviewHead.aspx');Navigation('../Files/" + first + ".html')", client.Html);
                client.Get("CustomerServiceCenter/Files/" + first + ".html");
                Assert.Contains("action='../Questionnaire/Result.aspx?invNo=" + first + "'", client.Html);
                Assert.Contains("服务满意吗", client.Html);
            }
        }

        [Fact]
        public void AQuestionnaireWithoutQuestionsCannotBeFinishedAndAFinishedOneNotChanged()
        {
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                string no = Create(client, "空问卷");
                // A draft is reviewed from a fresh page.
                client.Get(Dir + "Review.aspx?status=on&invNo=" + no);
                Assert.Contains("Navigation('../Files/" + no + ".html')", client.Html);
                client.Get(Dir + "Question.aspx?invNo=" + no);
                client.Get(Dir + "QuestionList.aspx?invNo=" + no);
                // With no question, the finish button is rendered disabled while the new button is
                // not.
                Assert.Matches("name=\"btnFinish\"[^>]*disabled", client.Html);
                Assert.DoesNotMatch("name=\"btnCreate\"[^>]*disabled", client.Html);

                AddChoice(client, no, "满意吗", "是", "否");
                client.Get(Dir + "QuestionList.aspx?invNo=" + no);
                client.Post(new Dictionary<string, string> { { "btnFinish", "完成" } });
                client.Get(Dir + "Question.aspx?invNo=" + no);
                Assert.Contains("<span id=\"lblState\">完成</span>", client.Html);
                client.Get(Dir + "QuestionList.aspx?invNo=" + no);
                // Once the questionnaire is finished, both the new and delete buttons are rendered
                // disabled.
                Assert.Matches("name=\"btnCreate\"[^>]*disabled", client.Html);
                Assert.Matches("name=\"btnDelete\"[^>]*disabled", client.Html);
            }
        }

        [Fact]
        public void TextsWithAngleBracketsShowAsWrittenOnTheQuestionnairesPages()
        {
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                // The name, the question and an option all carry angle brackets. Both the label
                // and the saved page must show them encoded, so the option's <b> appears as text,
                // not markup.
                string no = Create(client, "<CRM> 版本问卷");
                AddChoice(client, no, "<CRM> 好用吗", "<b>好用</b>", "不好用");
                client.Get(Dir + "Question.aspx?invNo=" + no);
                Assert.Contains("<span id=\"lblName\">&lt;CRM&gt; 版本问卷</span>", client.Html);
                client.Get(Dir + "QuestionList.aspx?invNo=" + no);
                client.Post(new Dictionary<string, string> { { "btnFinish", "完成" } });
                client.Get("CustomerServiceCenter/Files/" + no + ".html");
                Assert.Contains("&lt;CRM&gt; 版本问卷", client.Html);
                Assert.Contains("&lt;CRM&gt; 好用吗", client.Html);
                Assert.Contains("&lt;b&gt;好用&lt;/b&gt;", client.Html);
            }
        }

        [Fact]
        public void AQuestionNeedsItsTextAndAChoiceTwoOptionsNoneEmpty()
        {
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                client.Get(Dir + "Question.aspx?invNo=" + Create(client, "选项问卷"));
                client.Get(Dir + "AddQuestion.aspx?quesNo=0&type=-1");
                // Only one option is added, so saving the question is refused for having fewer
                // than two options.
                AddOption(client, "是");
                client.Post(new Dictionary<string, string> { { "SingleUserControl$txtQuestion", "满意吗" }, { "btnSave", "保存" } });
                Assert.Contains("alert('选择题选项不能少于两项')", client.Html);
                // A blank option is refused on its own save, before any question save.
                AddOption(client, " ");
                Assert.Contains("alert('输入不能为空！')", client.Html);
                // Switching to the text type and saving with an empty text is refused as well.
                client.Post(new Dictionary<string, string> { { "__EVENTTARGET", "ddlType" }, { "ddlType", "2" } });
                string context = Regex.Match(client.Html, "name=\"([^\"]*txtContext)\"").Groups[1].Value;
                client.Post(new Dictionary<string, string> { { context, "" }, { "ddlType", "2" }, { "btnSave", "保存" } });
                Assert.Contains("alert('请填写问题内容')", client.Html);
            }
        }
    }
}
