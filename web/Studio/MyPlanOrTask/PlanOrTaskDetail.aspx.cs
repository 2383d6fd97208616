/*
 * Shows one plan or task read-only: once the user's enquiry right on the plan function is
 * confirmed, the record named by the query-string id is read through myTask and its fields fill
 * the labels and table cells. Priority and state codes become display names through GetNameByCode.
 * Without the right, a message is shown, a script closes the window, and nothing is loaded.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.BLL.Studio;
using Lorrolio.CRMS.Entities.Studio;

/// <summary>
///Studio_MyPlanOrTask_PlanOrTaskDetail 的摘要说明

/// </summary>
public class Studio_MyPlanOrTask_PlanOrTaskDetail : PageBase, System.Web.SessionState.IRequiresSessionState
{
    protected Label lblTheme;
    protected Label lblStartDate;
    protected Label lblEndDate;
    protected Label lblState;
    protected Label lblPriority;
    protected HtmlTableCell tdContent;
    protected HtmlTableCell tdMemo;
    protected Label lblResponseMen;
    protected HtmlForm form1;
    
    #region 事件处理
    protected void Page_Load(object sender, EventArgs e)
    {
        // -1 marks the response as already expired, so the browser fetches fresh data on each
        // visit.
        Response.Expires = -1;
        this.AuthorizationReview(Function.STUD_MY_PLAN);
        if (!Authorization.Validate(this.User_ID,Function.STUD_MY_PLAN,Operate.ENQUIRY))
        {
            this.DisplayClientMessageByKey("SYSTEM_PERMISSION_HAVENOT");
            this.Page.RegisterStartupScript("colse", "<script lanuage=javascript>window.close();</script>");
            return;
        }
        // The id must be present and numeric, or an exception is thrown before any lookup.
        int planId = int.Parse(Request.QueryString["id"].ToString());
        GetDetailInfo(planId);
    }
    #region 获得计划或任务信息
    private void GetDetailInfo(int planId)
    {
        myTask task = new myTask();
        MyTaskData mtdata = new MyTaskData();
        
        mtdata = task.SearchPlanOrTaskById(planId);
     
        // Fields are filled only when the MY_TASK table holds a row; otherwise the controls keep
        // their markup defaults.
        if (mtdata.Tables["MY_TASK"].Rows.Count > 0)
        {
            this.lblTheme.Text = HttpUtility.HtmlEncode(mtdata.MtTitle.ToString());
            // InnerText encodes the content itself, so no HtmlEncode call is needed here.
            this.tdContent.InnerText = mtdata.MtContent.ToString();
            this.lblEndDate.Text = mtdata.MtEndDt.ToShortDateString();
            // An empty or whitespace-only remark puts a non-breaking space in the cell instead.
            if (mtdata.MtRemark.Trim() != "")
                this.tdMemo.InnerText = mtdata.MtRemark.ToString();
            else
                this.tdMemo.InnerHtml = "&nbsp;";
            this.lblPriority.Text = GetNameByCode(mtdata.MtLevelCd.ToString(), "prior");
            this.lblStartDate.Text = mtdata.MtBeginDt.ToShortDateString();
            this.lblState.Text = GetNameByCode(mtdata.MtStatusCd.ToString(), "state");
            // The value is read as two colon-separated parts, and only the trimmed text after the
            // first colon is shown, e.g. "x: Ops" gives "Ops".
            if (task.GetEmpByTaskId (planId) != "")
                this.lblResponseMen.Text = HttpUtility.HtmlEncode(task.GetEmpByTaskId(planId).Split(':')[1].Trim());
            else
                this.lblResponseMen.Text = "&nbsp;";
        }

        
    }
    #endregion
    /// <summary>
    /// flagStr picks the code kind; GetDetailInfo passes "prior" for priority and "state" for
    /// status.
    /// </summary>
    protected string GetNameByCode(string codeId,string flagStr)
    {
        myTask task = new myTask();
        return task.GetNameByCode(codeId,flagStr);
    }

    /// <summary>
    /// Passes the call to a new myTask instance and returns its result unchanged.
    /// </summary>
    protected string TaskComeFrom(int taskId, string userId)
    {
        myTask task = new myTask();
        return task.TaskComeFrom(taskId, userId);
    }

    #endregion

}
