/*
 * Shows fellow-trader records in a paged, sortable grid filtered by a saved custom search, with
 * permission-gated add, edit and delete actions. Page_Load rebuilds the search control on every
 * request and, on the first load, sets up permissions, headers and dialogs before binding page 1.
 * Every handler ends in BindGrid, which builds a where string from the search details, caches it
 * in ViewState["strWhere"] and fetches one page through FellowTraderBL using the sort string in
 * ViewState["sortStr"]. Only btnSearch_Click drops the cached where string; the other handlers
 * reuse it, and hfIsSearch records whether a search has run.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Lorrolio.CRMS.BLL.CustomSearch;
using Lorrolio.CRMS.BLL.MarketAnalysis;
using Lorrolio.CRMS.BLL.SystemSetting;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Common.Controls;
using Lorrolio.CRMS.Entities;

public class MarketAnalysis_FellowTraderList : PageBase, System.Web.SessionState.IRequiresSessionState
{
    protected HtmlHead Head1;
    protected KYButton btnAdvancedSearch;
    protected DropDownList drpAllSearch;
    protected HtmlInputHidden hiddisplay;
    protected Usercontrols_GeneralSearchControl GeneralSearchControl1;
    protected KYButton btnSearch;
    protected KYButton Reset1;
    protected KYButton btnNewUp;
    protected KYButton btnDeleteUp;
    protected KYGridView gvList;
    protected ValraLix.AspNetPager pager;
    protected KYButton btnNew;
    protected KYButton btnDelete;
    protected HiddenField hfLoad;
    protected HtmlInputHidden hfSortField;
    protected HtmlInputHidden hfSortDirection;
    protected HiddenField hfModuleID;
    protected HiddenField hfIsSearch;
    protected HtmlForm form1;

    private FellowTraderBL bl = new FellowTraderBL();
    /// <summary>
    /// Passed to the custom-search setup, the saved-query lookup and GetCondition, and copied to
    /// hfModuleID on the first load.
    /// </summary>
    public int ModuleID = 40040;

    protected void Page_Load(object sender, EventArgs e)
    {
        // An expiry of -1 marks the response as already expired, so the browser does not reuse a
        // cached copy of the list.
        Response.Expires = -1;
        // These two calls run on postbacks too, so the dynamically generated search table exists
        // again before its posted values and events are handled.
        InitializePageRelatedCustomSearch(ModuleID, drpAllSearch);
        BindSearchControl();
        if (!IsPostBack)
        {
            hfModuleID.Value = ModuleID.ToString();
            // When a saved query is preselected, session-held search details are discarded so
            // BindGrid reads the generated search control instead.
            if (!string.IsNullOrEmpty(drpAllSearch.SelectedValue))
            {
                Session["ListResult"] = null;
            }
            SearchSelectedValue = null;
            AuthorizationReview(ConstantEnum.UserControl.FellowTrader);
            btnNew.Visible = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.FellowTrader, ConstantEnum.Operate.Add);
            btnDelete.Visible = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.FellowTrader, ConstantEnum.Operate.Delete);
            // The top buttons copy the permission result of the bottom pair.
            btnNewUp.Visible = btnNew.Visible;
            btnDeleteUp.Visible = btnDelete.Visible;
            InitMuti();
            ShowModalDialog2(btnNew, "MarketAnalysis_FellowTrader", "MarketAnalysis/FellowTraderInfo.aspx?op=1", 705, 710, true);
            ShowModalDialog2(btnNewUp, "MarketAnalysis_FellowTrader", "MarketAnalysis/FellowTraderInfo.aspx?op=1", 705, 710, true);
            // The onclick returns ShowConfirm's result, so a false result stops the delete
            // postback.
            btnDelete.Attributes["onclick"] = "return ShowConfirm('gvList','" + GetMutillanguageForScript("COMMON_Message_Delete_Confirm") + "','" + GetMutillanguageForScript("COMMON_Message_Delete_Warn") + "')";
            btnDeleteUp.Attributes["onclick"] = "return ShowConfirm('gvList','" + GetMutillanguageForScript("COMMON_Message_Delete_Confirm") + "','" + GetMutillanguageForScript("COMMON_Message_Delete_Warn") + "')";
            BindGrid(1);
        }
        // Attached on every request, postbacks included, so events raised after Page_Load still
        // reach these handlers.
        btnAdvancedSearch.Click += new EventHandler(btnAdvancedSearch_Click);
        drpAllSearch.SelectedIndexChanged += new EventHandler(drpAllSearch_SelectedIndexChanged);
        btnAdvancedSearch.Visible = RegisterClientBll.CheckProductVerFunction(ConstantEnum.UserControl.CustomSearch);
    }

    /// <summary>
    /// Headers are set by fixed column index, so reordering grid columns mislabels them, and the
    /// casts throw if columns 4 to 6 stop being BoundFields.
    /// </summary>
    private void InitMuti()
    {
        gvList.Columns[2].HeaderText = GetMutillanguage("MarketAnalysis_FellowTraderName");
        gvList.Columns[3].HeaderText = GetMutillanguage("MarketAnalysis_Principal");
        gvList.Columns[4].HeaderText = GetMutillanguage("MarketAnalysis_ContactInfo");
        gvList.Columns[5].HeaderText = GetMutillanguage("MarketAnalysis_RecentCamp");
        gvList.Columns[6].HeaderText = GetMutillanguage("MarketAnalysis_MainProd");
        BoundField contactField = (BoundField)gvList.Columns[4];
        contactField.NullDisplayText = GetMutillanguage("MarketAnalysis_HasNotRecord");
        BoundField campField = (BoundField)gvList.Columns[5];
        campField.NullDisplayText = GetMutillanguage("MarketAnalysis_HasNotRecord");
        BoundField prodField = (BoundField)gvList.Columns[6];
        prodField.NullDisplayText = GetMutillanguage("MarketAnalysis_HasNotRecord");
    }

    /// <summary>
    /// Shared by every handler: it reads search details, caches the where string, loads one page
    /// and updates the delete buttons and pager.
    /// </summary>
    private void BindGrid(int pageIndex)
    {
        Session.Remove("LinkList");
        Session.Remove("ProdList");
        Session.Remove("PloyList");
        int recordCount = 0;
        UserQuery userQuery = new UserQuery();
        // Session-held details take priority over whatever the search control currently holds.
        if (Session["ListResult"] != null)
        {
            userQuery.ListUserQueryDetail = Session["ListResult"] as List<UserQueryDetail>;
        }
        else
        {
            userQuery.ListUserQueryDetail = GeneralSearchControl1.ListResult;
        }
        // GetCondition fills userQuery through ref, including UQ_WhereString.
        bl.GetCondition(ref userQuery, ModuleID);
        string sortStr = "";
        if (ViewState["sortStr"] != null)
        {
            sortStr = ViewState["sortStr"].ToString();
        }
        StringBuilder strWhere = new StringBuilder();
        // Once cached, even an empty where string is reused as is; it is rebuilt only after
        // btnSearch_Click removes the entry.
        if (ViewState["strWhere"] != null)
        {
            strWhere.Append(ViewState["strWhere"].ToString());
        }
        else
        {
            if (userQuery != null && !string.IsNullOrEmpty(userQuery.UQ_WhereString))
            {
                strWhere.Append(userQuery.UQ_WhereString);
            }
            ViewState["strWhere"] = strWhere.ToString();
        }
        DataTable dt = new DataTable();
        // With no search details the grid is bound to an empty table and recordCount stays 0, so
        // no rows are shown.
        if (userQuery.ListUserQueryDetail != null && userQuery.ListUserQueryDetail.Count > 0)
        {
            // A condition that fails the length check returns early, leaving the grid and pager as
            // they were last bound.
            if (!ConditionLengthIsValid(strWhere.ToString()))
            {
                return;
            }
            dt = bl.GetList(pageIndex, strWhere.ToString(), sortStr, ref recordCount);
        }
        else
        {
            GeneralSearchControl1.Controls.Clear();
        }
        gvList.DataSource = dt;
        gvList.DataBind();
        // Delete stays disabled unless the grid rows provide enabled chkSelect boxes, as decided
        // by the helper.
        btnDelete.Enabled = UIHelper.CtrlDeleteBtnEnable(gvList, "chkSelect");
        btnDeleteUp.Enabled = btnDelete.Enabled;
        pager.PageSize = DefaultPageSize;
        pager.CurrentPageIndex = pageIndex;
        pager.RecordCount = recordCount;
        // The localized pattern receives the record count as {0} and the page count as {1}.
        pager.CustomInfoText = string.Format(GetMutillanguage("COMMON_GridView_Paging_Text"), pager.RecordCount, pager.PageCount);
    }

    private void btnAdvancedSearch_Click(object sender, EventArgs e)
    {
        // The dropdown is rebound first; a value not found gives FindByValue null, so the selected
        // index becomes -1.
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
        // Passing the advanced-search button as sender lets btnSearch_Click keep
        // Session["ListResult"].
        btnSearch_Click(sender, e);
        if (string.IsNullOrEmpty(drpAllSearch.SelectedValue))
        {
            GeneralSearchControl1.Controls.Clear();
        }
    }

    private void BindDrpSearch()
    {
        base.BindDrpSearch(ModuleID, drpAllSearch);
    }

    private void drpAllSearch_SelectedIndexChanged(object sender, EventArgs e)
    {
        BindSearchControl();
        btnSearch_Click(sender, e);
    }

    private void BindSearchControl()
    {
        // A value that converts to 0, such as an empty selection, leaves the search control
        // ungenerated.
        int queryId = Method.FixToInt(drpAllSearch.SelectedValue);
        if (queryId.Equals(0))
        {
            return;
        }
        UserQuery userQuery = new UserQueryBL().GetUserQuery(queryId, ModuleID, false);
        if (userQuery != null)
        {
            // The current employee number is stamped on the query before the search table is
            // generated from it.
            userQuery.EMP_NO = UserInfo.EMP_EMP_NO;
            GeneralSearchControl1.GenerateTable(userQuery);
        }
    }

    protected void btnSearch_Click(object sender, EventArgs e)
    {
        // Any value other than "0" is normalized to "1".
        if (hiddisplay.Value == "0")
        {
            hiddisplay.Value = "0";
        }
        else
        {
            hiddisplay.Value = "1";
        }
        bool clearResult = true;
        // Only the advanced-search button keeps the session list; a dropdown change or the plain
        // search button clears it.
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
        // Removing the cached where string forces BindGrid to rebuild it from the current
        // conditions.
        ViewState.Remove("strWhere");
        ResetSort();
        hfIsSearch.Value = "1";
        BindGrid(1);
        // When exactly one row comes back, its key link also gets a dialog opening that record
        // with op=0.
        if (gvList.Rows.Count == 1)
        {
            LinkButton lbtnKey = gvList.Rows[0].FindControl("lbtnKey") as LinkButton;
            HiddenField hfKey = gvList.Rows[0].FindControl("hfKey") as HiddenField;
            ShowModalDialog(lbtnKey, "MarketAnalysis_FellowTrader", "MarketAnalysis/FellowTraderInfo.aspx?op=0&key=" + hfKey.Value, 705, 680, false);
        }
    }

    /// <summary>
    /// Rebinds page 1 with the default sort, reusing the cached where string.
    /// </summary>
    protected void btnNew_Click(object sender, EventArgs e)
    {
        if (!ValidateIsSearch())
        {
            BindSearchControl();
        }
        ResetSort();
        BindGrid(1);
    }

    protected void btnDelete_Click(object sender, EventArgs e)
    {
        CheckBox chkSelect;
        HiddenField hfKey;
        string key;
        // Each checked row is deleted only if GetModel still finds its key; rows that no longer
        // resolve are skipped without a log entry.
        foreach (GridViewRow row in gvList.Rows)
        {
            chkSelect = (CheckBox)row.FindControl("chkSelect");
            if (chkSelect != null && chkSelect.Checked)
            {
                hfKey = (HiddenField)row.FindControl("hfKey");
                key = Convert.ToString(hfKey.Value);
                if (bl.GetModel(key) != null)
                {
                    bl.Delete(key);
                    LogHelper.WriteBusinessLog(ConstantEnum.LogClass.FellowTrader, key, UserInfo.EMP_EMP_NO, ConstantEnum.LogEditType.Delete);
                }
            }
        }
        // After deleting, page 1 is rebound with the current sort kept.
        if (!ValidateIsSearch())
        {
            BindSearchControl();
        }
        BindGrid(1);
    }

    protected void ibtnEdit_Click(object sender, ImageClickEventArgs e)
    {
        if (!ValidateIsSearch())
        {
            BindSearchControl();
        }
        ResetSort();
        BindGrid(1);
    }

    protected void gvList_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            LinkButton lbtnKey = e.Row.FindControl("lbtnKey") as LinkButton;
            HiddenField hfKey = e.Row.FindControl("hfKey") as HiddenField;
            CheckBox chkSelect = e.Row.FindControl("chkSelect") as CheckBox;
            ImageButton ibtnEdit = e.Row.FindControl("ibtnEdit") as ImageButton;
            // Permissions are checked again for every data row; without edit rights the edit icon
            // is disabled and swapped to a grey image.
            if (!Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.FellowTrader, ConstantEnum.Operate.Edit))
            {
                ibtnEdit.Enabled = false;
                ibtnEdit.ImageUrl = "~/images/disedit.png";
            }
            if (!Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.FellowTrader, ConstantEnum.Operate.Delete))
            {
                chkSelect.Enabled = false;
            }
            // The edit icon opens the info page with op=2 and the key link with op=0, each keyed
            // by the row's hfKey value.
            ShowModalDialog2(ibtnEdit, "MarketAnalysis_FellowTrader", "MarketAnalysis/FellowTraderInfo.aspx?op=2&key=" + hfKey.Value, 705, 710, true);
            ShowModalDialog2(lbtnKey, "MarketAnalysis_FellowTrader", "MarketAnalysis/FellowTraderInfo.aspx?op=0&key=" + hfKey.Value, 705, 680, true);
        }
    }

    protected void gvList_Sorting(object sender, GridViewSortEventArgs e)
    {
        // The previously sorted header is unbolded and the clicked one bolded.
        foreach (DataControlField column in gvList.Columns)
        {
            if (column.SortExpression == hfSortField.Value)
            {
                column.HeaderStyle.Font.Bold = false;
            }
            if (column.SortExpression == e.SortExpression)
            {
                column.HeaderStyle.Font.Bold = true;
            }
        }
        // Clicking the same field toggles the direction between "0" and "1"; a new field starts at
        // "0". For example, clicking the name column twice gives its sort expression first, then
        // the expression followed by " DESC ".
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
        if (!ValidateIsSearch())
        {
            BindSearchControl();
        }
        // A sort change always returns to page 1.
        BindGrid(1);
    }

    /// <summary>
    /// Unbolds the current sort header, then clears the field, the direction and the cached sort
    /// string, so BindGrid passes an empty sort.
    /// </summary>
    private void ResetSort()
    {
        foreach (DataControlField column in gvList.Columns)
        {
            if (column.SortExpression == hfSortField.Value)
            {
                column.HeaderStyle.Font.Bold = false;
                break;
            }
        }
        hfSortField.Value = "";
        hfSortDirection.Value = "0";
        ViewState["sortStr"] = "";
    }

    protected void pager_PageChanged(object src, ValraLix.PageChangedEventArgs e)
    {
        if (!ValidateIsSearch())
        {
            BindSearchControl();
        }
        // The pager index is set before binding because BindGrid reads it back as the page to
        // load.
        pager.CurrentPageIndex = e.NewPageIndex;
        BindGrid(pager.CurrentPageIndex);
    }

    protected void lbtnKey_Click(object sender, EventArgs e)
    {
        if (!ValidateIsSearch())
        {
            BindSearchControl();
        }
        BindGrid(1);
    }

    /// <summary>
    /// hfIsSearch is set to "1" only in btnSearch_Click.
    /// </summary>
    private bool ValidateIsSearch()
    {
        if (hfIsSearch.Value == "1")
        {
            return true;
        }
        return false;
    }
}
