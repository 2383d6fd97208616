/*
 * Shows a paged, sortable grid of employees so the user can pick one ("single" mode) or several
 * ("multi" mode), then stores the choice in Session["SearchEmp"] and calls the client-side
 * CloseWindow(). Filters come from a saved query chosen in drpAllSearch and the filter table built
 * from it. GetConditions turns them into a WHERE fragment through EmployeeBL.GetCondition, and
 * BindGrid keeps that fragment in ViewState as Conditions and fetches one page of rows. Sort state
 * also lives in ViewState. btnSearch_Click clears both filter and sort, then rebinds page 1.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Web.UI.WebControls;
using Lorrolio.CRMS.BLL.SystemSetting;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.Common.Controls;
using Lorrolio.CRMS.Entities.SystemSetting;
using BLL = Lorrolio.CRMS.BLL.SystemSetting;

public partial class SystemSetting_SelectEmployee : PageBase
{

    #region 全局变量
    private EmployeeBL employeeBll = new EmployeeBL();
    /// <summary>
    /// Identifies this page to the saved-query lookups and the custom-search setup; on first load
    /// it is also copied into hfModuleID.
    /// </summary>
    public int ModuleID = (int)ConstantEnum.UserControl.EmployeeSetting;
    /// <summary>
    /// Cached WHERE fragment that paging and sorting reuse; while it is empty, BindGrid rebuilds it
    /// through GetConditions.
    /// </summary>
    public string Conditions
    {
        get
        {
            if (ViewState["Conditions"] != null)
                return ViewState["Conditions"].ToString();
            else
                return string.Empty;
        }
        set
        {
            ViewState["Conditions"] = value;
        }
    }

    /// <summary>
    /// ORDER BY text such as "X DESC", built in gvEmployee_Sorting; an empty string means no sort
    /// column has been chosen.
    /// </summary>
    public string SortConditions
    {
        get
        {
            if (ViewState["SortConditions"] != null)
                return ViewState["SortConditions"].ToString();
            else
                return string.Empty;
        }
        set
        {
            ViewState["SortConditions"] = value;
        }
    }

    /// <summary>
    /// Gets or sets the sort expression so it presists across page loads.
    /// </summary>
    private string PrevSortExpression
    {
        get
        {
            // Holds the last clicked column only until a second click on it, which clears it so
            // that a third click counts as a first click again.
            if (ViewState["PrevSortExpression"] == null)
                return null;

            return (string)ViewState["PrevSortExpression"];
        }
        set { ViewState["PrevSortExpression"] = value; }
    }

    /// <summary>
    /// Gets or sets the sort expression so it persists across page loads.
    /// </summary>
    private string CurrentSortExpression
    {
        get
        {
            if (ViewState["CurrentSortExpression"] == null)
                return null;

            return (string)ViewState["CurrentSortExpression"];
        }
        set { ViewState["CurrentSortExpression"] = value; }
    }

    /// Gets or sets the sort direction so it persists across page loads.
    private SortDirection CurrentSortDirection
    {
        get
        {
            // ResetSort removes this key, so the direction reads as Ascending again after a new
            // search.
            if (ViewState["CurrentSortDirection"] == null)
                return SortDirection.Ascending;

            return (SortDirection)ViewState["CurrentSortDirection"];
        }
        set { ViewState["CurrentSortDirection"] = value; }
    }


    #endregion
    /// <summary>
    /// 页面加载
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Page_Load(object sender, EventArgs e)
    {
        // Marks the response as already expired, so the browser reloads the list rather than
        // showing a cached copy.
        Response.Expires = -1;
        InitializePageRelatedCustomSearch(ModuleID, drpAllSearch);
        // Runs on postbacks too, not just on first load, so the generated filter table exists when
        // GetConditions reads GeneralSearchControl1.ListResult.
        BindSearchControl(); //绑定筛选控件
        if (!this.Page.IsPostBack)
        {
            hfModuleID.Value = ModuleID.ToString();
            if (!string.IsNullOrEmpty(drpAllSearch.SelectedValue))
            {
                // With a saved query already selected, the old session filter list is dropped so
                // the on-page filter is used instead.
                Session["ListResult"] = null;
            }
            this.SearchSelectedValue = null;
            Session.Remove("SearchEmp");
            // "single" hides the checkbox column 0 and name column 2 and shows name column 3;
            // selection then goes through gvEmployee_RowCommand, so OK and Close are hidden.
            // "multi" reverses all of this.
            if (Request.QueryString["SearchType"].ToLower() == "single")
            {
                gvEmployee.Columns[0].Visible = false;
                gvEmployee.Columns[2].Visible = false;
                gvEmployee.Columns[3].Visible = true;
                btnOK.Visible = false;
                btnClose.Visible = false;
            }
            if (Request.QueryString["SearchType"].ToLower() == "multi")
            {
                gvEmployee.Columns[0].Visible = true;
                gvEmployee.Columns[2].Visible = true;
                gvEmployee.Columns[3].Visible = false;
                btnOK.Visible = true;
                btnClose.Visible = true;
            }
            InitMutilLanguage();
            BindGrid(1);
            // If the client-side CheckSelected returns false, the OK postback is cancelled; it
            // gets the grid's client id and a localized warning text.
            btnOK.Attributes["onclick"] = "return CheckSelected('" + gvEmployee.ClientID + "','" + GetMutillanguageForScript("COMMON_Message_Select_Warn") + "')";
        }
        // Attached on every request, postbacks included, so the event raised by the current
        // postback finds its handler.
        drpAllSearch.SelectedIndexChanged += new EventHandler(drpAllSearch_SelectedIndexChanged);
        btnAdvancedSearch.Click += new EventHandler(btnAdvancedSearch_Click);
        btnAdvancedSearch.Visible = RegisterClientBll.CheckProductVerFunction(Lorrolio.CRMS.Entities.ConstantEnum.UserControl.AdvanceSearch);
    }
    /// <summary>
    /// 高级检索按钮事件
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void btnAdvancedSearch_Click(object sender, EventArgs e)
    {
        // Refills the dropdown, restores the stored selection, rebuilds the filter table, then
        // searches with this button as sender so btnSearch_Click keeps Session["ListResult"].
        BindDrpSearch();//绑定查询
        if (this.SearchSelectedValue != null)
        {
            drpAllSearch.SelectedIndex = drpAllSearch.Items.IndexOf(drpAllSearch.Items.FindByValue(base.SearchSelectedValue));
        }
        else
        {
            drpAllSearch.ClearSelection();
        }
        BindSearchControl(); //绑定筛选控件
        btnSearch_Click(sender, e);
        if (string.IsNullOrEmpty(this.drpAllSearch.SelectedValue))
        {
            this.GeneralSearchControl1.Controls.Clear();
        }
    }
    private void BindDrpSearch()
    {
        base.BindDrpSearch(ModuleID, drpAllSearch);//绑定查询
    }
    private void BindSearchControl()
    {
        // A value that converts to 0 means no saved query, and nothing is generated.
        int inttype = Method.FixToInt(drpAllSearch.SelectedValue);
        if (inttype.Equals(0))
        {
            return;
        }
        UserQuery uq = new Lorrolio.CRMS.BLL.CustomSearch.UserQueryBL().GetUserQuery(inttype, ModuleID, false);
        if (null != uq)
        {
            // Stamps the current user's employee number on the query before the filter table is
            // built from it.
            uq.EMP_NO = this.UserInfo.EMP_EMP_NO;
            GeneralSearchControl1.GenerateTable(uq);
        }
    }
    /// <summary>
    /// 查询的下拉框事件
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void drpAllSearch_SelectedIndexChanged(object sender, EventArgs e)
    {
        BindSearchControl();
        // Clearing the selection empties the grid and hides the pager instead of running a search.
        if (!string.IsNullOrEmpty(this.drpAllSearch.SelectedValue))
        {
            btnSearch_Click(sender, e);
        }
        else
        {
            gvEmployee.DataSource = null;
            gvEmployee.DataBind();
            pageUser.Visible = false;
        }
    }
    #region Private Method
    /// <summary>
    /// 初始化多语言
    /// </summary>
    private void InitMutilLanguage()
    {
        // Indices follow the column order in the markup; columns 0 and 1 keep their own headers.
        gvEmployee.Columns[2].HeaderText = GetMutillanguage("SystemSetting_EmpName");
        gvEmployee.Columns[3].HeaderText = GetMutillanguage("SystemSetting_EmpName");
        gvEmployee.Columns[4].HeaderText = GetMutillanguage("SystemSetting_UserID");
        gvEmployee.Columns[5].HeaderText = GetMutillanguage("SystemSetting_Dept");
        gvEmployee.Columns[6].HeaderText = GetMutillanguage("SystemSetting_Post");
        gvEmployee.Columns[7].HeaderText = GetMutillanguage("SystemSetting_Mobile");
        gvEmployee.Columns[8].HeaderText = GetMutillanguage("SystemSetting_Ext");
        gvEmployee.Columns[9].HeaderText = GetMutillanguage("SystemSetting_UserGroup");
        gvEmployee.Columns[10].HeaderText = GetMutillanguage("SystemSetting_Status");
        gvEmployee.Columns[11].HeaderText = GetMutillanguage("SystemSetting_AuthSetting");
    }
    /// <summary>
    /// 绑定GridView
    /// </summary>
    /// <param name="pageIndex">当前页码</param>
    private void BindGrid(int pageIndex)
    {
        // Filled through ref with the total number of matching rows, not the rows on this page; it
        // drives the pager's RecordCount, and 0 disables OK.
        int count = 0;
        if (string.IsNullOrEmpty(Conditions))
        {
            Conditions = GetConditions();
        }
        DataTable dt = employeeBll.GetEmployeeList(PageBase.DefaultPageSize, pageIndex, ref count, Conditions, SortConditions);
        // Replaces the JOB_DESCR and STATE_DESCR values with localized text before binding.
        GetMutillanguageDataTable(dt, new string[] { "JOB_DESCR", "STATE_DESCR" });
        if (count == 0)
        {
            btnOK.Enabled = false;
        }
        else
        {
            btnOK.Enabled = true;
        }
        DataView dv = dt.DefaultView;
        this.gvEmployee.DataSource = dv;
        this.gvEmployee.DataBind();
        pageUser.PageSize = PageBase.DefaultPageSize;
        pageUser.CurrentPageIndex = pageIndex;
        pageUser.RecordCount = count;
        pageUser.CustomInfoText =
            string.Format(GetMutillanguage("COMMON_GridView_Paging_Text"), pageUser.RecordCount, pageUser.PageCount);
    }
    /// <summary>
    /// 获取查询条件
    /// </summary>
    /// <returns></returns>
    private string GetConditions()
    {
        StringBuilder sbWhere = new StringBuilder();

        //菜单权限
        if (!string.IsNullOrEmpty(Request.QueryString["RetureVisit"]))
        {
            // With RetureVisit set, the list is limited to employees whose user account has a
            // USER_CONTROL row for that program with '1' as the 4th UC_CNTL character. EMP000000
            // is excluded, as are deleted employees and those with status 0. Single quotes in the
            // value are doubled before it is placed in the SQL.
            string strVisit = " AND EMP_EMP_NO IN(SELECT USER_EMP_KEY FROM " +
                                  " USERS b INNER JOIN USER_CONTROL c on c.uc_user_id=b.USER_ID " +
                                  " where substring(UC_CNTL,4,1)='1' and UC_PROG='" + Request["RetureVisit"].ToString().Replace("'", "''") + "' AND " +
                                  " USER_EMP_KEY<>N'EMP000000') AND EMP_DEL_FG = 0 AND EMP_STATUS_CD<>0";
            sbWhere.Append(strVisit);
        }
        UserQuery userQuery = new UserQuery();
        // A filter list kept in the session (advanced search keeps it) takes priority over the one
        // on the page.
        if (Session["ListResult"] != null)
        {
            userQuery.ListUserQueryDetail = Session["ListResult"] as List<UserQueryDetail>;
        }
        else
        {
            if (string.IsNullOrEmpty(this.drpAllSearch.SelectedValue))
            {
                // With no list and no saved query, a clause that matches nothing is returned, so
                // the grid stays empty and the RetureVisit part is dropped.
                return " And 1=2 ";
            }
           userQuery.ListUserQueryDetail = GeneralSearchControl1.ListResult as List<UserQueryDetail>;
        }
        // Fills userQuery.UQ_WhereString from the detail list; that string is appended after any
        // RetureVisit clause.
        employeeBll.GetCondition(userQuery, ModuleID);
        if (null != userQuery && !string.IsNullOrEmpty(userQuery.UQ_WhereString))
        {
            sbWhere.Append(userQuery.UQ_WhereString);
        }
        Conditions = sbWhere.ToString();
        return sbWhere.ToString();
    }
    #endregion

    protected void pageUser_PageChanged(object src, ValraLix.PageChangedEventArgs e)
    {
        // Only the page index changes; the cached Conditions and SortConditions are reused.
        this.pageUser.CurrentPageIndex = e.NewPageIndex;
        this.BindGrid(pageUser.CurrentPageIndex);
    }

    /// <summary>
    /// 选择该条数据，并将该条数据存入Session中
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnOK_Click(object sender, EventArgs e)
    {
        // Keyed by employee number, so a duplicate number is added only once. Only rows on the
        // page now bound are read, so boxes checked on other pages are not collected.
        Hashtable ht = new Hashtable();

        foreach (GridViewRow gr in gvEmployee.Rows)
        {
            CheckBox ckbSelect = (CheckBox)gr.FindControl("ckbSelect");
            HiddenField hfEmpNo = (HiddenField)gr.FindControl("hfEmpNo");
            if (ckbSelect.Checked)
            {
                string empno = hfEmpNo.Value;
                EMPLOYEE emp = new EMPLOYEE();
                emp = this.employeeBll.GetModel(empno);
                if (!ht.ContainsKey(empno))
                {
                    ht.Add(empno, emp);
                }
            }
        }
        // Multi mode stores a Hashtable of EMPLOYEE objects here, while gvEmployee_RowCommand
        // stores a single EMPLOYEE under the same key.
        Session["SearchEmp"] = ht;
        this.ExecuteClientFunction("CloseWindow()");
    }

    protected void gvEmployee_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        if (e.CommandName == "Choice")
        {
            // A CommandArgument that is not a string gives null, and then nothing is stored and
            // the window stays open.
            string empno = e.CommandArgument as string;
            if (empno != null)
            {
                EMPLOYEE emp = this.employeeBll.GetModel(empno);
                Session["SearchEmp"] = emp;
                this.ExecuteClientFunction("CloseWindow()");
            }
        }
    }

    protected void btnSearch_Click(object sender, EventArgs e)
    {
        // Clearing Conditions makes BindGrid call GetConditions again, so the new filter takes
        // effect.
        ResetSort();
        Conditions = string.Empty;
        SortConditions = string.Empty;
        //是否清除点击检索前作的筛选
        bool cancelClearSession = true;
        //判断是否为高级检索
        if (sender is Button)
        {
            KYButton btn = sender as KYButton;
            if (btn != null && btn.ID == btnAdvancedSearch.ID)
            {
                cancelClearSession = false;
            }
        }
        if (cancelClearSession)
        {
            Session.Remove("ListResult");
        }
        BindGrid(1);
    }

    protected void gvEmployee_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            CheckBox cb = e.Row.FindControl("ckbSelect") as CheckBox;
            LinkButton lbtnEmployeeName = e.Row.FindControl("lbtnEmployeeName") as LinkButton;

            HiddenField hfUrState = e.Row.FindControl("hfUrState") as HiddenField;
            if (lbtnEmployeeName != null)
            {
                // Rows whose hfUrState is "1" get a disabled name link and checkbox, so they
                // cannot be chosen in either mode.
                if (hfUrState.Value.ToString() == "1")
                {
                    lbtnEmployeeName.Enabled = false;
                    cb.Enabled = false;
                }
            }
        }
    }

    /// <summary>
    /// Sorts the showGridView when a column header is clicked.
    /// </summary>
    protected void gvEmployee_Sorting(object sender, GridViewSortEventArgs e)
    {
        // The first click on column X stores X and keeps the event's direction. A second click on
        // X forces Descending and clears the stored column, giving "X DESC". A click on a
        // different column starts over.
        if (this.PrevSortExpression == e.SortExpression)
        {
            e.SortDirection = SortDirection.Descending;
            this.PrevSortExpression = null;
        }
        else
        {
            this.PrevSortExpression = e.SortExpression;
        }
        this.CurrentSortDirection = e.SortDirection;
        this.CurrentSortExpression = e.SortExpression;
        // 排序
        string sortDir = this.CurrentSortDirection == SortDirection.Ascending ? "ASC" : "DESC";
        string newOrderStatment = string.Empty;
        if (!string.IsNullOrEmpty(this.CurrentSortExpression))
        {
            newOrderStatment = this.CurrentSortExpression + " " + sortDir;

        }
        SortConditions = newOrderStatment;
        // Bolding the header before BindGrid works because the style is set on the column field,
        // which keeps it through data binding.
        this.ChangeHeaders();
        // Sorting always returns to page 1, with the cached Conditions.
        BindGrid(1);
    }

    /// <summary>
    /// Makes the header of the column the user sorted by bold.
    /// </summary>
    private void ChangeHeaders()
    {
        GridViewRow gvr = gvEmployee.HeaderRow;
        for (int i = 0; i < gvr.Cells.Count; i++)
        {
            if (gvr.Cells[i] is DataControlFieldCell)
            {
                DataControlField dcf = ((DataControlFieldCell)gvr.Cells[i]).ContainingField;
                if (dcf.SortExpression != null && dcf.SortExpression == this.CurrentSortExpression)
                {
                    dcf.HeaderStyle.Font.Bold = true;
                }
                else
                {
                    dcf.HeaderStyle.Font.Bold = false;
                }
            }
        }
    }

    /// <summary>
    /// 重置排序
    /// </summary>
    private void ResetSort()
    {
        // Un-bolds the first column whose sort expression matches the current one, then clears the
        // expression and direction so the next sort starts fresh.
        foreach (DataControlField dcf in gvEmployee.Columns)
        {

            if (dcf.SortExpression == CurrentSortExpression)
            {
                dcf.HeaderStyle.Font.Bold = false;
                break;
            }
        }
        this.CurrentSortExpression = null;
        ViewState["CurrentSortDirection"] = null;

    }
}
