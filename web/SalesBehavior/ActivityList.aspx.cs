/*
 * Shows sales activities in a paged, sortable grid, filtered by saved custom-search conditions, by
 * a reminder type from the query string, or by the current employee. Page_Load rebuilds the search
 * controls on every request; on first load it stores permissions in view state, sets up the
 * buttons and column headers, and binds page 1. Search, sort, page change, delete and popup
 * callbacks all end in BindGridView. It builds a WHERE fragment and a sort clause, keeps both in
 * view state and asks ActivityBL for one page of rows. Session key "ListResult" can carry search
 * conditions across rebinds, and rows are fetched only when fromFg is set or conditions exist.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data;
using ValraLix;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Common.Controls;
using Lorrolio.CRMS.BLL;
using Lorrolio.CRMS.BLL.CustomSearch;
using Lorrolio.CRMS.BLL.SystemSetting;
using Lorrolio.CRMS.Entities;

public partial class SalesBehavior_ActivityList : PageBase
{
    /// <summary>
    /// Shared by BindGridView, which calls GetCondition and GetList, and by btnDelete_Click, which
    /// calls Delete.
    /// </summary>
    private ActivityBL activityBll = new ActivityBL();
    private const string PAGE_TITLE = "SMENUFUNC_MENUTEXT_10003_10";

    /// <summary>
    /// Query string from=2 selects 11002; any other value, or none, selects 30100. The value keys
    /// the custom search and hfModuleID, and 11002 also adds an employee restriction in
    /// BindGridView.
    /// </summary>
    public int ModuleID
    {
        get
        {
            if (Method.QueryStringToInt("from") == 2)
            {
                return 11002;
            }
            else
            {
                return 30100;
            }
        }
    }

    /// <summary>
    /// View-state flag that defaults to false. BindGridView queries only when it or saved search
    /// conditions are present.
    /// </summary>
    public bool fromFg
    {
        get
        {
            if (ViewState["FromFg"] == null)
            {
                return false;
            }
            else
            {
                return Convert.ToBoolean(ViewState["FromFg"]);
            }
        }
        set { ViewState["FromFg"] = value; }
    }

    /// <summary>
    /// Set on first load when RmdType is present and cleared by every search. It switches
    /// BindGridView to the reminder filters and adds IsReadFg=0 to row links.
    /// </summary>
    public bool FromLeft
    {
        get
        {
            if (ViewState["FromLeft"] == null)
            {
                return false;
            }
            else
            {
                return Convert.ToBoolean(ViewState["FromLeft"]);
            }
        }
        set { ViewState["FromLeft"] = value; }
    }


    /// <summary>
    /// The permission flags are computed once in AuthenticateUser and kept in view state, so
    /// postbacks reuse them. A missing entry reads as false.
    /// </summary>
    public bool CreateAuth
    {
        get
        {
            if (ViewState["CreateAuth"] == null)
                return false;
            return (bool)ViewState["CreateAuth"];
        }
        set { ViewState["CreateAuth"] = value; }
    }

    public bool UpdateAuth
    {
        get
        {
            if (ViewState["UpdateAuth"] == null)
                return false;
            return (bool)ViewState["UpdateAuth"];
        }
        set { ViewState["UpdateAuth"] = value; }
    }

    public bool DelAuth
    {
        get
        {
            if (ViewState["DelAuth"] == null)
                return false;
            return (bool)ViewState["DelAuth"];
        }
        set { ViewState["DelAuth"] = value; }
    }

    /// <summary>
    /// Comes from the CustomerResource SEARCH permission and decides in RowDataBound whether
    /// customer names stay clickable.
    /// </summary>
    public bool ViewAllCust
    {
        get
        {
            if (ViewState["ViewAllCust"] == null)
                return false;
            return (bool)ViewState["ViewAllCust"];
        }
        set { ViewState["ViewAllCust"] = value; }
    }

    /// <summary>
    /// Holds the last clicked sort column so that gvActivity_Sorting can tell a repeated click from
    /// a new one.
    /// </summary>
    private string PrevSortExpression
    {
        get { return ViewState["PrevSortExpression"] == null ? null : (string)ViewState["PrevSortExpression"]; }
        set { ViewState["PrevSortExpression"] = value; }
    }

    private string CurrentSortExpression
    {
        get { return ViewState["CurrentSortExpression"] == null ? null : (string)ViewState["CurrentSortExpression"]; }
        set { ViewState["CurrentSortExpression"] = value; }
    }

    /// <summary>
    /// Defaults to ascending when view state holds no direction, for example after ResetSort.
    /// </summary>
    private SortDirection CurrentSortDirection
    {
        get
        {
            return ViewState["CurrentSortDirection"] == null ? SortDirection.Ascending : (SortDirection)ViewState["CurrentSortDirection"];
        }
        set { ViewState["CurrentSortDirection"] = value; }
    }

    protected ConstantEnum.LogClass LogClassID
    {
        get
        {
            return ConstantEnum.LogClass.SalesBehavior;
        }
    }

    /// <summary>
    /// 屏幕空间约束
    /// </summary>
    public string Conditions
    {
        // The getter calls ToString on the stored entry, so read it only after BindGridView has
        // assigned it.
        get { return this.ViewState["Conditions"].ToString(); }
        set { this.ViewState["Conditions"] = value; }
    }

    /// <summary>
    /// 排序条件
    /// </summary>
    public string SortJoinConditions
    {
        // The view-state key is spelled "SortJionConditions"; both accessors must keep the same
        // spelling.
        get { return this.ViewState["SortJionConditions"].ToString(); }
        set { this.ViewState["SortJionConditions"] = value; }
    }

    protected int CurrentIndex
    {
        // One-based page index, with 1 when nothing is stored.
        get { return ViewState["CurrentIndex"] != null ? (int)ViewState["CurrentIndex"] : 1; }
        set { ViewState["CurrentIndex"] = value; }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        // Runs on every request, postbacks included, so the dynamically generated search controls
        // exist before event handlers read GeneralSearchControl1.ListResult.
        base.InitializePageRelatedCustomSearch(ModuleID, drpAllSearch);
        BindSearchControl();
        if (!IsPostBack)
        {
            AuthenticateUser();
            // FromLeft must be set before BindGridView(1) below, because it picks the reminder
            // filter branch.
            if (!string.IsNullOrEmpty(Method.QueryString("RmdType")))
            {
                FromLeft = true;
            }
            // AuthenticateUser must run before InitializeControl and SetButtonClick, since both
            // read CreateAuth and DelAuth.
            InitializeControl();
            InitMultiLanguage();
            BindGridView(1);
            SetButtonClick();
        }
        // Handlers are wired outside the IsPostBack check because event wiring done in code is not
        // persisted between requests.
        this.btnAdvancedSearch.Click += new EventHandler(this.btnAdvancedSearch_Click);
        this.drpAllSearch.SelectedIndexChanged += new EventHandler(this.drpAllSearch_SelectedIndexChanged);
        this.btnAdvancedSearch.Visible = RegisterClientBll.CheckProductVerFunction(ConstantEnum.UserControl.ManageUserGeneralSearch);
    }

    #region 权限判斷

    /// <summary>
    /// Runs the menu authorization review, then stores the create, update and delete flags for this
    /// menu and the customer-search flag.
    /// </summary>
    private void AuthenticateUser()
    {
        ConstantEnum.UserControl TargetMenu = ConstantEnum.UserControl.SalesBehavior;
        base.AuthorizationReview(TargetMenu);
        CreateAuth = Authorization.Validate(base.UserInfo.USER_ID, TargetMenu, ConstantEnum.Operate.CREATE);
        UpdateAuth = Authorization.Validate(base.UserInfo.USER_ID, TargetMenu, ConstantEnum.Operate.UPDATE);
        DelAuth = Authorization.Validate(base.UserInfo.USER_ID, TargetMenu, ConstantEnum.Operate.DELETE);
        ViewAllCust = Authorization.Validate(base.UserInfo.USER_ID, ConstantEnum.UserControl.CustomerResource, ConstantEnum.Operate.SEARCH);
    }

    #endregion 权限判斷

    /// <summary>
    /// 统一初始化页面控件
    /// </summary>
    private void InitializeControl()
    {
        // Exposes the module ID to the page markup and client script.
        this.hfModuleID.Value = ModuleID.ToString();
        //如果是高级搜索返回(而非点击搜索按钮)，则跳过会话缓存(不然会造成:从第二次高级搜索返回后，查询显示的结果行数还会显示第一次的结果行数)
        if (!string.IsNullOrEmpty(this.drpAllSearch.SelectedValue))
        {
            this.Session["ListResult"] = null;
        }

        //查询过，再点击重置时，设置为空
        base.SearchSelectedValue = null;

        // Both the top and bottom copies of each button follow the same permission.
        btnNewUp.Visible = btnNew.Visible = this.CreateAuth;
        btnDeleteUp.Visible = btnDelete.Visible = this.DelAuth;
        hfLoad.Value = "1";
    }

    /// <summary>
    /// 显示高级搜索
    /// </summary>
    private void btnAdvancedSearch_Click(object sender, EventArgs e)
    {
        // Rebinds the saved-query list, then restores the remembered selection by value or clears
        // it.
        BindDrpSearch();
        if (base.SearchSelectedValue != null)
        {
            this.drpAllSearch.SelectedIndex = this.drpAllSearch.Items.IndexOf(this.drpAllSearch.Items.FindByValue(base.SearchSelectedValue));
        }
        else
        {
            this.drpAllSearch.ClearSelection();
        }
        this.BindSearchControl();
        // Passes the advanced-search button as sender, so btnSearch_Click keeps the session
        // conditions instead of removing them.
        this.btnSearch_Click(sender, e);
        // With no saved query selected, the generated condition controls are dropped.
        if (string.IsNullOrEmpty(this.drpAllSearch.SelectedValue))
        {
            this.GeneralSearchControl1.Controls.Clear();
        }
    }

    /// <summary>
    /// 绑定下拉框
    /// </summary>
    private void BindDrpSearch()
    {
        base.BindDrpSearch(ModuleID, this.drpAllSearch);
    }

    /// <summary>
    /// 绑定选择的项目
    /// </summary>
    private void BindSearchControl()
    {
        //跟基本设置同步
        int id = Method.FixToInt(this.drpAllSearch.SelectedValue);
        // A zero id means no saved query is selected, so nothing is generated.
        if (id.Equals(0))
        {
            return;
        }
        var uq = new UserQueryBL().GetUserQuery(id, this.ModuleID, false);
        if (uq != null)
        {
            // The query is tied to the current employee before its condition table is generated.
            uq.EMP_NO = UserInfo.EMP_EMP_NO;
            this.GeneralSearchControl1.GenerateTable(uq);
        }
    }

    /// <summary>
    /// 条件查询下拉框改变
    /// </summary>
    private void drpAllSearch_SelectedIndexChanged(object sender, EventArgs e)
    {
        // The dropdown is the sender here, so btnSearch_Click removes the session conditions and
        // uses the freshly generated controls.
        this.BindSearchControl();
        this.btnSearch_Click(sender, e);
    }

    /// <summary>
    /// 初始化多语言
    /// </summary>
    private void InitMultiLanguage()
    {
        // Indexes 2 to 12 must match the column order in the markup. Columns 0 and 1 keep their
        // markup headers.
        gvActivity.Columns[2].HeaderText = GetMutillanguage("SalesBehavior_ActType");
        gvActivity.Columns[3].HeaderText = GetMutillanguage("SalesBehavior_ActKey");
        gvActivity.Columns[4].HeaderText = GetMutillanguage("SalesBehavior_ActSubject");
        gvActivity.Columns[5].HeaderText = GetMutillanguage("SalesBehavior_lblCustName");
        gvActivity.Columns[6].HeaderText = GetMutillanguage("Activity_RelateModule_CD_DESC");
        gvActivity.Columns[7].HeaderText = GetMutillanguage("CustomerService_ComplaintState");
        gvActivity.Columns[8].HeaderText = GetMutillanguage("SalesBehavior_ActPlanStartDt");
        gvActivity.Columns[9].HeaderText = GetMutillanguage("SalesBehavior_ActPlanEndDt");
        gvActivity.Columns[10].HeaderText = GetMutillanguage("SalesBehavior_ActRealStartDt");
        gvActivity.Columns[11].HeaderText = GetMutillanguage("SalesBehavior_ActRealEndDt");
        gvActivity.Columns[12].HeaderText = GetMutillanguage("COMMON_EditInfo_CreateDT");
    }

    /// <summary>
    /// 绑定GridView中的按钮Click事件
    /// </summary>
    private void SetButtonClick()
    {
        //批量删除按钮
        this.btnDelete.Attributes["onclick"] = "return ShowConfirm('gvActivity','" + base.GetMutillanguageForScript("COMMON_Message_Delete_Confirm") + "','" + base.GetMutillanguageForScript("COMMON_Message_Delete_Warn") + "')";
        // Both delete buttons ask for confirmation through ShowConfirm on gvActivity before
        // posting back.
        this.btnDeleteUp.Attributes["onclick"] = "return ShowConfirm('gvActivity','" + base.GetMutillanguageForScript("COMMON_Message_Delete_Confirm") + "','" + base.GetMutillanguageForScript("COMMON_Message_Delete_Warn") + "')";
        //新建，点击后跳转到详细页面
        if (CreateAuth)
        {
            btnNewUp.Visible = btnNew.Visible = true;
            // op=1 opens the detail page in create mode in a 750 by 715 dialog.
            ShowModalDialog2(btnNew, PAGE_TITLE, "SalesBehavior/ActivityInfo.aspx?op=" + 1, 750, 715, true);
            ShowModalDialog2(btnNewUp, PAGE_TITLE, "SalesBehavior/ActivityInfo.aspx?op=" + 1, 750, 715, true);
        }
    }

    /// <summary>
    /// 转义SQL字符串中的单引号
    /// </summary>
    private static string EscapeSqlText(string value)
    {
        // Doubles single quotes so a value stays inside an N'...' literal, for example O'Neil
        // becomes O''Neil. Null stays null.
        return value == null ? null : value.Replace("'", "''");
    }

    /// <summary>
    /// 绑定Grid
    /// </summary>
    /// <param name="currentIndex">当前页Index</param>
    private void BindGridView(int currentIndex)
    {
        // The index is stored first so that later rebinds know the current page.
        this.CurrentIndex = currentIndex;
        DataTable dt = new DataTable();
        int counter = 0;
        //获取缓存好的查询条件
        UserQuery uq = new UserQuery();
        // Conditions in the session take precedence over whatever the generated search control
        // currently returns.
        if (Session["ListResult"] != null)
        {
            uq.ListUserQueryDetail = Session["ListResult"] as List<UserQueryDetail>;
        }
        else
        {
            uq.ListUserQueryDetail = this.GeneralSearchControl1.ListResult;
        }
        // Fills uq.UQ_WhereString from the condition list; the normal branch below reads that
        // string.
        activityBll.GetCondition(uq, ModuleID);//组合查询条件
        string strWhere = "";
        string empNo = EscapeSqlText(UserInfo.EMP_EMP_NO);
        // Without FromLeft the custom-search WHERE string is used. With FromLeft only RmdType "28"
        // or "34" adds a filter, and any other value leaves it empty.
        if (!this.FromLeft)
        {
            if (!string.IsNullOrEmpty(uq.UQ_WhereString))
            {
                strWhere = uq.UQ_WhereString;
            }
        }
        else
        {
            string rmd = Method.QueryString("RmdType");
            // Matches reminders due by now with the reminder flag set, status not 2, relate type
            // 1, and the employee as assignee or as a multi-selected participant.
            if (rmd == "28")
            {
                // The employee number is escaped before being placed inside N'...' literals.
                // DateTime.Now is written in the invariant yyyy-MM-dd HH:mm:ss form.
                strWhere = string.Format(" and RMD_RMIND_TIME <=N'{0:yyyy-MM-dd HH:mm:ss}' AND ISNULL(ACT_REMIND_FG,0) =1 AND ACT_STATUS!=2 AND  RMD_RELATE_TYP_CD=1  AND (ACT_ASSIGN_TO=N'{1}' OR EXISTS(SELECT 1 FROM dbo.MULTI_SELECT WHERE MS_RALATION_KEY=RMD_RELATE_KEY AND MS_RALATION_CLASS='Activity' AND MS_SELECT_KEY=N'{1}')) ", DateTime.Now, empNo);
            }
            else if (rmd == "34")
            {
                //行事曆特殊处理
                strWhere = string.Format(" and   EXISTS(SELECT 1 FROM dbo.SYS_REMIND SR INNER JOIN Activity_Opinions AO ON SR.RMD_CUST_KEY=convert(nvarchar,AO.AO_KEY,20) WHERE AO.AO_ACT_KEY=ACT_KEY  AND RMD_TYPE=1000  AND RMD_EMP_ID=N'{0}') \r\n                AND (ACT_ASSIGN_TO=N'{0}' OR EXISTS(SELECT 1 FROM dbo.MULTI_SELECT WHERE MS_RALATION_KEY=Act_Key AND MS_RALATION_CLASS='Activity' AND MS_SELECT_KEY=N'{0}')) ", empNo);
                // This extra EXISTS condition is appended only in the "34" branch.
                strWhere += " AND EXISTS(SELECT 1 FROM SETREMID WHERE SR_ID=30 AND SR_FG=1) ";
            }


        }
        // Appended after whichever branch ran. Every fragment starts with "and", so it extends a
        // condition built elsewhere.
        if (ModuleID == 11002)
        {
            strWhere += string.Format(" AND ACT_STATUS!=2  and ACT_ASSIGN_TO=N'{0}' ", empNo);
        }
        this.Conditions = strWhere;//屏幕要约束
        // For example, sorting by ACT_SUBJECT descending gives "ACT_SUBJECT DESC". With no sort
        // column the clause stays empty.
        string sortDir = this.CurrentSortDirection == SortDirection.Ascending ? "ASC" : "DESC";
        string sortOrder = string.Empty;
        if (!string.IsNullOrEmpty(this.CurrentSortExpression))
        {
            sortOrder = this.CurrentSortExpression + " " + sortDir;
        }
        this.SortJoinConditions = sortOrder;
        bool hasUQ = false;
        // An empty or missing condition list also clears the generated controls.
        if (uq.ListUserQueryDetail != null && uq.ListUserQueryDetail.Count > 0)
        {
            hasUQ = true;
        }
        else
        {
            this.GeneralSearchControl1.Controls.Clear();
        }
        //从左边"我的活动"进来的，和第一次点击左边菜单时，不显示任何数据
        if (fromFg || hasUQ)
        {
            // Otherwise dt stays an empty table and counter stays 0, so the grid shows no rows and
            // the pager reports 0 records.
            dt = activityBll.GetList(currentIndex, sortOrder, UserInfo.EMP_EMP_NO, strWhere, ref counter);
        }
        this.gvActivity.DataSource = dt;
        this.gvActivity.DataBind();
        #region 分页控件相关
        this.pageItem.CurrentPageIndex = currentIndex;
        this.pageItem.PageSize = PageBase.DefaultPageSize;
        // counter is filled by GetList through ref and drives the pager's page count.
        this.pageItem.RecordCount = counter;
        // The localized format receives the record count as {0} and the page count as {1}.
        this.pageItem.CustomInfoText = string.Format(base.GetMutillanguage("COMMON_GridView_Paging_Text"), this.pageItem.RecordCount, this.pageItem.PageCount);
        #endregion 分页控件相关

        //设置批量删除按钮是否可用
        btnDelete.Enabled = UIHelper.CtrlDeleteBtnEnable(this.gvActivity, "chkSelect");
        // The top delete button mirrors the enabled state computed for the bottom one.
        btnDeleteUp.Enabled = btnDelete.Enabled;
    }

    /// <summary>
    /// 重置排序，把字段的链接设为正常样式
    /// </summary>
    private void ResetSort()
    {
        // Removes bold from the header of the current sort column, then clears the column and
        // direction so the next bind is unsorted and ascending. PrevSortExpression is left as it
        // is.
        foreach (DataControlField field in this.gvActivity.Columns)
        {
            if (field.SortExpression == this.CurrentSortExpression)
            {
                field.HeaderStyle.Font.Bold = false;
                break;
            }
        }
        this.CurrentSortExpression = null;
        ViewState["CurrentSortDirection"] = null;
    }

    /// <summary>
    /// 改变表头列的显示样式
    /// 点击那列，那列Bold显示
    /// </summary>
    private void ChangeHeaders()
    {
        // Bolds only the header whose SortExpression equals the current one and unbolds the rest.
        // Cells that are not DataControlFieldCell are skipped.
        GridViewRow headerRow = this.gvActivity.HeaderRow;

        for (int cellIndex = 0; cellIndex < headerRow.Cells.Count; cellIndex++)
        {
            if (headerRow.Cells[cellIndex] is DataControlFieldCell)
            {
                DataControlField field = ((DataControlFieldCell)headerRow.Cells[cellIndex]).ContainingField;
                if (field.SortExpression != null && field.SortExpression == this.CurrentSortExpression)
                    field.HeaderStyle.Font.Bold = true;
                else
                    field.HeaderStyle.Font.Bold = false;
            }
        }
    }

    /// <summary>
    /// Clears FromLeft so the custom-search conditions apply again, and resets sorting before
    /// rebinding.
    /// </summary>
    protected void btnSearch_Click(object sender, EventArgs e)
    {
        this.FromLeft = false;
        this.ResetSort();
        if (hiddisplay.Value == "0")
        {
            hiddisplay.Value = "0";
        }
        else
        {
            hiddisplay.Value = "1";
        }

        //判断是否是点击高级搜索按钮
        bool removeListResult = true;
        // Only the button with ID btnAdvancedSearch keeps the session conditions. The dropdown and
        // any other sender remove them.
        if (sender is Button)
        {
            KYButton btn = sender as KYButton;
            if (btn != null && btn.ID == "btnAdvancedSearch")
            {
                removeListResult = false;
            }
        }
        //如果是点击查询按钮，则刷新会话里的查询条件，如果是高级搜索返回，则跳过会话
        if (removeListResult)
        {
            Session.Remove("ListResult");
        }
        //如果下拉框查询为空，则跳过缓存
        if (string.IsNullOrEmpty(this.drpAllSearch.SelectedValue))
        {
            this.fromFg = false;
        }
        // Drops any "strWhere" entry so no earlier condition is reused from view state.
        ViewState.Remove("strWhere");
        // Tells the page markup that a search has run.
        hfIsSearch.Value = "1";
        BindGridView(1);
        //如果查询结果只有一行，自动弹出详细页面
        if (this.pageItem.RecordCount == 1)
        {
            // With exactly one record, ShowModalDialog is called on the first row's key link with
            // op=0 and that row's key.
            var lbtnActKey = gvActivity.Rows[0].FindControl("lnkActKey") as LinkButton;
            HiddenField hfCustKey = gvActivity.Rows[0].FindControl("hfActCusKey") as HiddenField;
            ShowModalDialog(lbtnActKey, PAGE_TITLE, "SalesBehavior/ActivityInfo.aspx?op=" + 0 + "&ACT_KEY=" + lbtnActKey.Text, 750, 715, false);
        }
    }

    protected void gvActivity_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        // Runs once per data row and decides which links and buttons that row offers.
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            ImageButton ibtnEdit = e.Row.FindControl("ibtnEdit") as ImageButton;
            HiddenField hfCustKey = e.Row.FindControl("hfActCusKey") as HiddenField;
            CheckBox chkSelect = e.Row.FindControl("chkSelect") as CheckBox;
            var lnkActKey = e.Row.FindControl("lnkActKey") as LinkButton;
            LinkButton lbtnCustomerName = e.Row.FindControl("lbtnCustomerName") as LinkButton;
            HiddenField hfCustRel = e.Row.FindControl("hfCustRel") as HiddenField;
            HiddenField hfProcesser = e.Row.FindControl("hfProcesser") as HiddenField;
            HiddenField hfEmpRel = e.Row.FindControl("hfEmpRel") as HiddenField;

            bool updateAuth = this.UpdateAuth;
            bool deleteAuth = this.DelAuth;
            // A row with hfEmpRel of 0 or less loses edit and delete even when the page grants
            // them. For example, UpdateAuth true with hfEmpRel "0" gives a disabled edit icon.
            if (Method.FixToInt(hfEmpRel.Value) <= 0)//不是当前员工相关的活动，则不允许编辑和删除
            {
                updateAuth = false;
                deleteAuth = false;
            }

            if (ibtnEdit != null)
            {
                if (updateAuth)
                {
                    // op=2 opens the edit page and passes the employee relation, the activity key
                    // and the current RmdType.
                    ShowModalDialog2(ibtnEdit, PAGE_TITLE, "SalesBehavior/ActivityInfo.aspx?op=" + 2 + "&EmpRel=" + hfEmpRel.Value + "&ACT_KEY=" + lnkActKey.Text + "&RmdType=" + Method.QueryString("RmdType"), 750, 715, true);
                }
                else
                {
                    ibtnEdit.ImageUrl = "~/images/disedit.png";
                    ibtnEdit.Enabled = false;
                }

                // Disabling the checkbox keeps the row out of batch delete, because
                // btnDelete_Click deletes only checked rows.
                if (!deleteAuth)
                {
                    chkSelect.Enabled = false;
                }
            }
            // Without the view-all permission and with hfCustRel "0", the customer name becomes
            // disabled text. Otherwise it opens the customer page in view mode.
            if (!ViewAllCust && hfCustRel.Value == "0")
            {
                lbtnCustomerName.Enabled = false;
                lbtnCustomerName.Text = HtmlEcodeToText(lbtnCustomerName.Text);
            }
            else
            {
                ShowModalDialog2(lbtnCustomerName, "CustomerResource_CustomerInfo", "CustomerResource/EditCustInfo.aspx?op=view&custkey=" + hfCustKey.Value, 928, 712, true);
            }
            // op=0 opens the activity read-only. Rows reached from a reminder also carry
            // IsReadFg=0.
            string param = "SalesBehavior/ActivityInfo.aspx?op=" + 0 + "&EmpRel=" + hfEmpRel.Value + "&ACT_KEY=" + lnkActKey.Text + "&RmdType=" + Method.QueryString("RmdType");
            if (this.FromLeft)
            {
                param += "&IsReadFg=0";
            }
            ShowModalDialog2(lnkActKey, PAGE_TITLE, param, 750, 715, true);
        }
    }

    protected void gvActivity_Sorting(object sender, GridViewSortEventArgs e)
    {
        // A second click on the same column forces descending and clears PrevSortExpression. The
        // third click then keeps whatever direction the grid supplies and records the column
        // again.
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

        // Headers are restyled before the rebind, and sorting always returns to page 1.
        ChangeHeaders();
        this.BindGridView(1);
    }

    protected void pageUser_PageChanged(object src, PageChangedEventArgs e)
    {
        // Keeps the same conditions and sort and binds the requested page.
        pageItem.CurrentPageIndex = e.NewPageIndex;
        BindGridView(e.NewPageIndex);
    }

    /// <summary>
    /// Clears sorting and shows page 1 again.
    /// </summary>
    protected void btnNew_Click(object sender, EventArgs e)
    {
        ResetSort();
        this.BindGridView(1);
    }

    protected void btnDelete_Click(object sender, EventArgs e)
    {
        // Walks only the rows of the current page. Each successful delete is logged; the first
        // failure shows a message and stops, and earlier deletions remain.
        foreach (GridViewRow row in gvActivity.Rows)
        {
            LinkButton lnkActKey = row.FindControl("lnkActKey") as LinkButton;
            CheckBox chkSelect = row.FindControl("chkSelect") as CheckBox;
            if (chkSelect != null && chkSelect.Checked && lnkActKey != null && !string.IsNullOrEmpty(lnkActKey.Text))
            {
                var deleted = activityBll.Delete(lnkActKey.Text);
                if (!deleted)
                {
                    base.DisplayClientMessageByLanKey("COMMON_Message_Delete_Failed");
                    break;
                }
                else
                {
                    base.WriteBusinessLog(this.LogClassID, lnkActKey.Text, base.UserInfo.EMP_EMP_NO, ConstantEnum.LogEditType.Delete);
                }
            }
        }
        // Rebinds even after a failure, so the grid reflects what was actually deleted.
        this.BindGridView(1);
    }

    /// <summary>
    /// Rebinding to page 1 drops the current page position but keeps sort and conditions.
    /// </summary>
    protected void btnEdit_Click(object sender, EventArgs e)
    {
        //弹出页面在关闭前触发该事件 刷新当前页面
        this.BindGridView(1);
    }

    protected void lbtnCustomerName_Click(object sender, EventArgs e)
    {
        // Rebinds page 1 with the current conditions and sort.
        BindGridView(1);
    }

    protected void lnkActKey_Click(object sender, EventArgs e)
    {
        // Rebinds page 1 with the current conditions and sort.
        BindGridView(1);
    }
}
