/*
 * Shows quotations in a paged, sortable grid inside a dialog window, and returns the one the user
 * picks to the window that opened it. Filters come from the saved query chosen in drpAllSearch,
 * which GeneralSearchControl1 renders, or from a detail list in Session["ListResult"].
 * GetConditions turns that filter into a where string, and it is cached in ViewState as
 * Conditions. BindGrid passes Conditions and SortConditions to QuotationBL.GetList and updates the
 * pager. Users who fail the Dep_Manager browse check (cached as ViewState["ShowAll"]) see only
 * rows where dbo.GetSRFEmpRel is above zero for their employee number. Clicking a quotation number
 * stores it in Session["QUOTION_KEY"] and closes the window.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lorrolio.CRMS.BLL.SalesBehavior;
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.BLL.CustomSearch;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Common.Controls;
using Lorrolio.CRMS.BLL.SystemSetting;
using System.Data;
using System.Text;
using Lorrolio.CRMS.BLL.CustomerResource;

public partial class SalesBehavior_QuotationSelect : PageBase
{
    /// <summary>
    /// Keys the custom search lookups, the user query and the condition building, and is copied to
    /// hfModuleID for the client.
    /// </summary>
    public int ModuleID = (int)ConstantEnum.UserControl.Quotation;
    /// <summary>
    /// 定义条件
    /// </summary>
    public string Conditions
    {
        get
        {
            // BindGrid rebuilds the where string through GetConditions whenever this is empty, so
            // clearing it forces a fresh filter.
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
    /// <summary>
    /// Holds "expression ASC" or "expression DESC" as built in gvQuotation_Sorting; empty means no
    /// sort order is passed to GetList.
    /// </summary>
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
    /// <summary>
    /// Remembers the last clicked sort column. A second click on that column forces Descending and
    /// clears this value, so a third click is treated as a new column.
    /// </summary>
    private string PrevSortExpression
    {
        get
        {
            if (ViewState["PrevSortExpression"] == null)
            {
                return null;
            }
            return (string)ViewState["PrevSortExpression"];
        }
        set
        {
            ViewState["PrevSortExpression"] = value;
        }
    }

    private string CurrentSortExpression
    {
        get
        {
            if (ViewState["CurrentSortExpression"] == null)
            {
                return null;
            }
            return (string)ViewState["CurrentSortExpression"];
        }
        set
        {
            ViewState["CurrentSortExpression"] = value;
        }
    }
    /// <summary>
    /// Falls back to Ascending when unset, which is the state ResetSort leaves it in.
    /// </summary>
    private SortDirection CurrentSortDirection
    {
        get
        {
            if (ViewState["CurrentSortDirection"] == null)
            {
                return SortDirection.Ascending;
            }
            return (SortDirection)ViewState["CurrentSortDirection"];
        }
        set
        {
            ViewState["CurrentSortDirection"] = value;
        }
    }
    /// <summary>
    /// One business object is shared by list binding, deletion and the existence check in
    /// lkQuotNo_Click.
    /// </summary>
    QuotationBL quotBl = new QuotationBL();
    protected void Page_Load(object sender, EventArgs e)
    {
        Response.Expires = -1;
        // The custom search setup and the search table are rebuilt on every request, so the
        // generated controls exist again before postback handlers read ListResult.
        InitializePageRelatedCustomSearch(ModuleID, drpAllSearch);
        BindSearchControl();
        if (!IsPostBack)
        {
            AuthorizationReview(ConstantEnum.UserControl.Quotation);
            hfLoad.Value = "1";
            hfModuleID.Value = ModuleID.ToString();
            if (!string.IsNullOrEmpty(drpAllSearch.SelectedValue))
            {
                // When a saved query is preselected, a leftover session filter is dropped so
                // GetConditions reads the search control instead.
                Session["ListResult"] = null;
            }
            SearchSelectedValue = null;
            InitMutilLanguage();
            DateTimeEx.GetFirstofMonthDate(DateTime.Now);
            BindGrid(1);
        }
        // The handlers are attached in code, so this must run on every request, postbacks
        // included.
        btnAdvancedSearch.Click += new EventHandler(btnAdvancedSearch_Click);
        drpAllSearch.SelectedIndexChanged += new EventHandler(drpAllSearch_SelectedIndexChanged);
        btnAdvancedSearch.Visible = RegisterClientBll.CheckProductVerFunction(ConstantEnum.UserControl.AdvanceSearch);
    }

    void InitMutilLanguage()
    {
        // Indexes 2 to 5 must match the column order in the grid markup.
        gvQuotation.Columns[2].HeaderText = GetMutillanguage("SalesBehavior_QuotationNo");
        gvQuotation.Columns[3].HeaderText = GetMutillanguage("SalesBehavior_QuotationDate");
        gvQuotation.Columns[4].HeaderText = GetMutillanguage("SalesBehavior_lblCustName");
        gvQuotation.Columns[5].HeaderText = GetMutillanguage("SalesBehavior_lblSalesman");
    }

    /// <summary>
    /// Reloads the saved queries, restores the earlier selection or clears it, and rebuilds the
    /// search table. It then searches; because the sender is btnAdvancedSearch, btnSearch_Click
    /// keeps Session["ListResult"].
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

    void drpAllSearch_SelectedIndexChanged(object sender, EventArgs e)
    {
        BindSearchControl();
        btnSearch_Click(sender, e);
    }
    private void BindSearchControl()
    {
        int sqKey = Lorrolio.CRMS.Common.Method.FixToInt(drpAllSearch.SelectedValue);
        // A key of 0 means no saved query is selected, so no search table is generated.
        if (sqKey.Equals(0)) return;

        UserQuery query = new UserQueryBL().GetUserQuery(sqKey, ModuleID, false);
        if (query != null)
        {
            // The current employee number is set on the query before the table is generated from
            // it.
            query.EMP_NO = UserInfo.EMP_EMP_NO;
            GeneralSearchControl1.GenerateTable((UserQuery)query);
        }
    }

    private void BindGrid(int pageIndex)
    {
        int recordCount = 0;
        //页面加载的时候进行核对，检测是否有权限去是查看所有人的信息。
        if (ViewState["ShowAll"] == null)
        {
            // The permission result is cached as "1" or "0" until btnSearch_Click removes it,
            // which makes it be checked again.
            ViewState["ShowAll"] = (Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.Dep_Manager, ConstantEnum.Operate.Browse)) ? "1" : "0";
        }
        if (string.IsNullOrEmpty(Conditions))
        {
            Conditions = GetConditions();
        }

        DataTable dt = new DataTable();
        bool blHandle = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.QuotationForEveryOne, ConstantEnum.Operate.Browse);
        dt = quotBl.GetList(pageIndex, Conditions, SortConditions, ref recordCount, UserInfo.EMP_EMP_NO);

        gvQuotation.DataSource = dt;
        gvQuotation.DataBind();

        pager.PageSize = DefaultPageSize;
        pager.CurrentPageIndex = pageIndex;
        pager.RecordCount = recordCount;
        // The localized paging text takes the record count and the page count as its two format
        // arguments.
        pager.CustomInfoText = string.Format(GetMutillanguage("COMMON_GridView_Paging_Text"), pager.RecordCount, pager.PageCount);
    }
    private string GetConditions()
    {
        StringBuilder sbWhere = new StringBuilder();
        UserQuery query = new UserQuery();
        // A session detail list takes precedence over the dropdown selection.
        if (Session["ListResult"] != null)
        {
            query.ListUserQueryDetail = Session["ListResult"] as System.Collections.Generic.List<UserQueryDetail>;
        }
        else
        {
            if (string.IsNullOrEmpty(drpAllSearch.SelectedValue))
                return " And 1=2 ";

            query.ListUserQueryDetail = GeneralSearchControl1.ListResult;
        }

        // GetCondition fills query.UQ_WhereString from the detail list.
        quotBl.GetCondition(query, ModuleID);

        if (query != null && !string.IsNullOrEmpty(query.UQ_WhereString))
        {
            sbWhere.Append(query.UQ_WhereString);
        }

        // Relies on BindGrid having set ViewState["ShowAll"] before this runs.
        bool isShowAll = ViewState["ShowAll"].ToString() == "1";

        if (!isShowAll)
        {
            // Quotes are doubled so the employee number fits inside the N'...' literal, and a null
            // employee number becomes empty; for example a ' becomes ''.
            sbWhere.AppendFormat(" and (dbo.GetSRFEmpRel(SR.SRF_KEY,N'{0}')>0 ) ", (UserInfo.EMP_EMP_NO ?? string.Empty).Replace("'", "''"));
        }

        Conditions = sbWhere.ToString();

        return sbWhere.ToString();
    }
    protected void gvQuotation_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            LinkButton lkb = (LinkButton)e.Row.FindControl("lkCust");

            HiddenField hfCustKey = (HiddenField)e.Row.FindControl("hfCustKey");
            Label lblRelCust = (Label)e.Row.FindControl("lblRel");
            // For restricted users, a row whose lblRel text is "0" has no relation to them. Its
            // customer link is disabled and shown as plain decoded text, and no dialog is
            // attached.
            if (ViewState["ShowAll"].ToString() != "1")
            {
                if (lblRelCust.Text.Trim() == "0")
                {
                    lkb.Enabled = false;
                    lkb.Text = HtmlEcodeToText(lkb.Text);
                    return;
                }
            }

            // Related or unrestricted rows get a 928 by 712 view dialog for the customer key held
            // in hfCustKey.
            ShowModalDialog2(lkb, "CustomerResource_CustomerInfo", "CustomerResource/EditCustInfo.aspx?op=view&custkey=" + hfCustKey.Value, 928, 712, true);

        }

    }
    /// <summary>
    /// Clears the sort, the cached conditions, the permission flag and strWhere, so BindGrid
    /// rebuilds everything for page 1.
    /// </summary>
    protected void btnSearch_Click(object sender, EventArgs e)
    {
        hfLoad.Value = "1";
        ResetSort();
        Conditions = string.Empty;
        SortConditions = string.Empty;
        ViewState.Remove("ShowAll");
        ViewState.Remove("strWhere");
        bool isSearch = true;
        // Only the KYButton with ID btnAdvancedSearch keeps the session filter; every other sender
        // drops it.
        if (sender is Button)
        {
            KYButton btn = sender as KYButton;
            if (btn != null && btn.ID == "btnAdvancedSearch")
            {
                isSearch = false;
            }
        }

        if (isSearch)
        {
            Session.Remove("ListResult");
        }

        BindGrid(1);
    }
    private string conditionstr()
    {
        return string.Empty;

    }

    protected void pager_PageChanged(object src, ValraLix.PageChangedEventArgs e)
    {
        pager.CurrentPageIndex = e.NewPageIndex;
        BindGrid(pager.CurrentPageIndex);
    }

    /// <summary>
    /// Removes a pending SearchCust session value; the grid is not rebound.
    /// </summary>
    protected void btnSearchCust_Click(object sender, EventArgs e)
    {
        if (Session["SearchCust"] != null)
        {
            string keyword = Session["SearchCust"] as string;
            Session.Remove("SearchCust");
        }
    }
    protected System.Web.Profile.DefaultProfile Profile
    {
        get { return (System.Web.Profile.DefaultProfile)this.Context.Profile; }
    }
    protected new ASP.Global ApplicationInstance
    {
        get
        {
            return (ASP.Global)this.Context.ApplicationInstance;
        }
    }
    /// <summary>
    /// Clears the sort and shows the first page again, as ibtnEdit_Click does.
    /// </summary>
    protected void btnNew_Click(object sender, EventArgs e)
    {
        ResetSort();
        BindGrid(1);
    }
    protected void btnDelete_Click(object sender, EventArgs e)
    {
        foreach (GridViewRow row in gvQuotation.Rows)
        {
            CheckBox ckb = (CheckBox)row.FindControl("ckbSelect");
            if (ckb == null)
            {
                // Stops at the first row without a checkbox; deletions already made stay, and the
                // grid is not rebound.
                return;
            }
            if (ckb.Checked)
            {
                LinkButton ibtnDel = (LinkButton)row.FindControl("lkQuotNo");
                // The quotation number shown in the row's link is the key for both the delete and
                // the Remove log entry.
                quotBl.Delete(ibtnDel.Text);
                WriteBusinessLog(ConstantEnum.LogClass.Quotation, ibtnDel.Text, ConstantEnum.LogEditType.Remove);
            }
        }
        BindGrid(1);
    }
    protected void ibtnEdit_Click(object sender, ImageClickEventArgs e)
    {
        ResetSort();
        BindGrid(1);
    }
    protected void lkQuotNo_Click(object sender, EventArgs e)
    {
        LinkButton lkb = (LinkButton)sender;
        // The quotation may have been deleted since the grid was bound. In that case the user gets
        // a message and the list is refreshed.
        if (quotBl.GetModel(lkb.Text.Trim()) == null)
        {
            DisplayClientMessageByLanKey("COMMON_Message_HasDelete");
            BindGrid(1);
            return;
        }
        Session["QUOTION_KEY"] = lkb.Text.Trim();
        // Sets a true return value for the opener and closes the dialog; the opener reads the key
        // from Session["QUOTION_KEY"].
        ExecuteClientFunction("window.returnValue=true;window.close()");
    }

    protected void gvQuotation_Sorting(object sender, GridViewSortEventArgs e)
    {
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
        // For example, a column expression Col clicked twice in a row gives "Col DESC".
        string sort = CurrentSortDirection == SortDirection.Ascending ? "ASC" : "DESC";
        string sortOrder = string.Empty;
        if (!string.IsNullOrEmpty(CurrentSortExpression))
        {
            sortOrder = CurrentSortExpression + " " + sort;
        }
        SortConditions = sortOrder;
        ChangeHeaders();
        BindGrid(1);
    }

    /// <summary>
    /// Bolds the header of the column whose sort expression is the current one and unbolds the
    /// rest.
    /// </summary>
    void ChangeHeaders()
    {
        GridViewRow HeaderRow = gvQuotation.HeaderRow;
        for (int i = 0; i < HeaderRow.Cells.Count; i++)
        {
            if (HeaderRow.Cells[i] is DataControlFieldCell)
            {
                DataControlField containingField = ((DataControlFieldCell)HeaderRow.Cells[i]).ContainingField;
                if ((containingField.SortExpression != null) && (containingField.SortExpression == CurrentSortExpression))
                {
                    containingField.HeaderStyle.Font.Bold = true;
                }
                else
                {
                    containingField.HeaderStyle.Font.Bold = false;
                }
            }
        }
    }

    private void ResetSort()
    {
        // Unbolds only the first column matching the current expression. PrevSortExpression is
        // kept, so the next click on the last sorted column still counts as a repeat.
        foreach (DataControlField dc in gvQuotation.Columns)
        {
            if (dc.SortExpression == CurrentSortExpression)
            {
                dc.HeaderStyle.Font.Bold = false;
                break;
            }
        }
        CurrentSortExpression = null;
        ViewState["CurrentSortDirection"] = null;
        SortConditions = string.Empty;
    }

}
