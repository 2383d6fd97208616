/*
 * Searches, lists, pages and deletes employees. First load checks access, sets the button states
 * and keeps the edit and permission flags in ViewState, binds the filter lists and runs the first
 * search. FilterData builds a Hashtable of "operator,column" keys and stores it in
 * ViewState["Parms"]. Paging, deletion and the returns from the edit and new dialogs then re-run
 * that same search through RebindGridView. Row binding uses cell 2 as the employee number and cell
 * 4 as the value passed as UserID. These cells decide the edit, select and permission controls of
 * each row.
 */
using System;
using System.Collections;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Lorrolio.CRMS.BLL.SystemSetting;
using Lorrolio.CRMS.Entities.SystemSetting;
using Lorrolio.CRMS.Common;

public partial class SystemSetting_EmployeeManage : PageBase
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!Page.IsPostBack)
        {
            // The access check runs before any control is bound.
            this.AuthorizationReview(Lorrolio.CRMS.Common.Function.RfmEmployee); //员工信息查询

            #region 按钮权限
            //权限
            this.btnNew.Enabled = Authorization.Validate(this.User_ID, Function.RfmEmployee, Operate.Add);
            // The edit and permission flags go into ViewState because RowDataBound also runs on
            // postbacks, where this block is skipped. The casts in RowDataBound need these
            // entries.
            this.btnDele.Enabled = Authorization.Validate(this.User_ID, Function.RfmEmployee, Operate.Delete);
            this.ViewState["Edit"] = Authorization.Validate(this.User_ID, Function.RfmEmployee, Operate.Edit);
            this.ViewState["Permission"] = Authorization.Validate(this.User_ID, Function.EmployeeUpdatePermission, Operate.View);
            #endregion

            // Opens EmployeeEdit.aspx in mode 1 as a 600x420 modal dialog.
            PageBase.ShowModalDialog2(this.btnNew, "新建员工", "SystemSetting/EmployeeEdit.aspx?mode=1", 600, 420, true);

            this.BindingControl();

            this.FilterData();
        }

        
    }

    #region GetDepartName
    public string GetDepartName(string DepartId)
    {
        Department department = new Department();
        DepartmentData dd = department.GetDepartmentByDepartmentId(DepartId);

        // Returns "" when the lookup finds no department row, and DeptName otherwise.
        if (dd.DepartmentTable.Rows.Count <= 0)
        {
            return "";
        }
        else
        {
            return dd.DeptName;
        }
    }
    #endregion

    #region 绑定数据源
    /// <summary>
    /// grid view绑定方法
    /// </summary>
    /// <param name="ds"></param>
    private void DataBindingGridView(DataSet ds)
    {
        // The record count and info text use the full row count, and PageCount is read after
        // DataBind. Example: 45 rows with a page size of 20 gives "45" and "3".
        this.gvEmployee.DataSource = ds;
        this.gvEmployee.DataBind();

        this.pagerEmp.PageSize = this.gvEmployee.PageSize;
        this.pagerEmp.RecordCount = ds.Tables[0].Rows.Count;
        this.pagerEmp.CustomInfoText = string.Format("共 {0} 项数据/共 {1} 页", ds.Tables[0].Rows.Count, this.gvEmployee.PageCount);
    }
    /// <summary>
    /// grid view绑定方法
    /// </summary>
    /// <param name="dt"></param>
    private void DataBindingGridView(DataTable dt)
    {
        this.gvEmployee.DataSource = dt;
        this.gvEmployee.DataBind();

        this.pagerEmp.PageSize = this.gvEmployee.PageSize;
        this.pagerEmp.RecordCount = dt.Rows.Count;
        this.pagerEmp.CustomInfoText = string.Format("共 {0} 项数据/共 {1} 页", dt.Rows.Count, this.gvEmployee.PageCount);
    }
    #endregion

    #region 绑定下拉里列表
    public void BindingControl()
    {
        UIHelper.BindCodesToDdl(this.drpDepartment, "DEPARTMENT", false);
        // A blank item with value "-1" is added at the top as the no-filter choice. The search
        // hashtable carries that same "-1".
        this.drpDepartment.Items.Insert(0, new ListItem("", "-1"));
          
        //角色
        RoleLogic roleLogic = RoleLogic.GetInstance();
        this.drpRole.DataTextField = "ur_desc";           
        this.drpRole.DataValueField = "ur_id";
        this.drpRole.DataSource = roleLogic.GetRole();
        this.drpRole.DataBind();
        this.drpRole.Items.Insert(0, new ListItem("", "-1"));

        UIHelper.BindCodesToDdl(this.drpJob, "emp_job_cd", true);

        UIHelper.BindCodesToDdl(this.drpState, "USER_STATE_CD", true);
    }
    #endregion

    #region 分页
    /// <summary>
    /// The pager counts pages from 1 and the grid from 0. Pager page 3 becomes grid PageIndex 2.
    /// The saved search runs again, and nothing is rebound when no search is stored.
    /// </summary>
    protected void pagerEmp_PageChanged(object src, ValraLix.PageChangedEventArgs e)
    {
        this.pagerEmp.CurrentPageIndex = e.NewPageIndex;
        this.gvEmployee.PageIndex = e.NewPageIndex - 1;

        string deptType = this.drpDepartment.SelectedValue.Trim();

        Hashtable ht = this.ViewState["Parms"] as Hashtable;
        if (ht != null)
        {
            Employee employee = new Employee();

            DataTable dt = employee.SearchEmployee(ht);

            DataBindingGridView(dt);
        }
    }
    #endregion

    #region 删除
    protected void btnDele_Click(object sender, EventArgs e)
    {
        Employee employee = new Employee();

        ArrayList al = new ArrayList();

        int count = 0;

        // Collects the cell 2 employee number of each checked row. If any row lacks ckbSelect, the
        // method returns without deleting anything.
        foreach (GridViewRow gr in this.gvEmployee.Rows)
        {
            CheckBox ckb = (CheckBox)gr.FindControl("ckbSelect");
            if (ckb == null)
            { return; }
            if (ckb.Checked == true)
            {
                string empID = gr.Cells[2].Text.Trim();

                al.Add(empID);

                count++;
            }
        }

        string[] empIDs = al.ToArray(typeof(string)) as string[];

        try
        {
            // The message appears only when DeleteEmployee returns true. The grid is rebound with
            // the saved search in either case, and an exception shows the failure message instead.
            if (employee.DeleteEmployee(empIDs))
            {
                this.DisplayClientMessage(this.GetMessageByKey("COMMON_MESSAGE_DELETE"));
            }

            this.RebindGridView();
        }
        catch
        {
            this.DisplayClientMessage(this.GetMessageByKey("COMMON_MESSAGE_DELETE_FAILED"));
        }
    }
    #endregion

    #region GridView RowDataBound
    protected void gvEmployee_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            ImageButton ibtn = e.Row.FindControl("ibtnEdit") as ImageButton;
            if (ibtn != null)
            {
                // Without the edit flag, or on the logged-in employee's own row, the edit icon is
                // disabled and shown grey.
                if ((bool)ViewState["Edit"])
                {
                    if (e.Row.Cells[2].Text != this.UserInfo.EmployeeID)
                    {
                        PageBase.ShowModalDialog2(ibtn, "SYSTEM_EMPLOYEE_TITLE_EDIT", "SystemSetting/EmployeeEdit.aspx?EmployeeId=" + e.Row.Cells[2].Text + "&mode=2", 600, 470, true);
                    }
                    else
                    {
                        ibtn.Enabled = false;
                        ibtn.ImageUrl = @"~/images/disedit.png";
                    }
                }
                else
                {
                    ibtn.Enabled = false;
                    ibtn.ImageUrl = @"~/images/disedit.png";
                }
            }

            // The logged-in employee's own row cannot be selected for deletion.
            if (e.Row.Cells[2].Text == this.UserInfo.EmployeeID)
            {
                CheckBox cb = e.Row.FindControl("ckbSelect") as CheckBox;
                cb.Enabled = false;
            }

            //此员工已有角色为不能删除
            if (e.Row.Cells[4].Text != "&nbsp;") //角色不为空
            {
                CheckBox cb = e.Row.FindControl("ckbSelect") as CheckBox;
                cb.Enabled = false;
            }
            if ((bool)ViewState["Permission"] == true)
            {
                Label lb = e.Row.Cells[e.Row.Cells.Count - 1].FindControl("labSet") as Label;
                // The permission link appears only with the permission flag, on rows with a cell 4
                // value that are not the employee's own. The label is styled as a link and opens
                // UserPermission.aspx with cell 4 as UserID.
                if (e.Row.Cells[4].Text != "&nbsp;" && e.Row.Cells[2].Text != this.UserInfo.EmployeeID)
                {
                    lb.Attributes.Add("onclick", "return window.showModalDialog('UserManage/UserPermission.aspx?UserID=" + e.Row.Cells[4].Text + "',window,'dialogWidth:560px;dialogHeight:400px') == 1 ? true:false");
                    lb.Font.Underline = true;
                    lb.ForeColor = System.Drawing.Color.Blue;
                    lb.Style.Add("cursor", "hand"); 
                }
            }
        }
    }

    protected void ibtnEdit_Click(object sender, ImageClickEventArgs e)
    {
        // After the edit dialog returns, the saved search runs again so the changes show.
        this.RebindGridView();
    }
    #endregion

    #region 新加
    protected void btnNew_Click(object sender, EventArgs e)
    {
        this.RebindGridView();
    }
    #endregion

    #region 搜索
    /// <summary>
    /// 搜索
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnSearch_Click(object sender, EventArgs e)
    {
        this.FilterData();
    }

    /// <summary>
    /// 过滤
    /// </summary>
    private void FilterData()
    {
        #region 分机水判断
        // int.Parse throws on a non-numeric extension such as "12a". The handler then shows a
        // message and returns, leaving the grid and the saved search unchanged.
        try
        {
            string content = this.txtPartPhone.Text.Trim();
            if (content != "")
            {
                int i = int.Parse(txtPartPhone.Text.Trim());
            }
        }
        catch
        {
            this.DisplayClientMessage("分机号只能是数字!");
            return;
        }
        #endregion

        Hashtable ht = new Hashtable();
        // "like" keys get % on both sides; an empty box yields "%%". "=" keys pass the raw text or
        // dropdown value.
        ht.Add("like,emp_name","%" + this.txtEmployeeName.Text.Trim() + "%");
        ht.Add("like,user_id", "%" + this.txtUserID.Text.Trim() + "%");
        ht.Add("=,emp_phone_no", this.txtPhone.Text.Trim());
        ht.Add("=,emp_phone_ext", this.txtPartPhone.Text.Trim());
        ht.Add("=,emp_dept_no", this.drpDepartment.SelectedValue);
        ht.Add("=,emp_job_cd", this.drpJob.SelectedValue);
        ht.Add("=,user_role_id", this.drpRole.SelectedValue);
        ht.Add("=,user_state_cd", this.drpState.SelectedValue);

        // The stored hashtable is what paging, deletion and the dialog returns reuse.
        this.ViewState["Parms"] = ht;

        Employee employee = new Employee();

        DataTable dt = employee.SearchEmployee(ht);

        // A new search starts on the first page: grid index 0 and pager page 1.
        this.gvEmployee.PageIndex = 0;
        pagerEmp.CurrentPageIndex = 1;
        DataBindingGridView(dt);
    }

    /// <summary>
    /// 重新翻页
    /// </summary>
    private void RebindGridView()
    {
        // Unlike FilterData, this keeps the current page index. It does nothing when no search has
        // been stored.
        Hashtable ht = this.ViewState["Parms"] as Hashtable;
        if (ht != null)
        {
            Employee employee = new Employee();

            DataTable dt = employee.SearchEmployee(ht);

            DataBindingGridView(dt);
        }
    }
    #endregion

    protected void btnLoginedUsers_Click(object sender, EventArgs e)
    {
        this.Response.Redirect("LoginedUsers.aspx");
    }
}
