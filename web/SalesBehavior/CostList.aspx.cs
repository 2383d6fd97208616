/*
 * Lists cost records in a paged, sortable grid, filtered by a saved custom query and by a clause
 * that limits rows to employees related to the current user. Page_Load rebuilds the search
 * controls on every request, and on the first load it sets up the buttons and binds page one.
 * Every search, sort, page, edit or delete event ends in initGrid. initGrid first syncs audit
 * statuses, then builds the WHERE text (cached in ViewState), fetches one page through CBL and
 * binds it. Sort state and department rights live in ViewState, and search criteria may come from
 * Session["ListResult"]. gvCostList_RowDataBound then decides, row by row, whether editing and
 * selecting for delete are allowed.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.Entities.SalesBehavior;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.BLL.SalesBehavior;
using Lorrolio.CRMS.BLL.FlowAudit;
using System.Collections.Generic;
using System.Text;
using Lorrolio.CRMS.Common.Controls;
using Lorrolio.CRMS.BLL.CustomSearch;
using Lorrolio.CRMS.BLL.SystemSetting;


public partial class SalesBehavior_CostList : PageBase
{

    #region Field

    /// <summary>
    /// Module key used to load saved queries, build conditions and pick the page's custom search
    /// entries.
    /// </summary>
    public int ModuleID = (int)ConstantEnum.UserControl.FEE_EXPENSE_STD;
    #endregion

    #region Property

    /// <summary>
    /// Defaults to true while ViewState holds nothing. CheckAuthInDept only ever sets it to false,
    /// so once cleared it stays false for the life of the page's ViewState.
    /// </summary>
    protected bool UpdateAuthInDept
    {
        get
        {
            return ViewState["UpdateAuthInDept"] == null ? true : (bool)ViewState["UpdateAuthInDept"];
        }
        set
        {
            ViewState["UpdateAuthInDept"] = value;
        }
    }
    /// <summary>
    /// Same rule as UpdateAuthInDept: true by default, and once set to false it is never restored.
    /// </summary>
    protected bool DeleteAuthInDept
    {
        get
        {
            return ViewState["DeleteAuthInDept"] == null ? true : (bool)ViewState["DeleteAuthInDept"];
        }
        set
        {
            ViewState["DeleteAuthInDept"] = value;
        }
    }

    /// <summary>
    /// Current sort column passed to CBL.GetList. It stays empty until InitSortPara or SetSortPara
    /// sets it.
    /// </summary>
    private string SortFiledString
    {
        get { return Method.FixToString(ViewState["SortFiledString"]); }
        set { ViewState["SortFiledString"] = value; }
    }

    /// <summary>
    /// Either "ASC" or "DESC", or empty before the first sort is set.
    /// </summary>
    private string SortDirectionString
    {
        get { return Method.FixToString(ViewState["SortDirectionString"]); }
        set { ViewState["SortDirectionString"] = value; }
    }

    #endregion

    #region Event

    //用于初始化
    protected void Page_Load(object sender, EventArgs e)
    {
        // Runs on postbacks too, so the query-driven controls exist again before event handlers
        // read their values.
        InitializePageRelatedCustomSearch(ModuleID, drpAllSearch);
        BindSearchControl();
        if (!IsPostBack)
        {
            hfModuleID.Value = ModuleID.ToString();
            // A saved query already selected on first load makes any criteria left in Session from
            // an earlier visit stale, so they are dropped.
            if (!string.IsNullOrEmpty(drpAllSearch.SelectedValue))
            {
                Session["ListResult"] = null;
            }
            SearchSelectedValue = null;
            hfLoad.Value = "1";
            AuthorizationReview(ConstantEnum.UserControl.FEE_EXPENSE_STD);
            ShowModalDialog2(btnNew, "SMENUFUNC_MENUTEXT_10003_9", "SalesBehavior/CostInfo.aspx?op=new&FeeNo=", 730, 500, true);
            ShowModalDialog2(btnNewUp, "SMENUFUNC_MENUTEXT_10003_9", "SalesBehavior/CostInfo.aspx?op=new&FeeNo=", 730, 500, true);
            btnDelete.Attributes["onclick"] = "return ShowConfirm('gvCostList','" + GetMutillanguageForScript("COMMON_Message_Delete_Confirm") + "','" + GetMutillanguageForScript("COMMON_Message_Delete_Warn") + "')";
            btnDeleteUp.Attributes["onclick"] = "return ShowConfirm('gvCostList','" + GetMutillanguageForScript("COMMON_Message_Delete_Confirm") + "','" + GetMutillanguageForScript("COMMON_Message_Delete_Warn") + "')";
            btnNew.Visible = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.FEE_EXPENSE_STD, ConstantEnum.Operate.Write);
            btnDelete.Visible = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.FEE_EXPENSE_STD, ConstantEnum.Operate.Delete);
            btnNewUp.Visible = btnNew.Visible;
            btnDeleteUp.Visible = btnDelete.Visible;
            MulLanguage();
            initGrid(FirstPageIndex);
        }
        // Handlers attached at runtime are not kept across requests, so they are wired again on
        // every load.
        btnAdvancedSearch.Click += new EventHandler(btnAdvancedSearch_Click);
        drpAllSearch.SelectedIndexChanged += new EventHandler(drpAllSearch_SelectedIndexChanged);
        btnAdvancedSearch.Visible = RegisterClientBll.CheckProductVerFunction(ConstantEnum.UserControl.FULLTEXT_SEARCH);
    }

    private void MulLanguage()
    {
        // Headers are set by fixed column position, so reordering the grid's columns in the markup
        // puts labels on the wrong columns.
        gvCostList.Columns[2].HeaderText = GetMutillanguage("SalesBehavior_FeeNO");
        gvCostList.Columns[3].HeaderText = GetMutillanguage("SalesBehavior_FeeOcccurDT");
        gvCostList.Columns[4].HeaderText = GetMutillanguage("SalesBehavior_FeeRelationCust");
        gvCostList.Columns[5].HeaderText = GetMutillanguage("SalesBehavior_ContractNo");
        gvCostList.Columns[6].HeaderText = GetMutillanguage("SalesBehavior_FeeTpye");
        gvCostList.Columns[7].HeaderText = GetMutillanguage("SalesBehavior_FeeExpense");
        gvCostList.Columns[8].HeaderText = GetMutillanguage("SalesBehavior_FeeDetailDescription");
        gvCostList.Columns[9].HeaderText = GetMutillanguage("SalesBehavior_FeePaystatus");
        gvCostList.Columns[10].HeaderText = GetMutillanguage("SalesBehavior_FeeEMP");
        // Column 7 holds the fee amount and gets the configured currency format.
        Lorrolio.CRMS.BLL.CRMSetting.FormatManager.SetBoundFieldDataFormatString_Currency(gvCostList.Columns[7]);
    }

    /// <summary>
    /// Restores the earlier saved-query choice after the dropdown is refilled. It then calls
    /// btnSearch_Click with this button as sender, which keeps Session["ListResult"] instead of
    /// clearing it.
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
            GeneralSearchControl1.Controls.Clear();
        }
    }

    private void BindDrpSearch()
    {
        BindDrpSearch(ModuleID, drpAllSearch);
    }

    /// <summary>
    /// A sender that is not the advanced-search button makes btnSearch_Click discard
    /// Session["ListResult"], so the newly chosen query's criteria are used.
    /// </summary>
    void drpAllSearch_SelectedIndexChanged(object sender, EventArgs e)
    {
        BindSearchControl();
        btnSearch_Click(sender, e);
    }
    /// <summary>
    /// 绑定查询控件
    /// </summary>
    private void BindSearchControl()
    {
        // No selection, or a value that yields 0, leaves the search control as it is.
        int id = Method.FixToInt(drpAllSearch.SelectedValue);
        if (id.Equals(0))
        {
            return;
        }
        UserQueryBL queryBL = new UserQueryBL();
        UserQuery userQuery = queryBL.GetUserQuery(id, ModuleID, false);
        if (userQuery != null)
        {
            // The current employee number is set on the query before the table is generated from
            // it.
            userQuery.EMP_NO = UserInfo.EMP_EMP_NO;
            GeneralSearchControl1.GenerateTable(userQuery);
        }
    }

    /// <summary>
    /// 更新审核状态
    /// </summary>
    private void UpdateFeeStatus()
    {
        // Runs before every grid bind. For each fee row whose SCS_AUDIT_STATUS is 2 and whose
        // AU_STAT_CD is present, the AU_STAT_CD value is written back through SetFeeAuditStatus.
        System.Data.DataTable table = CBL.GetFees();
        if (table != null && table.Rows.Count > 0)
        {
            AuditBLL BLL = new AuditBLL();
            foreach (DataRow dr in table.Rows)
            {
                string scsKey = dr["SCS_KEY"].ToString();
                string scsAuditStatus = dr["SCS_AUDIT_STATUS"].ToString();
                string auStatCD = dr["AU_STAT_CD"].ToString();
                if (!string.IsNullOrEmpty(scsAuditStatus) && !string.IsNullOrEmpty(auStatCD))
                {
                    // Convert.ToInt32 throws if the column holds non-numeric text, which would
                    // abort the whole list load.
                    int status = Convert.ToInt32(scsAuditStatus);
                    if (status == 2)
                    {
                        BLL.SetFeeAuditStatus(scsKey, Method.FixToInt(auStatCD));
                    }

                }
            }
        }
    }

    /// <summary>
    /// Index is the page to fetch, and pageSize is always DefaultPageSize.
    /// </summary>
    private void initGrid(int Index)
    {
        UpdateFeeStatus();

        int totalRecords = 0;
        int pageSize = DefaultPageSize;
        int value = Method.FixToInt(drpAllSearch.SelectedValue);

        UserQuery userQuery = new UserQuery();
        //点击搜索按钮的时候保存搜索条件
        if (Session["ListResult"] != null)
        {
            userQuery.ListUserQueryDetail = Session["ListResult"] as List<UserQueryDetail>;
        }
        else
        {
            userQuery.ListUserQueryDetail = GeneralSearchControl1.ListResult;
        }
        CBL.GetCondition(userQuery, ModuleID);
        CheckAuthInDept();
        DataTable dt = new System.Data.DataTable();

        // With no criteria, no query runs: the grid binds an empty table and the pager shows 0
        // records.
        if (userQuery.ListUserQueryDetail != null && userQuery.ListUserQueryDetail.Count > 0)
        {
            string condition = conditions(userQuery);
            // An over-long condition returns before binding, so the grid and pager keep whatever
            // the previous request showed.
            if (!ConditionLengthIsValid(condition))
            {
                return;
            }

            dt = CBL.GetList(condition, SortFiledString, SortDirectionString, pageSize, Index, UserInfo.EMP_EMP_NO, out totalRecords);

        }
        else
        {
            GeneralSearchControl1.Controls.Clear();
        }
        // Translates the type and status name columns in place before binding.
        GetMutillanguageDataTable(dt, "SCI_COSTS_TYPE_NAME", "SCS_STATUS_NAME", "SCS_AUDIT_STATUS_NAME");
        this.gvCostList.DataSource = dt;
        this.gvCostList.DataBind();
        pageItem.CurrentPageIndex = Index;
        pageItem.PageSize = DefaultPageSize;
        pageItem.RecordCount = totalRecords;
        pageItem.CustomInfoText = string.Format(GetMutillanguage("COMMON_GridView_Paging_Text"), pageItem.RecordCount, pageItem.PageCount);
        // The delete buttons follow the grid as just bound, judged from its chkSelect boxes.
        btnDelete.Enabled = UIHelper.CtrlDeleteBtnEnable(gvCostList, "chkSelect");
        btnDeleteUp.Enabled = btnDelete.Enabled;
    }
    /// <summary>
    /// These rights are read from the EMP_DETAIL module, not from the fee module. Without them,
    /// gvCostList_RowDataBound limits edit and delete to the user's own rows.
    /// </summary>
    private void CheckAuthInDept()
    {
        if (!Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.EMP_DETAIL, ConstantEnum.Operate.Delete))
        {
            DeleteAuthInDept = false;
        }
        if (!Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.EMP_DETAIL, ConstantEnum.Operate.Update))
        {
            UpdateAuthInDept = false;
        }
    }
    /// <summary>
    /// The built text is cached in ViewState["strWhere"]. Later paging or sorting reuses it and
    /// ignores uq, until btnSearch_Click removes the cache.
    /// </summary>
    private string conditions(UserQuery uq)
    {
        StringBuilder sb = new StringBuilder();
        if (ViewState["strWhere"] != null)
        {
            sb.Append(ViewState["strWhere"].ToString());
        }
        else
        {
            //用户数据权限
            string empNo = UserInfo.EMP_EMP_NO == null ? null : UserInfo.EMP_EMP_NO.Replace("'", "''");
            sb.AppendFormat(" and sc.SCS_EMP_NO IN (SELECT EMP_EMP_NO FROM V_GetAllRelEmp WHERE DL_EMP_NO=N'{0}') ", empNo);
            if (uq != null && !string.IsNullOrEmpty(uq.UQ_WhereString))
            {
                // The saved query's own WHERE text is appended after the employee clause, so it
                // must start with its own connector such as " and".
                sb.Append(uq.UQ_WhereString);
            }
            ViewState["strWhere"] = sb.ToString();
        }
        return sb.ToString();
    }
    //初始化排序参数
    private void InitSortPara()
    {
        // Clears the bold header of the column that was sorted before resetting to the default.
        foreach (DataControlField field in gvCostList.Columns)
        {
            if (field.SortExpression == SortFiledString)
            {
                field.HeaderStyle.Font.Bold = false;
                break;
            }
        }
        // The default sort is SCS_KEY ascending.
        SortFiledString = "SCS_KEY";
        SortDirectionString = "ASC";
    }
    private void SetSortPara(string newSortFiled)
    {
        // Clicking the same column toggles the direction. Sorting SCS_KEY three times goes from
        // ASC to DESC to ASC, while a new column always starts at ASC.
        if (newSortFiled.Equals(SortFiledString))
        {
            if (SortDirectionString.Equals("ASC"))
                SortDirectionString = "DESC";
            else
                SortDirectionString = "ASC";
        }
        else
        {
            SortFiledString = newSortFiled;
            SortDirectionString = "ASC";
        }
    }
    /// <summary>
    /// The new-record dialog is opened on the client. This server round trip only reloads page one
    /// with the default sort.
    /// </summary>
    protected void btnNew_Click(object sender, EventArgs e)
    {
        if (!ValidateIsSearch())
        {
            BindSearchControl();
        }
        InitSortPara();
        initGrid(FirstPageIndex);
    }
    protected void btnDelete_Click(object sender, EventArgs e)
    {
        CheckBox cbx = null;
        // Deletes each checked row in grid order. A row whose SCS_STATUS is 1 shows a message and
        // stops the loop, so later checked rows are skipped while earlier ones stay deleted.
        for (int itemIndex = 0; itemIndex < gvCostList.Rows.Count; itemIndex++)
        {
            if (gvCostList.Rows[itemIndex].RowType == DataControlRowType.DataRow)
            {
                LinkButton LinCostNo = (LinkButton)gvCostList.Rows[itemIndex].FindControl("CostNoLink");
                HiddenField hfItemSeq = gvCostList.Rows[itemIndex].FindControl("hfCostItemSeq") as HiddenField;
                cbx = (CheckBox)gvCostList.Rows[itemIndex].FindControl("chkSelect");
                if (cbx != null && cbx.Checked)
                {
                    CostModel costModel = CBL.GetModel(LinCostNo.Text.Trim());
                    if (costModel != null)
                    {
                        if (costModel.SCS_STATUS.Equals(1))
                        {
                            DisplayClientMessageByLanKey("COMMON_Message_StateHasChanged");
                            break;
                        }
                        costModel.EXECSQLSTR = CBL.GetCostDetail(LinCostNo.Text.Trim()); //详细信息
                        // A cost with more than one detail row loses only the detail named by
                        // hfCostItemSeq. A cost with one or no detail rows is deleted whole.
                        if (costModel.EXECSQLSTR.Rows.Count > 1)
                        {
                            //删除一条明细
                            CBL.Delete(LinCostNo.Text.Trim(), Method.FixToInt(hfItemSeq.Value));
                        }
                        else
                        {
                            CBL.Delete(LinCostNo.Text.Trim());
                        }

                        // Audit records are removed and a delete log is written in both cases,
                        // even when only one detail was deleted.
                        new AuditFlowBLL().DeleteAudit(LinCostNo.Text.Trim(), (int)ConstantEnum.AuditObjType.Cost);
                        this.WriteBusinessLog(ConstantEnum.LogClass.Cost_Define, LinCostNo.Text.Trim(), ConstantEnum.LogEditType.DELETE);
                    }
                }
            }
        }
        if (!ValidateIsSearch())
        {
            BindSearchControl();
        }
        initGrid(FirstPageIndex);
    }
    protected void btnSearch_Click(object sender, EventArgs e)
    {
        // Any value other than "0" is normalised to "1".
        if (hiddisplay.Value == "0")
        {
            hiddisplay.Value = "0";
        }
        else
        {
            hiddisplay.Value = "1";
        }
        bool clear_Session = true;

        // Only the advanced-search button keeps Session["ListResult"]. Every other sender,
        // including the dropdown, clears it.
        if (sender is Button)
        {
            KYButton btnSearch = sender as KYButton;
            if (btnSearch != null && btnSearch.ID == "btnAdvancedSearch")
            {
                clear_Session = false;
            }
        }
        if (clear_Session)
        {
            Session.Remove("ListResult");
        }
        hfLoad.Value = "1";
        InitSortPara();
        // Removing the cached WHERE forces conditions to rebuild it from the current query.
        this.ViewState.Remove("strWhere");
        // Marks that a search has run, so later events skip rebuilding the search controls.
        hfIsSearch.Value = "1";
        initGrid(FirstPageIndex);
        // With exactly one result, the view dialog is attached to that row's cost-number link.
        if (gvCostList.Rows.Count == 1)
        {
            LinkButton LinCostNo = (LinkButton)gvCostList.Rows[0].FindControl("CostNoLink");
            ShowModalDialog(LinCostNo, "SMENUFUNC_MENUTEXT_10003_9", "SalesBehavior/CostInfo.aspx?op=view&FeeNo="+LinCostNo.Text.Trim(), 730, 500, false);
        }
    }
    protected void gvCostList_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            LinkButton LinCostNo = (LinkButton)e.Row.FindControl("CostNoLink");
            ImageButton ibtn = (ImageButton)e.Row.FindControl("ibtnEdit");
            Label lblFeeStatus = (Label)e.Row.FindControl("Fee_Status");
            Label lblFeeAudit = (Label)e.Row.FindControl("Fee_AuditStatus");
            Label lblStatusDesc = (Label)e.Row.FindControl("lblStatusDesc");
            CheckBox chk = (CheckBox)e.Row.FindControl("chkSelect");
            HiddenField hfEmpNo = (HiddenField)e.Row.FindControl("hfEmpNo");
            // Both rights are checked again for every bound row.
            bool EditAuthInSelf = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.FEE_EXPENSE_STD, ConstantEnum.Operate.Update);
            bool DelAuthInSelf = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.FEE_EXPENSE_STD, ConstantEnum.Operate.Delete);

            // Without department-wide rights, rows owned by another employee cannot be deleted or
            // edited.
            if (DeleteAuthInDept == false && hfEmpNo.Value != UserInfo.EMP_EMP_NO)
            {
                DelAuthInSelf = false;
            }

            if (UpdateAuthInDept == false && hfEmpNo.Value != UserInfo.EMP_EMP_NO)
            {
                EditAuthInSelf = false;
            }

            int flowStatus = Method.FixToInt(lblFeeStatus.Text.Trim());
            int auditStatus = Method.FixToInt(lblFeeAudit.Text);
            // Edit is blocked when rights are missing, the audit is done or in progress, or the
            // flow status is Termination or Executing. The checkbox is disabled as well, so such
            // rows cannot be chosen for deletion either.
            if (!EditAuthInSelf || auditStatus == (int)ConstantEnum.AuditStatus.AuditDone || auditStatus == (int)ConstantEnum.AuditStatus.AuditDoing || flowStatus == (int)ConstantEnum.ContractStatus.Termination || flowStatus == (int)ConstantEnum.ContractStatus.Executing)
            {
                chk.Enabled = false;
                ibtn.Enabled = false;
                ibtn.ImageUrl = "../images/disedit.png";
            }
            else
            {
                ShowModalDialog2(ibtn, "SMENUFUNC_MENUTEXT_10003_9", "SalesBehavior/CostInfo.aspx?op=edit&FeeNo=" + LinCostNo.Text.Trim(), 730, 500, true);
            }
            // The same status rules, applied with delete rights, can disable the checkbox even
            // when editing is allowed.
            if (!DelAuthInSelf || auditStatus == (int)ConstantEnum.AuditStatus.AuditDone || auditStatus == (int)ConstantEnum.AuditStatus.AuditDoing || flowStatus == (int)ConstantEnum.ContractStatus.Termination || flowStatus == (int)ConstantEnum.ContractStatus.Executing)
            {
                chk.Enabled = false;
            }

            // The cost-number link always opens the read-only view, whatever the rights.
            ShowModalDialog2(LinCostNo, "SMENUFUNC_MENUTEXT_10003_9", "SalesBehavior/CostInfo.aspx?op=view&FeeNo=" + LinCostNo.Text.Trim(), 730, 500, true);

        }

    }
    /// <summary>
    /// Keeps the current sort and cached WHERE and moves to the requested page.
    /// </summary>
    protected void pageItem_PageChanged(object src, ValraLix.PageChangedEventArgs e)
    {
        if (!ValidateIsSearch())
        {
            BindSearchControl();
        }
        pageItem.CurrentPageIndex = e.NewPageIndex;
        initGrid(e.NewPageIndex);
    }
    /// <summary>
    /// The edit dialog opens on the client. This postback resets the sort and reloads page one.
    /// </summary>
    protected void ibtnEdit_Click(object sender, ImageClickEventArgs e)
    {
        if (!ValidateIsSearch())
        {
            BindSearchControl();
        }
        InitSortPara();
        initGrid(FirstPageIndex);
    }
    /// <summary>
    /// Reloads page one but, unlike ibtnEdit_Click, keeps the current sort.
    /// </summary>
    protected void CostNoLink_Click(object sender, EventArgs e)
    {
        if (!ValidateIsSearch())
        {
            BindSearchControl();
        }
        initGrid(FirstPageIndex);
    }
    protected void gvCostList_Sorting(object sender, GridViewSortEventArgs e)
    {
        // Compares against the old sort field before SetSortPara changes it: the previous header
        // loses bold and the clicked one gains it.
        foreach (DataControlField field in gvCostList.Columns)
        {
            if (field.SortExpression == SortFiledString)
            {
                field.HeaderStyle.Font.Bold = false;
            }
            if (field.SortExpression == e.SortExpression)
            {
                field.HeaderStyle.Font.Bold = true;
            }
        }
        // After a sort change, the list always goes back to the first page.
        SetSortPara(e.SortExpression);
        if (!ValidateIsSearch())
        {
            BindSearchControl();
        }
        initGrid(FirstPageIndex);
    }

    /// <summary>
    /// True only after btnSearch_Click has set hfIsSearch to "1".
    /// </summary>
    private bool ValidateIsSearch()
    {
        if (hfIsSearch.Value == "1")
            return true;
        else
            return false;
    }
    #endregion

    #region CostBLL工具方法

    /// <summary>
    /// One CostBL instance per page object, shared by every data call on this page.
    /// </summary>
    private CostBL CBL = new CostBL();

    #endregion

}
