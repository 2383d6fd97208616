using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Lorrolio.CRMS.BLL.CustomerServiceCenter;
using Lorrolio.CRMS.Tests.CustomerResource;
using Xunit;

namespace Lorrolio.CRMS.Tests.CustomerServiceCenter
{
    /// <summary>
    /// Result: a finished questionnaire answered for a customer chosen on the review's head
    /// (ReviewHead opens the customer search, CustomerGeneral?SearchType=search), its saved page
    /// posted to Result, the answers counted by the analysis; a customer answers once.
    /// </summary>
    [Collection("site")]
    public class QuestionnaireAnswerTests
    {
        private const string Dir = "CustomerServiceCenter/Questionnaire/";
        private readonly SiteFixture site;

        public QuestionnaireAnswerTests(SiteFixture site)
        {
            this.site = site;
        }

        /// <summary>The customer picked in the search dialog by a click on his name.</summary>
        internal static void Choose(WebFormsClient client, string name)
        {
            client.Get(Dir + "ReviewHead.aspx");
            Assert.Contains("CustomerGeneral.aspx&amp;SearchType=search", client.Html);
            client.Get(CustomerSearchTests.Page + "?SearchType=search");
            CustomerSearchTests.Search(client, name);
            string link = Regex.Match(client.Html, "__doPostBack\\(&#39;([^&]*lbtnCustomerName)&#39;,&#39;&#39;\\)\">" + name + "<").Groups[1].Value;
            client.Post(new Dictionary<string, string> { { "__EVENTTARGET", link }, { "__EVENTARGUMENT", "" } });
            Assert.Contains("window.close();", client.Html);
        }

        /// <summary>The questionnaire's saved page posted with this answer.</summary>
        internal static void Answer(WebFormsClient client, string inv, short question, string value)
        {
            client.Get("CustomerServiceCenter/Files/" + inv + ".html");
            // The generated page quotes its form's action with single quotes, which the client's
            // form reader does not take: give it the same action in double quotes.
            typeof(WebFormsClient).GetProperty("Html").SetValue(client, client.Html.Replace(
                "action='../Questionnaire/Result.aspx?invNo=" + inv + "'", "action=\"../Questionnaire/Result.aspx?invNo=" + inv + "\""));
            client.Post(new Dictionary<string, string> { { question.ToString(), value } });
        }

        [Fact]
        public void ChosenCustomersAnswerOnceAndTheirAnswersAreCounted()
        {
            string word = "答" + Guid.NewGuid().ToString("N").Substring(0, 6);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                client.Get(Dir + "Investigate.aspx");
                string inv = Regex.Match(client.Html, "<span id=\"lblNo\">([^<]*)</span>").Groups[1].Value;
                client.Post(new Dictionary<string, string> { { "txtName", word }, { "ddlType", "2" }, { "txtStartDate", "2026-01-01" },
                    { "txtEndDate", "2026-12-31" }, { "btnSave", "保存" } });
                QuestionnaireTests.AddChoice(client, inv, "服务满意吗", "满意", "不满意");
                short qid = short.Parse(new QuestionnaireLogic().GetQuestionsOfInvNo(inv).Rows[0]["INV_QUST_ID"].ToString());
                client.Get(Dir + "QuestionList.aspx?invNo=" + inv);
                client.Post(new Dictionary<string, string> { { "btnFinish", "完成" } });
                CreateCustomerTests.NewCustomer(client, word + "甲", "0755-91");
                CreateCustomerTests.NewCustomer(client, word + "乙", "0755-92");

                Choose(client, word + "甲");
                Assert.Contains("onclick='ValidateMustFill(\"" + qid + ",\")'", client.Get("CustomerServiceCenter/Files/" + inv + ".html"));
                Assert.Contains("document.forms[0].submit();", client.Get("Javascripts/DevJsFunction.js"));   // once the must-fill questions are answered
                Answer(client, inv, qid, "1");
                Assert.DoesNotContain("该客户已经答过问卷", client.Html);
                // The chosen customer is cleared once he has answered: a second post records nothing.
                Answer(client, inv, qid, "2");
                Choose(client, word + "乙");
                Answer(client, inv, qid, "2");

                client.Get(Dir + "ReSearchAnalyse.aspx?invNo=" + inv);
                Assert.Contains("参与调查的客户数量: <font size =4px,color=red > 2</font>", client.Html);
                Assert.Contains("A. 满意: 1 (50%)", client.Html);
                Assert.Contains("B. 不满意: 1 (50%)", client.Html);

                Choose(client, word + "甲");
                Answer(client, inv, qid, "2");
                Assert.Contains("<span id=\"lblMessage\">该客户已经答过问卷</span>", client.Html);
                client.Get(Dir + "ReSearchAnalyse.aspx?invNo=" + inv);
                Assert.Contains("A. 满意: 1 (50%)", client.Html);
            }
        }
    }
}
