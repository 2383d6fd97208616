/*
 * Lists employees through saved query templates, with paging, sorting, edit and view dialogs, and
 * bulk delete. On every request, `Page_Load` initializes the template dropdown and rebuilds the
 * dynamic search controls, so that posted values and events can reach them; rights, column headers
 * and the first bind happen only on the first load. `BindGrid` is the single path to data: it
 * builds the ViewState filter `Conditions` on demand through `GetConditions`, which reads either a
 * Session "ListResult" list or the search control. It then fetches one page using
 * `SortConditions`. Search, template change, new, edit and sort all reset state and rebind page 1,
 * while paging keeps the current filter and sort.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Text;
using System.Data;
using System.Web.UI.WebControls;
using Lorrolio.CRMS.BLL.SystemSetting;
using Lorrolio.CRMS.BLL.CustomSearch;
using Lorrolio.CRMS.Common;
using ValraLix;
using Lorrolio.CRMS.Entities;
using ConstantEnum = Lorrolio.CRMS.Entities.ConstantEnum;
using Lorrolio.CRMS.Common.Controls;

public partial class SystemSetting_EmployeeList : PageBase
{
    /// <summary>
    /// WHERE-clause fragment kept in ViewState; when it is empty, BindGrid rebuilds it through
    /// GetConditions, and paging reuses it unchanged.
    /// </summary>
    public string Conditions
    {
        get
        {
            if (ViewState["Conditions"] != null)
            {
                return ViewState["Conditions"].ToString();
            }
            else
            {
                return string.Empty;
            }
        }
        set
        {
            ViewState["Conditions"] = value;
        }
    }


    //排序条件字段
    public string SortConditions
    {
        get
        {
            if (ViewState["SortConditions"] != null)
            {
                return ViewState["SortConditions"].ToString();
            }
            else
            {
                return string.Empty;
            }

        }
        set
        {
            ViewState["SortConditions"] = value;
        }
    }


    private EmployeeBL employeeBll = new EmployeeBL();

    /// <summary>
    /// Module identifier that this page passes to the custom search helpers; it is also written to
    /// hfModuleID for client use.
    /// </summary>
    public int ModuleID = (int)ConstantEnum.UserControl.EmployeeSetting;

    protected void Page_Load(object sender, EventArgs e)
    {
        // A negative expiry keeps the browser from reusing a cached copy of the list.
        this.Response.Expires = -1;              
        // Runs before the IsPostBack check, so the dropdown and dynamic search controls exist on
        // every request before postback data and events are processed.
        InitializePageRelatedCustomSearch(this.ModuleID, drpAllSearch);

        //绑定动态的查询控件
        BindSearchControl();

        if (!Page.IsPostBack)
        {
        
            hfModuleID.Value = ModuleID.ToString();

            // With a template already selected, a result list left in Session is dropped so that
            // GetConditions reads the search control instead.
            if(!string.IsNullOrEmpty(drpAllSearch.SelectedValue))
            {
                this.Session["ListResult"]=null;
            }
            
           
            SearchSelectedValue = null;

            AuthorizationReview(ConstantEnum.UserControl.EmployeeSetting);

            InitMutilLanguage();
            //控制新建按钮的可见性。
            this.btnNew.Visible = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.EmployeeSetting, ConstantEnum.Operate.Create);
            this.btnNewUp.Visible = this.btnNew.Visible;
            #region 普通权限验证

            ShowModalDialog2(this.btnNew, "SystemSetting_User", "SystemSetting/EmployeeInfo.aspx?op=1", 820, 460,true);
            ShowModalDialog2(this.btnNewUp, "SystemSetting_User", "SystemSetting/EmployeeInfo.aspx?op=1", 820, 460,true);

            // The delete buttons ask for client confirmation with localized texts; returning false
            // cancels the postback.
            this.btnDelete.Attributes["onclick"] = "return ShowConfirm('gvEmployee','" + GetMutillanguageForScript("COMMON_Message_Delete_Confirm") + "','" + GetMutillanguageForScript("COMMON_Message_Delete_Warn") + "')";
            this.btnDeleteUp.Attributes["onclick"] = "return ShowConfirm('gvEmployee','" + GetMutillanguageForScript("COMMON_Message_Delete_Confirm") + "','" + GetMutillanguageForScript("COMMON_Message_Delete_Warn") + "')";

            #endregion
            BindGrid(1);
        }
        // These handlers are attached in code, so they must be attached on every request for their
        // events to fire.
        this.drpAllSearch.SelectedIndexChanged += new EventHandler(drpAllSearch_SelectedIndexChanged);
        this.btnAdvancedSearch.Click += new EventHandler(btnAdvancedSearch_Click);

        // Advanced search is offered only when the product version includes the CustomSearch
        // function.
        this.btnAdvancedSearch.Visible = RegisterClientBll.CheckProductVerFunction(ConstantEnum.UserControl.CustomSearch);

    }

    /// <summary>
    /// Runs after the advanced search: it rebinds the template list, restores the chosen template
    /// or clears the selection, rebuilds the controls, and searches. Because the sender is
    /// btnAdvancedSearch, btnSearch_Click keeps the Session result list.
    /// </summary>
    void btnAdvancedSearch_Click(object sender, EventArgs e)
    {
        BindDrpSearch();
        if (SearchSelectedValue != null)
        {
            drpAllSearch.SelectedIndex = drpAllSearch.Items.IndexOf(drpAllSearch.Items.FindByValue(SearchSelectedValue));
        }
        else
        {
            drpAllSearch.ClearSelection();
        }
        BindSearchControl();
        btnSearch_Click(sender, e);

        if (string.IsNullOrEmpty(drpAllSearch.SelectedValue))
        {
            this.GeneralSearchControl1.Controls.Clear();
        }
    }
    //绑定drp
    private void BindDrpSearch()
    {
        this.BindDrpSearch(this.ModuleID, drpAllSearch);
    }


    private void BindSearchControl()
    {
        // When the selected value converts to 0, no template is selected and no search controls
        // are built.
        int key = Method.FixToInt(drpAllSearch.SelectedValue);
        if (key.Equals(0)) return;
        UserQueryBL bll = new UserQueryBL();

        // The template is stamped with the current user's employee number before its search table
        // is generated.
        UserQuery model = bll.GetUserQuery(key, this.ModuleID, false);
        if (model != null)
        {
            model.EMP_NO = this.UserInfo.EMP_EMP_NO;
            this.GeneralSearchControl1.GenerateTable(model);
        }
    }

    /// <summary>
    /// Picking a template searches at once; clearing it empties the grid and hides the pager
    /// instead of querying.
    /// </summary>
    void drpAllSearch_SelectedIndexChanged(object sender, EventArgs e)
    {
        BindSearchControl();
        if (!string.IsNullOrEmpty(drpAllSearch.SelectedValue))
        {
            this.btnSearch_Click(sender, e);
        }
        else
        {
            this.gvEmployee.DataSource = null;
            this.gvEmployee.DataBind();
            this.pageUser.Visible = false;
        }
    }



    /// <summary>
    /// 初始化gridview栏位为多语言资料
    /// </summary>
    private void InitMutilLanguage()
    {
        // Column indexes 2 to 10 must match the column order in the page markup.
        gvEmployee.Columns[2].HeaderText = GetMutillanguage("SystemSetting_EmpName");
        gvEmployee.Columns[3].HeaderText = GetMutillanguage("SystemSetting_LoginName");
        gvEmployee.Columns[4].HeaderText = GetMutillanguage("SystemSetting_Dept");
        gvEmployee.Columns[5].HeaderText = GetMutillanguage("SystemSetting_Post");
        gvEmployee.Columns[6].HeaderText = GetMutillanguage("SystemSetting_Mobile");
        gvEmployee.Columns[7].HeaderText = GetMutillanguage("SystemSetting_Ext");
        gvEmployee.Columns[8].HeaderText = GetMutillanguage("SystemSetting_UserGroup");
        gvEmployee.Columns[9].HeaderText = GetMutillanguage("SystemSetting_Status");
        gvEmployee.Columns[10].HeaderText = GetMutillanguage("SystemSetting_AuthSetting");
    }

    #region 一般管理事件

    //GridView数据绑定
    protected void gvEmployee_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            ImageButton ibtnEdit = e.Row.Cells[1].FindControl("ibtnEdit") as ImageButton;
            CheckBox cb = e.Row.FindControl("ckbSelect") as CheckBox;
            KYLinkButton lkAuthSet = e.Row.FindControl("lkAuthSet") as KYLinkButton;
            LinkButton lbtnEmpName = e.Row.FindControl("lbtnEmpName") as LinkButton;
            HiddenField hfEmpNo = e.Row.FindControl("hfEmpNo") as HiddenField;

            // Both rights are checked again for every data row, with the same result for each row.
            bool blnHaveEdit = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.EmployeeSetting, ConstantEnum.Operate.Edit);
            bool blnHaveDelete = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.EmployeeSetting, ConstantEnum.Operate.Delete);

            // On the user's own row, or without the Edit right, the edit icon is greyed out and
            // authorization setting is disabled; otherwise the edit icon opens EmployeeInfo with
            // op=2.
            if (!blnHaveEdit || hfEmpNo.Value == UserInfo.EMP_EMP_NO)
            {
                ibtnEdit.Enabled = false;
                ibtnEdit.ImageUrl = "~/images/disedit.png";

                lkAuthSet.Enabled = false;
            }
            else
            {
                string urlEdit;
                urlEdit = "SystemSetting/EmployeeInfo.aspx?op=2&empNo=" + hfEmpNo.Value;
                ShowModalDialog2(ibtnEdit, "SystemSetting_User", urlEdit, 820, 460,true);

            }
            // The delete checkbox is disabled on the user's own row or without the Delete right,
            // so a user cannot select their own record for deletion.
            if (hfEmpNo.Value == UserInfo.EMP_EMP_NO || !blnHaveDelete)
            {
                cb.Enabled = false;
            }
            // The name link always opens the read-only detail view, op=0.
            ShowModalDialog2(lbtnEmpName, "SystemSetting_User", "SystemSetting/EmployeeInfo.aspx?op=0&empNo=" + hfEmpNo.Value, 820, 460,true);

            HiddenField hfUrState = e.Row.FindControl("hfUrState") as HiddenField;
            HiddenField hfUrGroup = e.Row.FindControl("hfUrGroup") as HiddenField;
            //组权限不可编辑
            if (lkAuthSet != null && hfUrState.Value.ToString() == "0" && Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.UserGroup, ConstantEnum.Operate.Browse))
            {
                string url = "UserGroupList.aspx?userId=" + e.Row.Cells[3].Text + "&userGroup=" + hfUrGroup.Value.ToString();
                lkAuthSet.PostBackUrl = url;
            }
            else
            {
                lkAuthSet.Enabled = false;
            }

        }
    }

    //绑定员工信息
    private void BindGrid(int pageIndex)
    {

        // totalCount is filled through ref by GetEmployeeList and then drives the pager.
        int totalCount = 0;
        if (string.IsNullOrEmpty(Conditions))
        {
            Conditions = GetConditions();
        }

        DataTable listTable = employeeBll.GetEmployeeList(DefaultPageSize, pageIndex, ref totalCount, Conditions, this.SortConditions);

        // Localizes the JOB_DESCR and STATE_DESCR columns in the fetched table before binding.
        GetMutillanguageDataTable(listTable, "JOB_DESCR", "STATE_DESCR");

        gvEmployee.DataSource = listTable;
        gvEmployee.DataBind();

        //列表中的“删除”按钮可用禁用判断
        btnDelete.Enabled = UIHelper.CtrlDeleteBtnEnable(gvEmployee, "ckbSelect");
        btnDeleteUp.Enabled = btnDelete.Enabled;
        pageUser.PageSize = DefaultPageSize;
        pageUser.CurrentPageIndex = pageIndex;
        pageUser.RecordCount = totalCount;
        // The paging text is filled with the record count and the pager's page count.
        pageUser.CustomInfoText = string.Format(GetMutillanguage("COMMON_GridView_Paging_Text"), pageUser.RecordCount, pageUser.PageCount);
    }
    private string GetConditions()
    {
        StringBuilder conditions = new StringBuilder();
        UserQuery model = new UserQuery();

        // A result list in Session, left by the advanced search, takes priority over the selected
        // template.
        if (this.Session["ListResult"] != null)
        {
            model.ListUserQueryDetail = this.Session["ListResult"] as List<UserQueryDetail>;
        }
        else
        {
            if (string.IsNullOrEmpty(this.drpAllSearch.SelectedValue))
            {
                //没有选查询模版时，查不到任何数据
                return " And 1=2 ";
            }
            model.ListUserQueryDetail = this.GeneralSearchControl1.ListResult;
        }
        // GetCondition fills model.UQ_WhereString from the query details.
        employeeBll.GetCondition(model, this.ModuleID);
        if (model != null && !string.IsNullOrEmpty(model.UQ_WhereString))
        {
            conditions.Append(model.UQ_WhereString);
        }

        // Cached so that paging reuses the same filter without rebuilding it.
        this.Conditions = conditions.ToString();

        return conditions.ToString();
    }


    // 翻页
    protected void pageUser_PageChanged(Object src, PageChangedEventArgs e)
    {
        pageUser.CurrentPageIndex = e.NewPageIndex;
        BindGrid(pageUser.CurrentPageIndex);
    }

    //帐号和员工列表的新增按钮都执行这个方法
    protected void btnNew_Click(Object sender, EventArgs e)
    {
        ResetSort();
        BindGrid(1);
    }

    //点击查询按钮
    protected void btnSearch_Click(Object sender, EventArgs e)
    {
        // Clearing both Conditions and SortConditions forces BindGrid to rebuild the filter from
        // the current controls.
        ResetSort();
        Conditions = string.Empty;
        SortConditions = string.Empty;

        //是否清除session
        bool isClear = true;

        // Only a KYButton with the ID btnAdvancedSearch keeps the Session result list; any other
        // sender removes it.
        if (sender is Button)
        {
            KYButton btn = sender as KYButton;
            if (btn != null)
            {
                if (btn.ID == "btnAdvancedSearch")
                {
                    isClear = false;
                }
            }
        }
        if (isClear)
        {
            Session.Remove("ListResult");
        }
        BindGrid(1);
        //只有一条数据时，弹出详细信息
        if (this.gvEmployee.Rows.Count == 1)
        {
            string empNo = ((HiddenField)this.gvEmployee.Rows[0].FindControl("hfEmpNo")).Value;
            LinkButton lkEmpName = this.gvEmployee.Rows[0].FindControl("lbtnEmpName") as LinkButton;
            ShowModalDialog(lkEmpName, "SystemSetting_User", "SystemSetting/EmployeeInfo.aspx?op=0&empNo=" + empNo, 820, 460, false);
        }

    }

    //删除员工信息
    protected new void btnDelete_Click(Object sender, EventArgs e)
    {
        // Deletes and logs each checked employee one at a time, then returns to page 1. If a row
        // lacks ckbSelect, the loop stops and the grid is not rebound.
        foreach (GridViewRow row in this.gvEmployee.Rows)
        {
            CheckBox ckb = (CheckBox)row.FindControl("ckbSelect");
            if (ckb == null)
            {
                return;
            }
            if (ckb.Checked)
            {
                HiddenField hfEmpNo = (HiddenField)row.FindControl("hfEmpNo");
                employeeBll.Delete(hfEmpNo.Value);
                WriteBusinessLog(ConstantEnum.LogClass.Employee, hfEmpNo.Value, ConstantEnum.LogEditType.Delete);
            }
        }
        BindGrid(1);
    }
    /// <summary>
    /// 点击编辑按钮
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void ibtnEdit_Click(object sender, ImageClickEventArgs e)
    {
        ResetSort();
        BindGrid(1);
    }
    #endregion

    #region 排序

    protected void gvEmployee_Sorting(object sender, GridViewSortEventArgs e)
    {

        //排序
        if (PrevSortExpression == e.SortExpression)
        {
            e.SortDirection = SortDirection.Descending;
            PrevSortExpression = null;
        }
        else
        {
            PrevSortExpression = e.SortExpression;
        }

        CurrentSortDirection = e.SortDirection;
        CurrentSortExpression = e.SortExpression;

        // For example, a second consecutive click on an expression "X" yields "X DESC".
        string sortDerection = CurrentSortDirection == SortDirection.Ascending ? "ASC" : "DESC";
        string sortText = string.Empty;
        if (!string.IsNullOrEmpty(CurrentSortExpression))
        {
            sortText = CurrentSortExpression + " " + sortDerection;

        }
        SortConditions = sortText;
        ChangeHeaders();

        BindGrid(1);
    }

    /// <summary>
    /// Bolds the header of the column whose SortExpression equals CurrentSortExpression and unbolds
    /// all others.
    /// </summary>
    private void ChangeHeaders()
    {
        GridViewRow oGridViewRow = gvEmployee.HeaderRow;
        for (int i = 0; i < oGridViewRow.Cells.Count; i++)
        {
            if (oGridViewRow.Cells[i] is DataControlFieldCell)
            {
                DataControlField field =
                    ((DataControlFieldCell)oGridViewRow.Cells[i]).ContainingField;

                //point out the current sort field and give the 
                //header a style to let the user know the sorted column
                if (field.SortExpression != null && field.SortExpression == CurrentSortExpression)
                {

                    field.HeaderStyle.Font.Bold = true;
                }
                else
                {
                    field.HeaderStyle.Font.Bold = false;
                }

            }
        }
    }

    /// <summary>
    /// Unbolds the current sort column and clears the expression and direction; PrevSortExpression
    /// is left unchanged.
    /// </summary>
    private void ResetSort()
    {
        foreach (DataControlField field in gvEmployee.Columns)
        {
            if (field.SortExpression == CurrentSortExpression)
            {
                field.HeaderStyle.Font.Bold = false;
                break;
            }
        }
        CurrentSortExpression = null;
        ViewState["CurrentSortDirection"] = null;

    }

    #endregion


    #region 属性

    /// <summary>
    /// 用来保存上次排序的字段名。
    /// </summary>
    private string PrevSortExpression
    {
        get
        {
            if (ViewState["PrevSortExpression"] == null)
            {
                return null;
            }
            else
            {
                return (string)ViewState["PrevSortExpression"];
            }
        }
        set
        {
            ViewState["PrevSortExpression"] = value;
        }
    }

    //用来保存当前排序的字段名称。
    private string CurrentSortExpression
    {
        get
        {
            if (ViewState["CurrentSortExpression"] == null)
            {
                return null;
            }
            else
            {
                return (string)ViewState["CurrentSortExpression"];
            }
        }
        set
        {
            ViewState["CurrentSortExpression"] = value;
        }
    }

    //用来保存当前的排序方向。
    private SortDirection CurrentSortDirection
    {
        // Reads as Ascending whenever no direction is stored, including after ResetSort.
        get
        {
            if (ViewState["CurrentSortDirection"] == null)
            {
                return SortDirection.Ascending;
            }
            else
            {
                return (SortDirection)ViewState["CurrentSortDirection"];
            }
        }
        set
        {
            ViewState["CurrentSortDirection"] = value;
        }
    }
    #endregion


    /// <summary>
    /// Rebinds page 1 with the current filter and sort, for example after the detail dialog closes.
    /// </summary>
    protected void lbtnEmpName_Click(object sender, EventArgs e)
    {
        BindGrid(1);
    }
}
