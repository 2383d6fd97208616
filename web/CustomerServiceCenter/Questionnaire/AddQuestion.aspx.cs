/*
 * Edits one question of the questionnaire held in session under "Questionnaire", using a user
 * control chosen by the question type. Page_Load runs on every request: it reads quesNo, loads the
 * matching control into the placeholder and keeps it in uc. On first load it fills that control
 * through ddlType_SelectedIndexChanged, with either the stored question or a blank one from
 * InitQuestionData. btnSave_Click then works with the same control through IQuestionnaire to
 * validate, extract and save the question, and afterwards asks the client to refresh the question
 * list.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Lorrolio.CRMS.BLL.CustomerServiceCenter;
using Lorrolio.CRMS.Common;

public partial class CustomerServiceCenter_Questionnaire_AddQuestion : PageBase
{
    QuestionnaireLogic logic = new QuestionnaireLogic();
    private UserControl uc;
    /// <summary>
    /// Zero means a new question; any other value is the number of the question being edited.
    /// </summary>
    private short quesNo;

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!Page.IsPostBack)
        {
            UIHelper.BindCodesToDdl(ddlType, "INV_QUST_TYPE_CD", false);
            // Any value other than "-1", including a missing parameter, fixes the question type
            // and locks the dropdown.
            if (Request.QueryString["type"] != "-1")
            {
                ddlType.SelectedValue = Request.QueryString["type"];
                ddlType.Enabled = false;
            }
            Questionnaire invInfo = SessionState["Questionnaire"] as Questionnaire;
            // When the session questionnaire's state code is 1, the page still opens but Save is
            // disabled.
            if (invInfo.InvStateCd == 1)
            {
                btnSave.Enabled = false;
            }
        }
        // Re-read on every request because page fields do not survive a postback; Int16.Parse
        // throws if quesNo is missing or not numeric.
        quesNo = Int16.Parse(Request.QueryString["quesNo"]);
        // The dropdown value is a numeric code (InitQuestionData converts it to Int16), which
        // Enum.Parse maps to the QuestionType member with that value.
        QuestionType type = (QuestionType)Enum.Parse(typeof(QuestionType), ddlType.SelectedValue);
        // The control must be re-created on every request, before postback events run, so posted
        // values reach it and uc is set when btnSave_Click uses it.
        switch (type)
        {
            case QuestionType.多选:
                uc = (UserControl)Page.LoadControl("~/CustomerServiceCenter/Usercontrols/MultiQuestion.ascx");
                uc.ID = "MultiUserControl";
                plhUserControl.Controls.Add(uc);
                break;
            case QuestionType.单选:
                // Single choice reuses the multi-choice control; only the control ID differs.
                uc = (UserControl)Page.LoadControl("~/CustomerServiceCenter/Usercontrols/MultiQuestion.ascx");
                uc.ID = "SingleUserControl";
                plhUserControl.Controls.Add(uc);
                if (!Page.IsPostBack)
                {
                    ddlType_SelectedIndexChanged(null, null);
                }
                break;
            case QuestionType.文本:
                uc = (UserControl)Page.LoadControl("~/CustomerServiceCenter/Usercontrols/TextQuestion.ascx");
                plhUserControl.Controls.Add(uc);
                break;
        }
        // When editing, or when adding a question of any type other than single choice, the control
        // is filled once, on first load only, so that postbacks keep the user's edits.
        if (!Page.IsPostBack && (quesNo != 0 || type != QuestionType.单选))
        {
            ddlType_SelectedIndexChanged(null, null);
        }
    }
    protected void ddlType_SelectedIndexChanged(object sender, EventArgs e)
    {
        Question question = null;
        if (quesNo != 0)
        {
            question = logic.GetQuestionInfo(quesNo);
        }
        else
        {
            question = InitQuestionData();
        }
        IQuestionnaire que = uc as IQuestionnaire;
        que.SetValue(question);

    }
    /// <summary>
    /// 保存问题选项
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        // The type comes from the control rather than from the dropdown.
        IQuestionnaire que = (IQuestionnaire)uc;
        switch (que.GetQuestionType())
        {
            case QuestionType.单选:
            case QuestionType.多选:
                string msg = que.Validate();
                if (msg == "")
                {
                    MultiQuestion multiQue = que.GetQuestion() as MultiQuestion;
                    if (logic.SaveMultiOrSingleQuestion(multiQue))
                    {
                        // After a new question is saved, the control is emptied and refilled with
                        // fresh defaults so the next question can be typed; an edited question
                        // stays on screen.
                        if (quesNo == 0)
                        {
                            que.ClearContext();
                            que.SetValue(InitQuestionData());
                        }
                        DisplayClientMessage("保存成功!");
                    }
                    else
                    {
                        DisplayClientMessage("保存失败!");
                    }
                }
                else
                {
                    DisplayClientMessage(msg);
                }
                break;
            case QuestionType.文本:
                string msg2 = que.Validate();
                if (msg2 == "")
                {
                    TextQuestion textQue = que.GetQuestion() as TextQuestion;
                    if (logic.SaveTextQuestion(textQue))
                    {
                        if (quesNo == 0)
                        {
                            que.ClearContext();
                            que.SetValue(InitQuestionData());
                        }
                        DisplayClientMessage("保存成功!");
                    }
                    else
                    {
                        DisplayClientMessage("保存失败!");
                    }
                }
                else
                {
                    DisplayClientMessage(msg2);
                }
                break;
        }
        // Runs after every save attempt, including failed validation, so the list for this
        // questionnaire is refreshed in each case.
        Questionnaire invInfo = SessionState["Questionnaire"] as Questionnaire;
        ExecuteClientFunction("RefreshList('" + invInfo.InvId + "')");
    }
    /// <summary>
    /// 初始化用户控件中的问题对象
    /// </summary>
    private Question InitQuestionData()
    {
        Question question = new Question();
        Questionnaire invInfo = SessionState["Questionnaire"] as Questionnaire;

        question.InvId = invInfo.InvId;
        question.InvQustTypeCd = Convert.ToInt16(ddlType.SelectedValue);
        // GetMaxSeq is asked again each time a blank question is prepared, so the sequence is
        // recomputed after every save of a new question; required defaults to true and company to
        // "0000".
        question.InvQuesSeq = logic.GetMaxSeq(invInfo.InvId);
        question.InvQustMust = true;
        question.CompanyNo = "0000";
        return question;
    }
}
