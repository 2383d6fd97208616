/*
 * Edits one free-text questionnaire question. SetValue stores the question's identifying fields in
 * view state and fills the text boxes. GetQuestion then builds a new question from those stored
 * ids plus the edited text, required flag and sequence. Validate checks the same sequence parse
 * that GetQuestion performs, so it belongs before GetQuestion.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.BLL.CustomerServiceCenter;

[ViewStateModeById]
public partial class CustomerServiceCenter_Usercontrols_TextQuestion : UserControlBase,IQuestionnaire
{
    QuestionnaireLogic logic = new QuestionnaireLogic();

    protected void Page_Load(object sender, EventArgs e)
    {

    }

    #region IQuestionnaire 成员

    /// <summary>
    /// CurrentQuestion must already hold a question, for example from SetValue, because its ids are
    /// read without a null check.
    /// </summary>
    public Question GetQuestion()
    {
        TextQuestion question = new TextQuestion();
        question.InvId = CurrentQuestion.InvId;
        question.InvQustId = CurrentQuestion.InvQustId;
        question.InvQustText = Method.FilterDisplayMsgChar(txtContext.Text);
        question.InvQustTypeCd = (short)QuestionType.Text;
        // "1" in the radio list means the answer is required.
        question.InvQustMust = (radlYesNo.SelectedValue == "1");
        question.CompanyNo = "0000";
        // Throws for non-numeric or out-of-range input such as "40000".
        question.InvQuesSeq = short.Parse(txtNo.Text);

        return question;
    }

    /// <summary>
    /// Kept in view state so the ids survive the postbacks between SetValue and GetQuestion.
    /// </summary>
    public TextQuestion CurrentQuestion
    {
        get
        {
            if (ViewState["TextQuestion"] != null)
                return (ViewState["TextQuestion"] as TextQuestion);
            else
                return null;
        }
        set
        {
            ViewState["TextQuestion"] = value;
        }
    }

    public QuestionType GetQuestionType()
    {
        return QuestionType.Text;
    }

    public void SetValue(Question ques)
    {
        TextQuestion question = new TextQuestion();
        question.InvId = ques.InvId;
        question.InvQustId = ques.InvQustId;
        question.InvQustTypeCd = ques.InvQustTypeCd;
        question.InvQuesSeq = ques.InvQuesSeq;
        question.InvQustMust = ques.InvQustMust;
        question.CompanyNo = ques.CompanyNo;
        CurrentQuestion = question;

        txtNo.Text = ques.InvQuesSeq.ToString();
        txtContext.Text = ques.InvQustText;
        radlYesNo.SelectedValue = ques.InvQustMust ? "1" : "0";
    }

    /// <summary>
    /// Returns an empty string when the input is valid. The sequence is checked first, so "abc"
    /// with empty content gives the number message.
    /// </summary>
    public string Validate()
    {
        try 
        {
            short s = short.Parse(txtNo.Text);
            if (txtContext.Text == "")
            {
                return "请填写问题内容";
            }

            return "";
        }
        catch
        {
            return "序号必须是数字";
        }
    }

    /// <summary>
    /// Resets the required choice to "1" but leaves CurrentQuestion unchanged.
    /// </summary>
    public void ClearContext()
    {
        txtNo.Text = "";
        txtContext.Text = "";
        radlYesNo.SelectedValue = "1";
    }
    #endregion
}
