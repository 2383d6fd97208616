/*
 * Shows and edits the question list of one questionnaire. The questionnaire number is taken from
 * the invNo query string on first load and kept in ViewState through InvNo. A questionnaire object
 * held in SessionState under "Questionnaire" decides whether creating, deleting and finishing are
 * allowed. InvStateCd is read from it without a null check, so that entry must be set before the
 * page opens. Finishing updates the questionnaire state, reloads its full content, passes it to
 * CreateHtml and then refreshes the opener page.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Lorrolio.CRMS.BLL.CustomerServiceCenter;
using Lorrolio.CRMS.Common;

public partial class CustomerServiceCenter_Questionnaire_QuestionList : PageBase
{
    QuestionnaireLogic logic = new QuestionnaireLogic();
    public string InvNo
    {
        // Returns an empty string, not null, when no number has been stored yet.
        get
        {
            if (this.ViewState["InvNo"] != null)
            {
                return this.ViewState["InvNo"].ToString();
            }
            else
            {
                return "";
            }
        }
        set { this.ViewState["InvNo"] = value; }
    }

    protected void Page_Load(object sender, EventArgs e)
    {

        if (!Page.IsPostBack)
        {
            this.InvNo = Request.QueryString["invNo"];

            gvQuestionList.DataSource = logic.GetQuestionsOfInvNo(InvNo);
            gvQuestionList.DataBind();
            Lorrolio.CRMS.Common.Questionnaire quest = this.SessionState["Questionnaire"] as Lorrolio.CRMS.Common.Questionnaire;
            if (quest.InvStateCd == 1)
            {
                btnCreate.Enabled = false;
                btnDelete.Enabled = false;
                btnFinish.Enabled = false;
            }

        }
        // This check also runs on postbacks, against the grid restored from ViewState, so an empty
        // list always leaves Finish disabled.
        if (gvQuestionList.Rows.Count == 0)
        {
            btnFinish.Enabled = false;
        }
    }
    protected void btnCreate_Click(object sender, EventArgs e)
    {
        this.ExecuteClientFunction("Navigation('0','-1')");
    }
    protected void gvQuestionList_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            // Clicking the second cell calls the client Navigation function with the values in
            // cells 2 and 5; the create button passes '0' and '-1' instead.
            e.Row.Cells[1].Attributes.Add("onclick", "Navigation('" + e.Row.Cells[2].Text + "','" + e.Row.Cells[5].Text+"')");
            //显示的问题太长,这里只截取部分.
            if (e.Row.Cells[4].Text.Length > 10)
                e.Row.Cells[4].Text = e.Row.Cells[4].Text.Substring(0, 10)+"...";
        }
    }
    protected void btnDelete_Click(object sender, EventArgs e)
    {
       string ques = "";
       CheckBox chbx;
       foreach (GridViewRow gvr in gvQuestionList.Rows)
       {
           chbx = (CheckBox)gvr.Cells[0].FindControl("chkSingleSelect");
           if (chbx.Checked)
           {
               // Each checked question id is quoted with its inner quotes doubled, and the closing
               // empty pair absorbs the last comma. Two picks give 'a','b','' and no pick gives
               // just ''.
               ques=ques+"'"+gvr.Cells[2].Text.Replace("'", "''")+"',";
           }
       }
       ques += "''";
       if (logic.DeleteQuestion(ques))
       {
           this.DisplayClientMessageByKey("COMMON_MESSAGE_UPDATE");
           gvQuestionList.DataSource = logic.GetQuestionsOfInvNo(InvNo);
           gvQuestionList.DataBind();
       }
       else
           this.DisplayClientMessageByKey("COMMON_MESSAGE_UPDATE_FAILED");
       if (gvQuestionList.Rows.Count == 0)
       {
           btnFinish.Enabled = false;
       }
    }
    protected void btnFinish_Click(object sender, EventArgs e)
    {
        logic.UpdateInvState(InvNo);
        Lorrolio.CRMS.Common.Questionnaire quest = logic.GetAllInfoOfInvByInvNo(InvNo);
        CreateHtml html = new CreateHtml();
        html.PopulateHtml(quest);
        RefreshParentPage();
    }

}
