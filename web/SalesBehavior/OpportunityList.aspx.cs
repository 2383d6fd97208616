/*
 * Shows sales opportunities in a paged, sortable grid. Rows are filtered by one of three things: a
 * saved custom query, the conditions held in Session or in the search control, or, when the
 * request carries a type parameter, the current employee's name. Page_Load rebuilds the
 * saved-query drop-down and search controls on every request, and on first load it also sets
 * permissions, headers and dialog scripts. Every handler ends in InitBindData, which caches the
 * where clause, sort string and permission flags in ViewState. btSearch_Click clears those caches,
 * and hfIsSearch tells later events whether to rebuild the saved-query controls before binding.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Lorrolio.CRMS.BLL;
using Lorrolio.CRMS.BLL.SalesBehavior;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Common.Controls;
using Lorrolio.CRMS.Entities;

/// <summary>
/// Opportunity list page
/// </summary>
public class SalesBehavior_OpportunityList : PageBase
{
    protected KYButton btnAdvancedSearch;
    protected DropDownList drpAllSearch;
    protected HtmlInputHidden hiddisplay;
    protected Usercontrols_GeneralSearchControl GeneralSearchControl1;
    protected KYButton btnSearch;
    protected KYButton Reset1;
    protected KYButton btnNewUp;
    protected KYButton btnDeleteUp;
    protected KYGridView gvOpportunity;
    protected ValraLix.AspNetPager pageOpp;
    protected KYButton btnNew;
    protected KYButton btnDelete;
    protected HtmlInputHidden hfSortField;
    protected HtmlInputHidden hfSortDirection;
    protected HiddenField hfModuleID;
    protected HiddenField hfIsSearch;
    protected HtmlForm form1;

    private OpportunityBL OpporBLL = new OpportunityBL();
    /// <summary>
    /// Holds the delete argument; btnDelete_Click replaces it and then overwrites its key and
    /// subject for every grid row.
    /// </summary>
    private OpportunityData Model = new OpportunityData();
    /// <summary>
    /// Identifies this list to the custom-search helpers and to GetCondition, and is written into
    /// hfModuleID on first load.
    /// </summary>
    public int ModuleID = (int)ConstantEnum.UserControl.SalesBehavior_Opportunity;

    public SalesBehavior_OpportunityList()
    {
    }

    /// <summary>
    /// True when the list was opened from the front page
    /// </summary>
    protected bool fromFg
    {
        get
        {
            // The flag lives only in this page's ViewState, so it survives postbacks but not a new
            // visit; a missing entry reads as false.
            if (ViewState["FromFg"] == null)
            {
                return false;
            }
            return Convert.ToBoolean(ViewState["FromFg"]);
        }
        set
        {
            ViewState["FromFg"] = value;
        }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        // Runs before the postback check so that the saved-query list and the search controls
        // exist again before postback events such as SelectedIndexChanged read them.
        InitializePageRelatedCustomSearch(ModuleID, drpAllSearch);
        BindSearchControl();
        if (!Page.IsPostBack)
        {
            hfModuleID.Value = ModuleID.ToString();
            // With a saved query already selected on first load, a condition list left in Session
            // is dropped, because InitBindData prefers Session over the search control.
            if (!string.IsNullOrEmpty(drpAllSearch.SelectedValue))
            {
                Session["ListResult"] = null;
            }
            SearchSelectedValue = null;
            ViewState["IsPostBackOpp"] = null;
            // A type parameter marks an entry from the front page. The list is then sorted newest
            // first on SRF_CREATE_DT, and InitBindData filters on the current employee's name
            // without needing any search condition.
            if (Request["type"] != null)
            {
                ViewState["IsPostBackOpp"] = "1";
                ViewState["sortStr"] = " SRF_CREATE_DT DESC ";
                fromFg = true;
            }
            AuthorizationReview(ConstantEnum.UserControl.SalesBehavior_Opportunity);
            InitMutilLanguage();
            // The first bind also caches the Edit, Delete and customer-view flags that
            // gvOpportunity_RowDataBound reads for every row.
            InitBindData(1);
            PageBase.ShowModalDialog2(btnNew, "SalesBehavior_Opportunity", "SalesBehavior/OpportunityInfo.aspx?op=new&&key=", 630, 390, true);
            PageBase.ShowModalDialog2(btnNewUp, "SalesBehavior_Opportunity", "SalesBehavior/OpportunityInfo.aspx?op=new&&key=", 630, 390, true);
            // The confirm script runs before the delete postback; when ShowConfirm returns false,
            // the onclick returns false and the browser does not submit.
            btnDelete.Attributes["onclick"] = "return ShowConfirm('gvOpportunity','" + GetMutillanguageForScript("COMMON_Message_Delete_Confirm") + "','" + GetMutillanguageForScript("COMMON_Message_Delete_Warn") + "')";
            btnDeleteUp.Attributes["onclick"] = "return ShowConfirm('gvOpportunity','" + GetMutillanguageForScript("COMMON_Message_Delete_Confirm") + "','" + GetMutillanguageForScript("COMMON_Message_Delete_Warn") + "')";
            // Lacking Add or Delete rights hides the buttons rather than disabling them; the top
            // copies always mirror the bottom ones.
            btnNew.Visible = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.SalesBehavior_Opportunity, ConstantEnum.Operate.Add);
            btnDelete.Visible = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.SalesBehavior_Opportunity, ConstantEnum.Operate.Delete);
            btnNewUp.Visible = btnNew.Visible;
            btnDeleteUp.Visible = btnDelete.Visible;
        }
        // Event wiring is not kept between requests, so these handlers are attached again on every
        // load.
        btnAdvancedSearch.Click += new EventHandler(btnAdvancedSearch_Click);
        drpAllSearch.SelectedIndexChanged += new EventHandler(drpAllSearch_SelectedIndexChanged);
        btnAdvancedSearch.Visible = Lorrolio.CRMS.BLL.SystemSetting.RegisterClientBll.CheckProductVerFunction(ConstantEnum.UserControl.SystemSetting_AdvancedSearch);
    }

    /// <summary>
    /// Set the column headers in the current language
    /// </summary>
    private void InitMutilLanguage()
    {
        // Indexes 3 to 12 must follow the grid's declared column order; column 7 is the estimated
        // amount and also gets the currency format.
        gvOpportunity.Columns[3].HeaderText = GetMutillanguage("SalesBehavior_OpportunitySubject");
        gvOpportunity.Columns[4].HeaderText = GetMutillanguage("SalesBehavior_lblCustName");
        gvOpportunity.Columns[5].HeaderText = GetMutillanguage("SalesBehavior_lblSalesman");
        gvOpportunity.Columns[6].HeaderText = GetMutillanguage("SalesBehavior_Intention");
        gvOpportunity.Columns[7].HeaderText = GetMutillanguage("SalesBehavior_EstdAmount");
        gvOpportunity.Columns[8].HeaderText = GetMutillanguage("SalesBehavior_EstdSuccess");
        gvOpportunity.Columns[9].HeaderText = GetMutillanguage("SalesBehavior_FinishStatus");
        gvOpportunity.Columns[10].HeaderText = GetMutillanguage("SalesBehavior_SalesStage");
        gvOpportunity.Columns[11].HeaderText = GetMutillanguage("SalesBehavior_CreatedDate");
        gvOpportunity.Columns[12].HeaderText = GetMutillanguage("SalesBehavior_SaleCourse");
        Lorrolio.CRMS.BLL.CRMSetting.FormatManager.SetBoundFieldDataFormatString_Currency(new object[] { gvOpportunity.Columns[7] });
    }

    private void btnAdvancedSearch_Click(object sender, EventArgs e)
    {
        // The saved-query list is rebound first and the remembered selection restored or cleared,
        // so BindSearchControl builds controls for the right query.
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
        // btSearch_Click sees this button's ID and keeps the Session condition list instead of
        // discarding it.
        btSearch_Click(sender, e);
        // With no saved query chosen, the controls generated during the search are removed once
        // the grid is bound.
        if (string.IsNullOrEmpty(drpAllSearch.SelectedValue))
        {
            GeneralSearchControl1.Controls.Clear();
        }
    }

    private void BindDrpSearch()
    {
        CustomSearchManager.BindDrpSearch(UserInfo, ModuleID, SearchSelectedValue, drpAllSearch);
    }

    private void drpAllSearch_SelectedIndexChanged(object sender, EventArgs e)
    {
        BindSearchControl();
        btSearch_Click(sender, e);
    }

    /// <summary>
    /// Build the search controls of the selected saved query
    /// </summary>
    private void BindSearchControl()
    {
        // A result of 0 means no saved query is selected, and the current search controls are left
        // as they are.
        int queryId = Method.FixToInt(drpAllSearch.SelectedValue);
        if (queryId.Equals(0))
        {
            return;
        }
        UserQuery userQuery = new Lorrolio.CRMS.BLL.CustomSearch.UserQueryBL().GetUserQuery(queryId, ModuleID, false);
        if (userQuery != null)
        {
            // The query is stamped with the current employee number before GenerateTable builds
            // the search table from it.
            userQuery.EMP_NO = UserInfo.EMP_EMP_NO;
            GeneralSearchControl1.GenerateTable(userQuery);
        }
    }

    /// <summary>
    /// Bind the list
    /// </summary>
    /// <param name="currentIndex">Current page number</param>
    private void InitBindData(int currentIndex)
    {
        // recordCount stays 0 and table stays empty when no query runs, so the pager then reports
        // zero records.
        int recordCount = 0;
        UserQuery userQuery = new UserQuery();
        // Conditions kept in Session take priority over whatever the search control currently
        // holds.
        if (Session["ListResult"] != null)
        {
            userQuery.ListUserQueryDetail = Session["ListResult"] as List<UserQueryDetail>;
        }
        else
        {
            userQuery.ListUserQueryDetail = GeneralSearchControl1.ListResult;
        }
        OpportunityBL.GetCondition(userQuery, ModuleID);
        // The three permission flags are computed once and stored as "1" or "0"; btSearch_Click
        // removes them to force a fresh check. ShowAll comes from the customer View right and
        // governs the customer-name links.
        if (ViewState["ShowAll"] == null)
        {
            ViewState["UpdateAuth"] = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.SalesBehavior_Opportunity, ConstantEnum.Operate.Edit) ? "1" : "0";
            ViewState["DelAuth"] = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.SalesBehavior_Opportunity, ConstantEnum.Operate.Delete) ? "1" : "0";
            ViewState["ShowAll"] = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.CustomerResource_Customer, ConstantEnum.Operate.View) ? "1" : "0";
        }
        string sortStr = "";
        if (ViewState["sortStr"] != null)
        {
            sortStr = ViewState["sortStr"].ToString();
        }
        string strWhere = "";
        // The where clause is built once per search and reused by paging, sorting and row events
        // until btSearch_Click removes it.
        if (ViewState["strWhere"] != null)
        {
            strWhere = ViewState["strWhere"].ToString();
        }
        else
        {
            // On a front-page entry the clause filters by employee name. Single quotes are doubled
            // to stay inside the N'...' literal, so A'B gives AND c.EMP_NAME LIKE N'%A''B%'. A
            // null name becomes an empty pattern.
            if (Request["type"] != null && !IsPostBack)
            {
                strWhere = string.Concat(strWhere, "AND c.EMP_NAME LIKE N'%", (UserInfo.EMP_NAME ?? "").Replace("'", "''"), "%'");
                fromFg = true;
            }
            else
            {
                strWhere = QureyStr(userQuery);
            }
            ViewState["strWhere"] = strWhere;
        }
        bool viewAll = ViewState["ShowAll"].ToString() == "1";
        bool showCustAll = false;
        if (ViewState["IsPostBackOpp"] != null)
        {
            showCustAll = ViewState["IsPostBackOpp"].ToString() == "1";
        }
        bool hasCondition = false;
        DataTable table = new DataTable();
        // A non-empty condition list counts as a search; without one, the generated search
        // controls are cleared.
        if (userQuery.ListUserQueryDetail != null && userQuery.ListUserQueryDetail.Count > 0)
        {
            hasCondition = true;
        }
        else
        {
            GeneralSearchControl1.Controls.Clear();
        }
        // Data is fetched only with a condition or the front-page flag, so a plain visit shows an
        // empty grid. A clause failing the length check ends the method before anything is bound.
        if (fromFg || hasCondition)
        {
            if (!ConditionLengthIsValid(strWhere))
            {
                return;
            }
            showCustAll = false;
            table = OpporBLL.GetList(strWhere, sortStr, UserInfo.EMP_EMP_NO, showCustAll, viewAll, currentIndex, out recordCount);
        }
        // The status and phase description columns are translated into the current language before
        // binding.
        GetMutillanguageDataTable(table, new string[] { "STATUS_desc", "PHASE_desc" });
        gvOpportunity.DataSource = table;
        gvOpportunity.DataBind();
        pageOpp.CurrentPageIndex = currentIndex;
        pageOpp.PageSize = PageBase.DefaultPageSize;
        pageOpp.RecordCount = recordCount;
        pageOpp.CustomInfoText = string.Format(GetMutillanguage("COMMON_GridView_Paging_Text"), pageOpp.RecordCount, pageOpp.PageCount);
        // The delete buttons are enabled from the rows' ckbSelect boxes, which RowDataBound has
        // already enabled or disabled row by row.
        btnDelete.Enabled = UIHelper.CtrlDeleteBtnEnable(gvOpportunity, "ckbSelect");
        btnDeleteUp.Enabled = btnDelete.Enabled;
    }

    protected void gvOpportunity_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            // Runs for each data row during DataBind and reads the permission flags cached by
            // InitBindData, so those must be set before any bind.
            ImageButton ibtnEdit = e.Row.Cells[1].FindControl("ibtnEdit") as ImageButton;
            LinkButton lbtnSubject = e.Row.FindControl("SubTitil") as LinkButton;
            LinkButton lbtnCustName = e.Row.FindControl("custname") as LinkButton;
            Label lblPhase = (Label)e.Row.FindControl("phase");
            Label lblStatus = (Label)e.Row.FindControl("Lstatus");
            Label lblCustKey = (Label)e.Row.FindControl("custkey");
            Label lblKey = (Label)e.Row.FindControl("key");
            Label lblRel = e.Row.FindControl("lblRel") as Label;
            CheckBox ckbSelect = (CheckBox)e.Row.FindControl("ckbSelect");
            Image imgStep = (Image)e.Row.FindControl("btnStep");
            imgStep.Style["cursor"] = "hand";
            bool updateAuth = ViewState["UpdateAuth"].ToString() == "1";
            bool delAuth = ViewState["DelAuth"].ToString() == "1";
            bool showAll = ViewState["ShowAll"].ToString() == "1";
            // Every row gets a sales-course dialog whose URL carries the customer and opportunity
            // keys taken from the row's hidden labels.
            PageBase.ShowModalDialog2(imgStep, "SalesBehavior_SaleCourse", "SalesBehavior/OPPCourse.aspx?op=view&custkey=" + lblCustKey.Text.Trim() + "&OPPkey=" + lblKey.Text.Trim(), 928, 692, true);
            string editUrl = "SalesBehavior/OpportunityInfo.aspx?op=edit&&key=" + lblKey.Text.Trim();
            string viewUrl = "SalesBehavior/OpportunityInfo.aspx?op=view&&key=" + lblKey.Text.Trim();
            int dialogHeight = 390;
            // Without the customer View right, a row whose lblRel is "0" shows the customer name
            // as plain, disabled text. Otherwise the name opens the customer view dialog.
            if (!showAll && lblRel.Text.Trim() == "0")
            {
                lbtnCustName.Enabled = false;
                lbtnCustName.Text = PageBase.HtmlEcodeToText(lbtnCustName.Text);
            }
            else
            {
                PageBase.ShowModalDialog2(lbtnCustName, "CustomerResource_CustomerInfo", "CustomerResource/EditCustInfo.aspx?op=view&custkey=" + lblCustKey.Text.Trim(), 928, 712, true);
            }
            // Editing needs both the Edit right and a status of "0"; any other status shows the
            // disabled edit icon instead.
            if (!updateAuth || lblStatus.Text.Trim() != "0")
            {
                ibtnEdit.Enabled = false;
                ibtnEdit.ImageUrl = "../images/disedit.png";
            }
            else
            {
                PageBase.ShowModalDialog2(ibtnEdit, "SalesBehavior_Opportunity", editUrl, 630, dialogHeight, true);
            }
            // The subject always opens the read-only view, whatever the user's rights.
            PageBase.ShowModalDialog2(lbtnSubject, "SalesBehavior_Opportunity", viewUrl, 630, dialogHeight, true);
            // A row can be ticked for deletion only with the Delete right and a phase of "0".
            if (!delAuth || lblPhase.Text.Trim().ToLower() != "0")
            {
                ckbSelect.Enabled = false;
            }
        }
    }

    protected void pageOpp_PageChanged(object src, ValraLix.PageChangedEventArgs e)
    {
        // The saved-query controls are rebuilt only while no search has run on this page; the
        // cached where clause is reused either way.
        if (hfIsSearch.Value != "1")
        {
            BindSearchControl();
        }
        InitBindData(e.NewPageIndex);
        pageOpp.CurrentPageIndex = e.NewPageIndex;
    }

    protected void btSearch_Click(object sender, EventArgs e)
    {
        if (hiddisplay.Value == "0")
        {
            hiddisplay.Value = "0";
        }
        else
        {
            hiddisplay.Value = "1";
        }
        // A search normally discards the Session condition list; only a call whose sender is
        // btnAdvancedSearch keeps it.
        bool clearResult = true;
        if (sender is Button)
        {
            KYButton button = sender as KYButton;
            if (button != null && button.ID == "btnAdvancedSearch")
            {
                clearResult = false;
            }
        }
        if (clearResult)
        {
            Session.Remove("ListResult");
        }
        // Clearing the saved-query selection also ends front-page mode, so the employee-name
        // filter stops applying.
        if (string.IsNullOrEmpty(drpAllSearch.SelectedValue))
        {
            fromFg = false;
        }
        // Each search resets the sort and drops the cached clause and permission flags, so
        // InitBindData rebuilds them all for page 1.
        ResetSort();
        ViewState.Remove("strWhere");
        ViewState["IsPostBackOpp"] = null;
        ViewState.Remove("UpdateAuth");
        ViewState.Remove("DelAuth");
        ViewState.Remove("ShowAll");
        // Marks that a search has run, so paging, sorting and row events skip BindSearchControl.
        hfIsSearch.Value = "1";
        InitBindData(1);
        // When exactly one record matches, its view dialog is attached to btnSearch; row 0 is then
        // the only row.
        if (pageOpp.RecordCount == 1)
        {
            Label lblKey = (Label)gvOpportunity.Rows[0].Cells[2].FindControl("key");
            string viewUrl = "SalesBehavior/OpportunityInfo.aspx?op=view&&key=" + lblKey.Text.Trim();
            PageBase.ShowModalDialog(btnSearch, "SalesBehavior_Opportunity", viewUrl, 630, 390, false);
        }
    }

    /// <summary>
    /// Get the query condition
    /// </summary>
    /// <param name="uq">User personalization query Model</param>
    /// <returns>Query condition</returns>
    private string QureyStr(UserQuery uq)
    {
        // Returns the query's UQ_WhereString, or an empty string when the query is null or has no
        // where string.
        StringBuilder builder = new StringBuilder();
        if (uq != null && !string.IsNullOrEmpty(uq.UQ_WhereString))
        {
            builder.Append(uq.UQ_WhereString);
        }
        return builder.ToString();
    }

    protected void btnDelete_Click(object sender, EventArgs e)
    {
        // Every row on the current page is checked. For each ticked row the stored record is
        // reloaded, which catches a phase that changed after the grid was drawn.
        Model = new OpportunityData();
        try
        {
            CheckBox ckbSelect = null;
            for (int rowIndex = 0; rowIndex < gvOpportunity.Rows.Count; rowIndex++)
            {
                Label lblKey = (Label)gvOpportunity.Rows[rowIndex].Cells[2].FindControl("key");
                ckbSelect = (CheckBox)gvOpportunity.Rows[rowIndex].Cells[0].FindControl("ckbSelect");
                Model.SRF_KEY = lblKey.Text.Trim();
                Model.SRF_SUBJECT = ((LinkButton)gvOpportunity.Rows[rowIndex].FindControl("SubTitil")).Text.Trim();
                if (ckbSelect != null && ckbSelect.Checked)
                {
                    OpportunityData current = OpporBLL.GetModel(Model.SRF_KEY);
                    if (current != null)
                    {
                        // A phase of 1 or 2 shows a message and ends the loop. Rows deleted before
                        // it stay deleted, and later ticked rows are skipped.
                        if (current.SRF_PHASE == 2 || current.SRF_PHASE == 1)
                        {
                            DisplayClientMessageByLanKey("COMMON_Message_StateHasChanged");
                            break;
                        }
                        // Each deletion is logged with the opportunity key and the employee
                        // number.
                        OpporBLL.Delete(Model);
                        WriteBusinessLog(ConstantEnum.LogClass.SalesBehavior_Opportunity, Model.SRF_KEY, UserInfo.EMP_EMP_NO, ConstantEnum.LogEditType.Delete);
                    }
                }
            }
            // The grid is rebound to page 1 only after the loop; if an exception occurs first, it
            // is logged and the grid is not rebound.
            if (hfIsSearch.Value != "1")
            {
                BindSearchControl();
            }
            InitBindData(1);
        }
        catch (Exception ex)
        {
            WriteExceptionLog(ex);
        }
    }

    protected void btnNew_Click(object sender, EventArgs e)
    {
        // Rebinds page 1 with the sort cleared while keeping the cached where clause.
        if (hfIsSearch.Value != "1")
        {
            BindSearchControl();
        }
        ResetSort();
        InitBindData(1);
    }

    protected void ibtnEdit_Click(object sender, ImageClickEventArgs e)
    {
        // Same refresh as btnNew_Click: the sort is cleared and page 1 is rebound under the cached
        // filter.
        if (hfIsSearch.Value != "1")
        {
            BindSearchControl();
        }
        ResetSort();
        InitBindData(1);
    }

    protected void gvOpportunity_Sorting(object sender, GridViewSortEventArgs e)
    {
        // Expressions that belong to no grid column are ignored, so only column sort expressions
        // reach the sort string.
        if (!IsColumnSortExpression(e.SortExpression))
        {
            return;
        }
        // The previous sort column is unbolded and the clicked one bolded, marking the active sort
        // in the header.
        foreach (DataControlField field in gvOpportunity.Columns)
        {
            if (field.SortExpression == hfSortField.Value)
            {
                field.HeaderStyle.Font.Bold = false;
            }
            if (field.SortExpression == e.SortExpression)
            {
                field.HeaderStyle.Font.Bold = true;
            }
        }
        // Clicking the same column flips the direction and a new column starts ascending: clicking
        // column X twice gives "X" then "X DESC ".
        if (hfSortField.Value == e.SortExpression)
        {
            hfSortDirection.Value = hfSortDirection.Value == "0" ? "1" : "0";
        }
        else
        {
            hfSortField.Value = e.SortExpression;
            hfSortDirection.Value = "0";
        }
        string direction = "";
        if (hfSortDirection.Value == "1")
        {
            direction = " DESC ";
        }
        string sortStr = hfSortField.Value + direction;
        ViewState["sortStr"] = sortStr;
        // After sorting, the grid always returns to page 1.
        if (hfIsSearch.Value != "1")
        {
            BindSearchControl();
        }
        InitBindData(1);
    }

    /// <summary>
    /// True when the expression is the sort expression of a grid column
    /// </summary>
    private bool IsColumnSortExpression(string sortExpression)
    {
        if (string.IsNullOrEmpty(sortExpression))
        {
            return false;
        }
        // Matching is exact, including case, against each column's SortExpression.
        foreach (DataControlField field in gvOpportunity.Columns)
        {
            if (field.SortExpression == sortExpression)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Clear the sorting
    /// </summary>
    private void ResetSort()
    {
        // Only the column currently bolded needs unbolding, so the loop stops at the first match.
        foreach (DataControlField field in gvOpportunity.Columns)
        {
            if (field.SortExpression == hfSortField.Value)
            {
                field.HeaderStyle.Font.Bold = false;
                break;
            }
        }
        hfSortField.Value = "";
        hfSortDirection.Value = "0";
        // Emptying sortStr also drops the newest-first order set for a front-page entry.
        ViewState["sortStr"] = "";
    }

    protected void SubTitil_Click(object sender, EventArgs e)
    {
        // A subject-link postback only refreshes page 1, keeping the current sort and filter.
        if (hfIsSearch.Value != "1")
        {
            BindSearchControl();
        }
        InitBindData(1);
    }

    protected void custname_Click(object sender, EventArgs e)
    {
        // A customer-name link postback refreshes page 1 the same way, with sort and filter kept.
        if (hfIsSearch.Value != "1")
        {
            BindSearchControl();
        }
        InitBindData(1);
    }
}
