/*
 * Lists the current employee's plans or tasks in a paged grid, filtered by title, a chosen
 * employee, a state and a start-date range, and lets permitted users search, clear the filters and
 * delete. Page_Load checks the PlanOrTask rights and records a denied Update right in view state.
 * It then fills the state list and does the first bind. Every later refresh goes through
 * gvPlanOrTaskBind, which reads the filter controls, loads the MY_TASK table through myTask and
 * then calls isUseContr to lock rows the user may not touch. Deleting re-checks the right, deletes
 * each checked row by its id, reports the counts and rebinds.
 */
#pragma warning disable 1591

using System;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lorrolio.CRMS.BLL.Studio;
using Lorrolio.CRMS.BLL.SystemSetting;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities.Studio;

/// <summary>
/// PlanOrTaskGeneral 的类。
/// </summary>
public class PlanOrTaskGeneral : PageBase, System.Web.SessionState.IRequiresSessionState {
    public PlanOrTaskGeneral() {
    }
    
    protected System.Web.Profile.DefaultProfile Profile {
        get {
            return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
        }
    }
    
    /// <summary>
    /// ApplicationInstance 属性。
    /// </summary>
    /// <remarks>
    /// 自动生成。
    /// </remarks>
    protected ASP.Global ApplicationInstance {
        get {
            return ((ASP.Global)(this.Context.ApplicationInstance));
        }
    }
    
    /// <summary>
    /// ddlState 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段定义。
    /// </remarks>
    protected global::System.Web.UI.WebControls.DropDownList ddlState;
    
    /// <summary>
    /// txtTitle 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段定义。
    /// </remarks>
    protected global::System.Web.UI.WebControls.TextBox txtTitle;
    
    /// <summary>
    /// txtCreator 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段定义。
    /// </remarks>
    protected global::System.Web.UI.HtmlControls.HtmlInputText txtCreator;
    
    /// <summary>
    /// imgSelectEmployee 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段定义。
    /// </remarks>
    protected global::System.Web.UI.WebControls.ImageButton imgSelectEmployee;
    
    /// <summary>
    /// iptHidEmpNo 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段定义。
    /// </remarks>
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden iptHidEmpNo;
    
    /// <summary>
    /// iptStartDate1 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段定义。
    /// </remarks>
    protected global::System.Web.UI.HtmlControls.HtmlInputText iptStartDate1;
    
    /// <summary>
    /// iptStartDate2 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段定义。
    /// </remarks>
    protected global::System.Web.UI.HtmlControls.HtmlInputText iptStartDate2;
    
    /// <summary>
    /// btnSearch 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段定义。
    /// </remarks>
    protected global::System.Web.UI.WebControls.Button btnSearch;
    
    /// <summary>
    /// btnCancel 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段定义。
    /// </remarks>
    protected global::System.Web.UI.WebControls.Button btnCancel;
    
    /// <summary>
    /// gvPlanOrTask 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段定义。
    /// </remarks>
    protected global::System.Web.UI.WebControls.GridView gvPlanOrTask;
    
    /// <summary>
    /// AspNetPager1 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段定义。
    /// </remarks>
    protected global::ValraLix.AspNetPager AspNetPager1;
    
    /// <summary>
    /// btnAdd 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段定义。
    /// </remarks>
    protected global::System.Web.UI.WebControls.Button btnAdd;
    
    /// <summary>
    /// btnDel 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段定义。
    /// </remarks>
    protected global::System.Web.UI.WebControls.Button btnDel;
    
    /// <summary>
    /// form1 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段定义。
    /// </remarks>
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    
    /// <summary>
    /// Holds the table from the latest bind on this request only, because a new page instance is
    /// built for every request.
    /// </summary>
    private DataTable dataSource;
    
    protected void Page_Load(object sender, EventArgs e) {
        base.AuthorizationReview(Function.PlanOrTask);
        btnDel.Attributes["onclick"] = "return confirm('确认要删除吗?');";
        // First-load setup runs only when the user has an employee id, so without one the state
        // list and grid stay empty.
        if (!this.Page.IsPostBack && !string.IsNullOrEmpty(base.UserInfo.EmployeeID) && base.UserInfo.EmployeeID != "") {
            if (!Authorization.Validate(base.User_ID, Function.PlanOrTask, Operate.Update)) {
                // Stored in view state so it survives postbacks, where isUseContr reads it on
                // every rebind to disable edit buttons.
                this.ViewState["Update"] = "false";
            }
            if (!Authorization.Validate(base.User_ID, Function.PlanOrTask, Operate.Query)) {
                base.DisplayClientMessageByKey("SYSTEM_PERMISSION_HAVENOT");
                btnSearch.Enabled = false;
                // Returning here skips InitPage and the bind, so the grid stays empty and
                // searching is disabled.
                return;
            }
            // InitPage must run before the bind, since the bind parses ddlState.SelectedValue,
            // which is empty on an unfilled list and would fail int.Parse.
            InitPage();
            gvPlanOrTaskBind();
            if (!Authorization.Validate(base.User_ID, Function.PlanOrTask, Operate.Add)) {
                btnAdd.Enabled = false;
            }
            if (!Authorization.Validate(base.User_ID, Function.PlanOrTask, Operate.Delete)) {
                btnDel.Enabled = false;
            }
        }
    }
    
    private void InitPage() {
        CodeDescription codeDescription = new CodeDescription();
        ddlState.DataSource = codeDescription.GetCodeDescrByTypeID("STD_FINISH_STAT_CD", MutiLanguageHelper.GetCurrentLangID());
        ddlState.DataTextField = "CDE_CODE_DESCR";
        ddlState.DataValueField = "CDE_CODE";
        ddlState.DataBind();
        // Appends a blank item with value -1 and selects it, so the first bind filters with state
        // -1 until the user picks a code.
        ddlState.Items.Add(new ListItem("", "-1"));
        ddlState.Items[ddlState.Items.Count - 1].Selected = true;
        PageBase.ShowModalDialog(imgSelectEmployee, "", "SystemSetting/EmployeeSelect.aspx?SearchType=search", 800, 600, true);
    }
    
    /// <summary>
    /// Does nothing without an employee id. The creator argument is always passed as an empty
    /// string, and the employee filter instead comes from the hidden iptHidEmpNo value.
    /// </summary>
    public void gvPlanOrTaskBind() {
        if (!string.IsNullOrEmpty(base.UserInfo.EmployeeID)) {
            string userId = base.UserInfo.EmployeeID;
            string title = UIHelper.CorrectText(txtTitle.Text.Trim());
            string creator = "";
            string empNo = iptHidEmpNo.Value.Trim();
            int state = int.Parse(ddlState.SelectedValue.Trim());
            string startDate1 = iptStartDate1.Value.Trim();
            string startDate2 = iptStartDate2.Value.Trim();
            myTask task = new myTask();
            MyTaskData taskData = new MyTaskData();
            task.GetListByUserId(userId, title, creator, empNo, state, startDate1, startDate2, taskData);
            if (taskData != null) {
                dataSource = taskData.Tables["MY_TASK"];
                gvPlanOrTask.DataSource = dataSource;
                gvPlanOrTask.DataBind();
                AspNetPager1.PageSize = AspNetPager1.PageSize;
                AspNetPager1.RecordCount = dataSource.Rows.Count;
                // The message template gets the total row count as its first argument and the
                // pager's page count as its second.
                AspNetPager1.CustomInfoText = string.Format(base.GetMessageByKey("COMMON_PAGE_CUSTOMER_TEXT"), dataSource.Rows.Count.ToString(), AspNetPager1.PageCount.ToString());
                AspNetPager1.DataBind();
                // Must follow DataBind, because it walks the grid rows that DataBind just created.
                isUseContr();
            }
        }
    }
    
    /// <summary>
    /// Reads each row's task id from the edit button's CommandName and reloads that task, which
    /// means one lookup per grid row and a lookup that must return at least one row. It then locks
    /// the row unless the current employee is both creator and last maintainer.
    /// </summary>
    private void isUseContr() {
        myTask task = new myTask();
        foreach (GridViewRow row in gvPlanOrTask.Rows) {
            ImageButton ibtnEdit = (ImageButton)row.FindControl("ibtnEdit");
            int id = int.Parse(((ImageButton)row.FindControl("ibtnEdit")).CommandName.ToString());
            DataRow taskRow = task.SearchPlanOrTaskById(id).Tables["MY_TASK"].Rows[0];
            // Example: a task created by A and last maintained by B is locked even for A, because
            // A differs from B.
            if (base.UserInfo.EmployeeID != taskRow["MT_CREATE_BY"].ToString() || base.UserInfo.EmployeeID != taskRow["MT_LST_MAINT_BY"].ToString()) {
                CheckBox chkSelect = (CheckBox)row.FindControl("chkSelect");
                if (!chkSelect.Equals(null)) {
                    chkSelect.Enabled = false;
                    chkSelect.Checked = false;
                }
                if (!ibtnEdit.Equals(null)) {
                    ibtnEdit.AlternateText = "不可编辑";
                    ibtnEdit.Enabled = false;
                    ibtnEdit.ImageUrl = "~/Images/disedit.png";
                }
            } else if (!ibtnEdit.Equals(null)) {
                // Even rows the user owns lose editing when the Update right was denied on first
                // load.
                if (this.ViewState["Update"] != null && this.ViewState["Update"].Equals("false")) {
                    ibtnEdit.AlternateText = "不可编辑";
                    ibtnEdit.Enabled = false;
                    ibtnEdit.ImageUrl = "~/Images/disedit.png";
                } else {
                    // Editable rows open the edit page client-side in a 750 by 450 window, with
                    // the task id in the query string.
                    ibtnEdit.Attributes["onclick"] = "javascript:return OpenerSubFeature('EidtPlanOrTask.aspx?id=" + id + "','750','450');";
                }
            }
        }
    }
    
    /// <summary>
    /// Re-checks the Delete right on the server, because a disabled button does not stop a posted
    /// click from being handled.
    /// </summary>
    protected void btnDel_Click(object sender, EventArgs e) {
        if (!Authorization.Validate(base.User_ID, Function.PlanOrTask, Operate.Delete)) {
            base.DisplayClientMessageByKey("SYSTEM_PERMISSION_HAVENOT");
            btnDel.Enabled = false;
            return;
        }
        int successCount = 0;
        int failCount = 0;
        // When nothing is checked, shows a message and stops before any delete is attempted.
        if (isSelectItem()) {
            btnDel.Attributes.Add("onclick", "return confirm('确认要删除吗?');");
        } else {
            base.DisplayClientMessageByKey("SYS_NO_DELETE_ITEM");
            return;
        }
        myTask task = new myTask();
        foreach (GridViewRow row in gvPlanOrTask.Rows) {
            CheckBox chkSelect = (CheckBox)row.FindControl("chkSelect");
            // Rows locked by isUseContr were unchecked and disabled, so normally only rows the
            // user owns can be checked.
            if (chkSelect.Checked) {
                try {
                    // The id comes from the lblPlanId label, not from the edit button's
                    // CommandName used in isUseContr.
                    int planId = int.Parse(((Label)row.FindControl("lblPlanId")).Text.ToString());
                    if (task.DelPlanOrTask(planId)) {
                        successCount++;
                    } else {
                        // A false result counts as a failure, which the message below describes as
                        // a task in progress or paused.
                        failCount++;
                    }
                } catch (Exception ex) {
                    base.DisplayClientMessageByKey("COMMON_MESSAGE_DELETE_FAILED");
                    if (ExceptionManager.HandleException(ex, "CRMS")) {
                        throw ex;
                    }
                }
            }
        }
        // Example: three deleted and one refused gives the success part followed by the refusal
        // part. If every checked row threw and was swallowed, both counts stay 0 and an empty
        // message is shown.
        string message = "";
        if (successCount > 0) {
            message = "成功删除 " + successCount + " 条, ";
        }
        if (failCount > 0) {
            message = message + failCount + "条不能删除,状态为:进行中或暂停";
        }
        base.DisplayClientMessage(message);
        base.ExecuteClientFunction("RefreshLeftWind(2)");
        // Rebinding drops the deleted rows and reapplies the row locks.
        gvPlanOrTaskBind();
    }
    
    /// <summary>
    /// Stops at the first checked box; rows without a chkSelect control are skipped.
    /// </summary>
    private bool isSelectItem() {
        bool selected = false;
        for (int i = 0; i < gvPlanOrTask.Rows.Count; i++) {
            CheckBox chkSelect = (CheckBox)gvPlanOrTask.Rows[i].FindControl("chkSelect");
            if (chkSelect != null && chkSelect.Checked) {
                selected = true;
                break;
            }
        }
        return selected;
    }
    
    /// <summary>
    /// The pager counts pages from 1 and the GridView from 0, so pager page 3 sets PageIndex 2
    /// before the rebind.
    /// </summary>
    protected void AspNetPager1_PageChanged(object src, ValraLix.PageChangedEventArgs e) {
        AspNetPager1.CurrentPageIndex = e.NewPageIndex;
        gvPlanOrTask.PageIndex = e.NewPageIndex - 1;
        gvPlanOrTaskBind();
    }
    
    /// <summary>
    /// Rebinds and asks the client page to refresh its left window, so changes made in the edit
    /// popup show up.
    /// </summary>
    protected void ibtnEdit_Click(object sender, ImageClickEventArgs e) {
        gvPlanOrTaskBind();
        base.ExecuteClientFunction("RefreshLeftWind(2)");
    }
    
    /// <summary>
    /// Delegates the code-to-name lookup to myTask for use by the grid markup.
    /// </summary>
    protected string GetNameByCode(string codeId, string flagStr) {
        myTask task = new myTask();
        return task.GetNameByCode(codeId, flagStr);
    }
    
    /// <summary>
    /// Converts the task id to int and the user id to text for myTask.TaskComeFrom; returns an
    /// empty string when the check fails.
    /// </summary>
    protected string TaskComeFrom(object taskId, object userId) {
        if (!taskId.Equals(null) && !userId.Equals(null)) {
            myTask task = new myTask();
            return task.TaskComeFrom(int.Parse(taskId.ToString()), userId.ToString());
        }
        return "";
    }
    
    /// <summary>
    /// Same as the two-argument overload, but uses the current employee id as the user.
    /// </summary>
    protected string TaskComeFrom(object taskId) {
        object userId = base.UserInfo.EmployeeID;
        if (!taskId.Equals(null) && !userId.Equals(null)) {
            myTask task = new myTask();
            return task.TaskComeFrom(int.Parse(taskId.ToString()), userId.ToString());
        }
        return "";
    }
    
    /// <summary>
    /// A null value gives 0; otherwise the value's text is parsed, so "12" gives 12.
    /// </summary>
    protected int ObjToInt(object obj) {
        int result = 0;
        if (obj != null) {
            result = int.Parse(obj.ToString());
        }
        return result;
    }
    
    protected void btnSearch_Click(object sender, EventArgs e) {
        gvPlanOrTaskBind();
    }
    
    /// <summary>
    /// Clears every filter and reselects the -1 state item, but does not rebind, so the grid keeps
    /// its previous rows until the next search.
    /// </summary>
    protected void btnCancel_Click(object sender, EventArgs e) {
        txtCreator.Value = string.Empty;
        txtTitle.Text = string.Empty;
        iptStartDate1.Value = string.Empty;
        iptStartDate2.Value = string.Empty;
        iptHidEmpNo.Value = string.Empty;
        for (int i = 0; i < ddlState.Items.Count; i++) {
            if (ddlState.Items[i].Value.Trim() == "-1") {
                ddlState.SelectedIndex = i;
                return;
            }
        }
    }
    
    /// <summary>
    /// Copies a selected employee from session into the visible name box and the hidden id that the
    /// bind filters on. The entry is then removed so it is applied only once.
    /// </summary>
    protected void imgSelectEmployee_Click(object sender, ImageClickEventArgs e) {
        if (this.Session["EmployeeExtend"] != null) {
            EmployeeExtend employee = this.Session["EmployeeExtend"] as EmployeeExtend;
            txtCreator.Value = employee.Name;
            iptHidEmpNo.Value = employee.EmployeeId;
            this.Session.Remove("EmployeeExtend");
        }
    }
    
    /// <summary>
    /// Only rebinds and refreshes the left window on the server side.
    /// </summary>
    protected void btnAdd_Click(object sender, EventArgs e) {
        gvPlanOrTaskBind();
        base.ExecuteClientFunction("RefreshLeftWind(2)");
    }
}

#pragma warning restore 1591
