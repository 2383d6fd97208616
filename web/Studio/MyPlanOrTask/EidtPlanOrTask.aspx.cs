/*
 * Edits an existing plan or task named by the id query parameter, in a window that closes itself
 * when done. Modify rights are checked on every load. On first load the drop-downs are bound, the
 * stored task and its responsible employees are copied into the controls, and the fields are
 * locked once the status is past not-started. Save rebuilds a MY_TASK row keyed by the same id and
 * a MY_TASK_EMP_REL row, hands both to myTask.Update, and signals the opener through
 * window.returnValue before closing.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.BLL.SystemSetting;
using Lorrolio.CRMS.BLL.Studio;
using Lorrolio.CRMS.Entities.Studio;

public class Studio_MyPlanOrTask_EidtPlanOrTask : PageBase, System.Web.SessionState.IRequiresSessionState
{
    protected TextBox txtTheme;
    protected HtmlInputText txtStartDate;
    protected HtmlInputText txtEndDate;
    protected DropDownList ddlState;
    protected DropDownList ddlPriority;
    protected TextBox txtContent;
    protected ListBox lib_ResponsMen;
    protected TextBox txtMemo;
    protected Button btnSelectmen;
    protected Button btn_DelResponsMen;
    protected HtmlInputText txtResponsMen;
    protected ImageButton ibtnSeletEmp;
    protected HtmlImage imgSelEmp;
    protected HtmlInputHidden inpHidEmpNo;
    protected HtmlInputHidden inpHidEmpName;
    protected Button btnSave;
    protected Button btnCancel;
    protected Label lblMsg;
    protected HtmlForm form1;

    #region 事件处理
    protected void Page_Load(object sender, EventArgs e)
    {
        // Marks the response as already expired so the browser fetches fresh task data each time
        // the window opens.
        Response.Expires = -1;
        this.AuthorizationReview(Function.STUD_MY_PLAN);
        // The first check runs only for a known user and returns after showing a permission
        // message and closing the window. The second check runs for everyone and ends the response
        // with Response.End, which stops the rest of the page from executing.
        if (!String.IsNullOrEmpty(this.User_ID))
        {
            if (!Authorization.Validate(this.User_ID, Function.STUD_MY_PLAN, Operate.MODIFY))
            {
                this.DisplayClientMessageByKey("SYSTEM_PERMISSION_HAVENOT");
                this.Page.RegisterStartupScript("colse", "<script lanuage=javascript>window.close();</script>");
                return;
            }
        }
        if (!Authorization.Validate(this.User_ID, Function.STUD_MY_PLAN, Operate.MODIFY))
        {
            this.DisplayClientMessage(string.Format(GetMessageByKey("STUDIO_NO_AUTH"),"修改"));
            this.Page.RegisterStartupScript("colse", "<script lanuage=javascript>window.close();</script>");
            Response.End();
        }
        if (!this.Page.IsPostBack)
        {
            // With a blank id nothing is bound or loaded, so the drop-downs stay empty.
            if (Request.QueryString["id"].ToString().Trim() != "")
            {
                int planId = int.Parse(Request.QueryString["id"].ToString());
                // Binding must come first, because GetDetailInfo selects the stored status and
                // priority by value in the filled lists.
                ddlBind();
                GetDetailInfo(planId);
            }
        }
        this.btnSave.Attributes["onclick"] = "return CheckForm()";
    }

    #region 获得计划或任务信息
    private void GetDetailInfo(int planId)
    {
        myTask task = new myTask();
        MyTaskData mtdata = new MyTaskData();
        mtdata = task.SearchPlanOrTaskById(planId);
        // Typed properties such as MtTitle are read only when MY_TASK returned a row.
        if (mtdata.Tables["MY_TASK"].Rows.Count > 0)
        {
            this.txtTheme.Text = mtdata.MtTitle.ToString();
            this.txtContent.Text = mtdata.MtContent.ToString();
            // Dates are written as yyyy-MM-dd text for the date inputs.
            this.txtEndDate.Value = mtdata.MtEndDt.ToString("yyyy-MM-dd");
            this.txtMemo.Text = mtdata.MtRemark.ToString();
            this.ddlPriority.Text = mtdata.MtLevelCd.ToString();
            // GetEmpByTaskId returns employee numbers and names separated by a colon, with each
            // part comma-separated. For "E1,E2:NameA,NameB" the text box shows "NameA,NameB" and
            // the list gets E1/NameA and E2/NameB.
            if (task.GetEmpByTaskId(int.Parse(Request.QueryString["id"])).Trim() != "")
            {
                this.txtResponsMen.Value = task.GetEmpByTaskId(int.Parse(Request.QueryString["id"])).Split(':')[1].Trim();
                string strEmpName = task.GetEmpByTaskId(int.Parse(Request.QueryString["id"])).Split(':')[1].Trim();
                string strEmpNo = task.GetEmpByTaskId(int.Parse(Request.QueryString["id"])).Split(':')[0].Trim();
                string[] responsmenArrName = strEmpName.Split(',');
                string[] responsmenArrNo = strEmpNo.Split(',');
                for (int j = 0; j < responsmenArrName.Length; j++)
                {
                    ListItem item = new ListItem();
                    item.Value = responsmenArrNo[j].ToString();
                    item.Text = responsmenArrName[j].ToString();
                    // Empty names, such as the one after a trailing comma, are not added.
                    if (item.Text != "" && item.Text!=null)
                        this.lib_ResponsMen.Items.Add(item);
                }
                // The hidden fields keep the loaded lists, so picker postbacks start from the
                // current responsible employees.
                inpHidEmpNo.Value = strEmpNo;
                inpHidEmpName.Value = strEmpName;
            }
            this.txtStartDate.Value = mtdata.MtBeginDt.ToString("yyyy-MM-dd");
            this.ddlState.Text = mtdata.MtStatusCd.ToString();
        }
        // Any status other than 未开始 (not started) locks the text fields, dates, priority and
        // picker image, while the status drop-down stays enabled.
        if (ddlState.SelectedItem.Text.Trim() != "未开始")
        {
            this.txtTheme.Enabled = false;
            this.txtContent.Enabled = false;
            this.txtEndDate.Disabled = true;
            this.txtMemo.Enabled = false;
            this.ddlPriority.Enabled = false;
            this.txtResponsMen.Disabled = true;
            this.inpHidEmpNo.Disabled = true;
            this.txtStartDate.Disabled = true;
            this.imgSelEmp.Disabled = true;
        }
    }
    #endregion

    #region 修改
    protected void btnSave_Click(object sender, EventArgs e)
    {
        myTask task = new myTask();
        MyTaskData mtdata = new MyTaskData();
        // The task key comes from the query string and is used both for MT_KEY and for the
        // relation row.
        int mtKey = int.Parse(Request.QueryString["id"].ToString());
        string noEmployee = this.UserInfo.EmployeeID;
        DataRow savedRow = mtdata.Tables["MY_TASK"].NewRow();
        string mtMaintBy = "";
        mtMaintBy = this.UserInfo.EmployeeID;
        // The row carries the current employee in the creator, owner and maintainer columns and
        // the current time in both date columns.
        savedRow["MT_CREATE_BY"] = mtMaintBy;
        savedRow["MT_EMP_NO"] = mtMaintBy;
        savedRow["MT_BEGIN_DT"] = this.txtStartDate.Value.ToString();
        savedRow["MT_END_DT"] = this.txtEndDate.Value.Trim();
        savedRow["MT_REMARK"] = UIHelper.CorrectText(this.txtMemo.Text.ToString());
        savedRow["MT_TITLE"] = UIHelper.CorrectText(this.txtTheme.Text.ToString());
        savedRow["MT_STATUS_CD"] = this.ddlState.SelectedValue.ToString();
        savedRow["MT_LEVEL_CD"] = this.ddlPriority.SelectedValue.ToString();
        savedRow["MT_CONTENT"] = UIHelper.CorrectText(this.txtContent.Text.ToString());
        savedRow["MT_CREATE_DT"] = DateTime.Now;
        savedRow["MT_LST_MAINT_BY"] = mtMaintBy;
        savedRow["MT_LST_MAINT_DT"] = DateTime.Now;
        savedRow["MT_KEY"] = Request.QueryString["id"].ToString();
        mtdata.Tables["MY_TASK"].Rows.Add(savedRow);

        MyTaskEmpRelData mtERdata = new MyTaskEmpRelData();
        DataRow saveeaRow = mtERdata.Tables["MY_TASK_EMP_REL"].NewRow();
        string strRM = "";
        if (this.lib_ResponsMen.Items.Count != 0)
        {
            // Employee numbers are each followed by a comma, so E1 and E2 give "E1,E2,"; an empty
            // list saves an empty string.
            for (int i = 0; i < this.lib_ResponsMen.Items.Count; i++)
            {
                strRM = strRM + this.lib_ResponsMen.Items[i].Value + ",";
            }
        }
        saveeaRow["MTER_EMP_NO"] = strRM;
        saveeaRow["MTER_MT_KEY"] = mtKey;
        mtERdata.Tables["MY_TASK_EMP_REL"].Rows.Add(saveeaRow);

        try
        {
            task.Update(mtdata, mtERdata);    
            // Sets window.returnValue to true for the window that opened this one, then shows the
            // success message and queues a script that closes the window.
            this.Page.ClientScript.RegisterClientScriptBlock(typeof(string), "window", "<script lanuguage=javascript> window.returnValue = true;</script>");
            
            this.DisplayClientMessage(string.Format(GetMessageByKey("STUDIO_UPDATE_SUCCESS"), "计划或任务"));

            this.Page.RegisterStartupScript("close", "<script language=javascript>window.close();</script>");
        }
        catch (Exception ex)
        {
            // The failure message is queued before the exception manager decides whether to
            // rethrow.
            this.DisplayClientMessage(string.Format(GetMessageByKey("STUDIO_UPDATE_FAILURE"), "计划或任务"));
            if (ExceptionManager.HandleException(ex, "CRMS"))
                throw;
        }

    }
    #endregion
    #region 下拉框绑定
    private void ddlBind()
    {
        CodeDescription code = new CodeDescription();
        // Data sources are cleared before rebinding; code descriptions here are fetched by type ID
        // only.
        this.ddlState.DataSource = null;
        this.ddlPriority.DataSource = null;
        this.ddlState.DataSource = code.GetCodeDescrByTypeID("STD_FINISH_STAT_CD");
        this.ddlState.DataTextField = "CDE_CODE_DESCR";
        this.ddlState.DataValueField = "CDE_CODE";
        this.ddlState.DataBind();
        this.ddlPriority.DataSource = code.GetCodeDescrByTypeID("STD_PRIORITY");
        this.ddlPriority.DataTextField = "CDE_CODE_DESCR";
        this.ddlPriority.DataValueField = "CDE_CODE";
        this.ddlPriority.DataBind();
    }
    #endregion 
    /// <summary>
    /// Closes the window without saving by queuing a startup script.
    /// </summary>
    protected void btnCancel_Click(object sender, EventArgs e)
    {
        this.Page.RegisterStartupScript("close", "<script language=javascript>window.close();</script>");
    }

    /// <summary>
    /// Pairs picker names with numbers by position and adds each non-empty pair not already listed;
    /// ListItem equality compares both text and value.
    /// </summary>
    protected void ibtnSeletEmp_Click(object sender, ImageClickEventArgs e)
    {
        string empName = this.inpHidEmpName.Value;
        string[] empNameArr = empName.Split(',');
        string empNo = this.inpHidEmpNo.Value;
        string[] empNoArr = empNo.Split(',');
        for (int i = 0; i < empNameArr.Length; i++)
        {
            ListItem item = new ListItem();
            item.Text = empNameArr[i].ToString();
            item.Value = empNoArr[i].ToString();
            if (item.Text != "" && !this.lib_ResponsMen.Items.Contains(item))
            {
                this.lib_ResponsMen.Items.Add(item);
            }
        }
    }

    protected void btn_DelResponsMen_Click(object sender, EventArgs e)
    {
        // Each pass removes the first selected item, so several selected items can go in one
        // click.
        for (int i = 0; i < lib_ResponsMen.Items.Count; i++)
        {
            ListItem listItem = lib_ResponsMen.SelectedItem;
            this.lib_ResponsMen.Items.Remove(listItem);
        }
    }
    #region 责任人--------选择同事按钮

    /// <summary>
    /// Performs the same merge as ibtnSeletEmp_Click, triggered by the select-colleague button.
    /// </summary>
    protected void btnSelectmen_Click(object sender, EventArgs e)
    {
        string empName = this.inpHidEmpName.Value;
        string[] empNameArr = empName.Split(',');
        string empNo = this.inpHidEmpNo.Value;
        string[] empNoArr = empNo.Split(',');
        for (int i = 0; i < empNameArr.Length; i++)
        {
            ListItem item = new ListItem();
            item.Text = empNameArr[i].ToString();
            item.Value = empNoArr[i].ToString();
            if (item.Text != ""&&!this.lib_ResponsMen.Items.Contains(item))
            {
                this.lib_ResponsMen.Items.Add(item);
            }
        }
    }
    #endregion
    #endregion
}
