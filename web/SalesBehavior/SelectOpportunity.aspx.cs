/*
 * Shows a pop-up list of opportunities filtered by a saved custom query. The user can page, sort,
 * delete, or pick one; picking stores the record in Session["SelectedOpportunity"] and closes the
 * window on the client. The filter lives in two places: the where string is kept in ViewState as
 * Conditions, and the query details may be kept in Session["ListResult"]. Sort state and
 * authorization flags are also kept in ViewState. Each event handler clears the state it
 * invalidates and then calls InitBindData, which rebuilds the where string through GetConditions
 * only when Conditions is empty. Page_Load rebuilds the dynamic search inputs on every request, so
 * their posted values exist before any event handler reads them.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Xml.Linq;
using ValraLix;
using Lorrolio.CRMS.BLL;
using Lorrolio.CRMS.BLL.SalesBehavior;
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Common.Controls;
using System.Collections.Generic;
using System.Text;
using Lorrolio.CRMS.BLL.SystemSetting;
using Lorrolio.CRMS.BLL.CRMSetting;

public partial class SalesBehavior_SelectOpportunity : PageBase
{
    /// <summary>
    /// Shared by listing, loading single records and deleting; each call passes everything it
    /// needs.
    /// </summary>
    OpportunityBL OpporBLL = new OpportunityBL();
    /// <summary>
    /// Only btnDelete_Click uses this, and it replaces the object before its loop.
    /// </summary>
    OpportunityData Model = new OpportunityData();
    /// <summary>
    /// Selects which saved custom queries apply and is echoed into hfModuleID on first load.
    /// </summary>
    public int ModuleID = (int)ConstantEnum.UserControl.Opportunity;

    /// <summary>
    /// Cached where string for the list; an unset key reads as empty, and empty makes InitBindData
    /// rebuild it from GetConditions.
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
        set { ViewState["Conditions"] = value; }
    }

    /// <summary>
    /// Order clause of the form "expression ASC" or "expression DESC", written only by
    /// gvOpportunity_Sorting and cleared by ResetSort and btnSearch_Click.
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
        set { ViewState["SortConditions"] = value; }
    }

    /// <summary>
    /// Remembers the column sorted last, so a second click on the same column can be turned into a
    /// descending sort.
    /// </summary>
    private string PrevSortExpression
    {
        get
        {
            if (ViewState["PrevSortExpression"] == null)
                return null;
            else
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
                return null;
            else
                return (string)ViewState["CurrentSortExpression"];
        }
        set
        {
            ViewState["CurrentSortExpression"] = value;
        }
    }

    /// <summary>
    /// Reads Ascending whenever the key is unset, which is the state ResetSort leaves behind by
    /// nulling the key.
    /// </summary>
    private SortDirection CurrentSortDirection
    {
        get
        {
            if (ViewState["CurrentSortDirection"] == null)
                return SortDirection.Ascending;
            else
                return (SortDirection)ViewState["CurrentSortDirection"];
        }
        set
        {
            ViewState["CurrentSortDirection"] = value;
        }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        // Both calls run on postbacks too, because the dynamically generated search inputs must
        // exist again before their posted values are read.
        InitializePageRelatedCustomSearch(ModuleID, drpAllSearch);
        BindSearchControl();

        if (!Page.IsPostBack)
        {
            hfModuleID.Value = ModuleID.ToString();
            if (!string.IsNullOrEmpty(drpAllSearch.SelectedValue))
            {
                // Drops a stale session detail list so GetConditions reads the freshly generated
                // search control instead.
                Session["ListResult"] = null;
            }
            SearchSelectedValue = null;
            ViewState["IsPostBackOpp"] = null;
            // The "type" query string sets IsPostBackOpp to "1", and InitBindData passes that to
            // GetList as its IsPostBack argument.
            if (Request["type"] != null)
            {
                ViewState["IsPostBackOpp"] = "1";
                ViewState["sortStr"] = " SRF_CREATE_DT DESC ";
            }

            AuthorizationReview(ConstantEnum.UserControl.Opportunity);
            InitMutilLanguage();
            InitBindData(1);

        }
        // The handlers are attached in code on every request; Page_Load runs before postback
        // events are raised, so they still fire.
        btnAdvancedSearch.Click += new EventHandler(btnAdvancedSearch_Click);
        drpAllSearch.SelectedIndexChanged += new EventHandler(drpAllSearch_SelectedIndexChanged);
        btnAdvancedSearch.Visible = RegisterClientBll.CheckProductVerFunction((int)ConstantEnum.UserControl.SPECIAL_AUTHORITY_SEARCH);
    }

    private void InitMutilLanguage()
    {
        // Headers are set by fixed column index, so reordering the grid columns in markup shifts
        // every label, including the currency format applied to column 5.
        gvOpportunity.Columns[1].HeaderText = GetMutillanguage("SalesBehavior_OpportunitySubject");
        gvOpportunity.Columns[2].HeaderText = GetMutillanguage("SalesBehavior_lblCustName");
        gvOpportunity.Columns[3].HeaderText = GetMutillanguage("SalesBehavior_lblSalesman");
        gvOpportunity.Columns[4].HeaderText = GetMutillanguage("SalesBehavior_Intention");
        gvOpportunity.Columns[5].HeaderText = GetMutillanguage("SalesBehavior_EstdAmount");
        gvOpportunity.Columns[6].HeaderText = GetMutillanguage("SalesBehavior_EstdSuccess");
        gvOpportunity.Columns[7].HeaderText = GetMutillanguage("SalesBehavior_FinishStatus");
        gvOpportunity.Columns[8].HeaderText = GetMutillanguage("SalesBehavior_SalesStage");
        gvOpportunity.Columns[9].HeaderText = GetMutillanguage("SalesBehavior_CreatedDate");
        gvOpportunity.Columns[10].HeaderText = GetMutillanguage("SalesBehavior_SaleCourse");
        FormatManager.SetBoundFieldDataFormatString_Currency(gvOpportunity.Columns[5]);
    }

    /// <summary>
    /// Rebinds the query dropdown and restores the remembered choice, or clears it. It then runs
    /// the normal search with this button as sender, which keeps Session["ListResult"].
    /// </summary>
    private void btnAdvancedSearch_Click(object sender, EventArgs e)
    {
        BindDrpSearch();
        if (SearchSelectedValue != null)
        {
            // If the value is no longer in the list, FindByValue gives null, IndexOf gives -1, and
            // setting -1 clears the selection.
            drpAllSearch.SelectedIndex = drpAllSearch.Items.IndexOf(drpAllSearch.Items.FindByValue(SearchSelectedValue));
        }
        else
        {
            drpAllSearch.ClearSelection();
        }
        BindSearchControl();
        btnSearch_Click(sender, e);
        //清单下拉选项为空时，不显示附加查询控件
        if (string.IsNullOrEmpty(drpAllSearch.SelectedValue))
        {
            // With no query selected, the generated inputs are removed; GetConditions then yields
            // " And 1=2 ", so the search matched nothing.
            GeneralSearchControl1.Controls.Clear();
        }
    }

    private void BindDrpSearch()
    {
        CustomSearchManager.BindDrpSearch(UserInfo, ModuleID, SearchSelectedValue, drpAllSearch);
    }

    /// <summary>
    /// Choosing a query searches at once; choosing the empty option empties and hides the grid
    /// instead of querying.
    /// </summary>
    void drpAllSearch_SelectedIndexChanged(object sender, EventArgs e)
    {
        BindSearchControl();
        if (!string.IsNullOrEmpty(drpAllSearch.SelectedValue))
        {
            btnSearch_Click(sender, e);
        }
        else
        {
            gvOpportunity.DataSource = null;
            gvOpportunity.DataBind();
            gvOpportunity.Visible = false;
        }
    }

    private void BindSearchControl()
    {
        // A value of 0 leaves the search control as it is.
        int selectedValue = Method.FixToInt(drpAllSearch.SelectedValue);
        if (selectedValue.Equals(0))
        {
            return;
        }
        else
        {
            Lorrolio.CRMS.Entities.UserQuery userQuery = new Lorrolio.CRMS.BLL.CustomSearch.UserQueryBL().GetUserQuery(selectedValue, ModuleID, false);
            if (userQuery != null)
            {
                // The query is stamped with the current employee number before GenerateTable
                // builds its inputs.
                userQuery.EMP_NO = UserInfo.EMP_EMP_NO;
                GeneralSearchControl1.GenerateTable(userQuery);
            }
        }
    }

    private void InitBindData(int currentIndex)
    {
        int totalCount = 0;
        // The three flags are computed once and cached until btnSearch_Click removes them.
        // RowDataBound reads them, so they must be set before DataBind.
        if (ViewState["ShowAll"] == null)
        {
            ViewState["UpdateAuth"] = (Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.Opportunity, ConstantEnum.Operate.Edit) ? "1" : "0");
            ViewState["DelAuth"] = (Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.Opportunity, ConstantEnum.Operate.Delete) ? "1" : "0");
            // ShowAll comes from the List right on the customer group module, not on
            // opportunities.
            ViewState["ShowAll"] = (Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.CustGrp, ConstantEnum.Operate.List) ? "1" : "0");
        }

        bool showAll = ViewState["ShowAll"].ToString() == "1";


        bool IsPostBack = false;
        if (ViewState["IsPostBackOpp"] != null)
        {
            IsPostBack = ViewState["IsPostBackOpp"].ToString() == "1" ? true : false;
        }
        // Because the filter is rebuilt only when empty, paging and sorting reuse the last search;
        // btnSearch_Click clears it to force a rebuild.
        if (string.IsNullOrEmpty(Conditions))
        {
            Conditions = GetConditions();
        }
        DataTable dt = new DataTable();

        // On an invalid length the method returns early, so the grid and pager keep whatever they
        // showed before.
        if (!ConditionLengthIsValid(Conditions))
        {
            return;
        }

        // GetList returns one page of rows, and its out parameter gives the full match count that
        // the pager needs.
        dt = OpporBLL.GetList(Conditions, SortConditions, UserInfo.EMP_EMP_NO, IsPostBack, showAll, currentIndex, out totalCount);
        // Replaces the status and phase description columns with text in the user's language
        // before binding.
        GetMutillanguageDataTable(dt, "STATUS_desc", "PHASE_desc");
        gvOpportunity.DataSource = dt;
        gvOpportunity.DataBind();
        // The pager is updated after binding; its info text formats the record count and page
        // count into the localized paging message.
        pageOpp.CurrentPageIndex = currentIndex;
        pageOpp.PageSize = DefaultPageSize;
        pageOpp.RecordCount = totalCount;
        pageOpp.CustomInfoText = string.Format(GetMutillanguage("COMMON_GridView_Paging_Text"), pageOpp.RecordCount, pageOpp.PageCount);
    }

    private string GetConditions()
    {
        StringBuilder strConditions = new StringBuilder();
        Lorrolio.CRMS.Entities.UserQuery userQuery = new Lorrolio.CRMS.Entities.UserQuery();
        // The session detail list wins over the on-page control; it is kept only when the search
        // came from the advanced search button.
        if (Session["ListResult"] != null)
        {
            userQuery.ListUserQueryDetail = Session["ListResult"] as List<UserQueryDetail>;
        }
        else
        {
            //清单下拉选项为空
            if (string.IsNullOrEmpty(drpAllSearch.SelectedValue))
            {
                // " And 1=2 " is a condition no row satisfies, so an empty query selection always
                // lists nothing.
                return " And 1=2 ";
            }
            userQuery.ListUserQueryDetail = GeneralSearchControl1.ListResult;
        }
        // GetCondition fills UQ_WhereString on the passed object from its detail list.
        OpportunityBL.GetCondition(userQuery, ModuleID);
        if (userQuery != null && !string.IsNullOrEmpty(userQuery.UQ_WhereString))
        {
            strConditions.Append(userQuery.UQ_WhereString);
        }

        // Sets Conditions itself as well as returning it, so the cache is filled even if a caller
        // ignores the result.
        Conditions = strConditions.ToString();
        return strConditions.ToString();
    }

    private void ChangeHeaders()
    {
        // Bolds only the header whose SortExpression equals the current one and un-bolds the rest,
        // making the active sort visible.
        GridViewRow header = gvOpportunity.HeaderRow;
        for (int i = 0; i < header.Cells.Count; i++)
        {
            if (header.Cells[i] is DataControlFieldCell)
            {
                DataControlField curField = ((DataControlFieldCell)header.Cells[i]).ContainingField;
                if (curField.SortExpression != null && curField.SortExpression == CurrentSortExpression)
                    curField.HeaderStyle.Font.Bold = true;
                else
                    curField.HeaderStyle.Font.Bold = false;
            }
        }
    }

    /// <summary>
    /// Un-bolds the sorted column and clears expression, direction and order clause, so the next
    /// bind uses GetList's default order.
    /// </summary>
    private void ResetSort()
    {
        foreach (DataControlField fields in gvOpportunity.Columns)
        {
            if (fields.SortExpression == CurrentSortExpression)
            {
                fields.HeaderStyle.Font.Bold = false;
                break;
            }
        }
        CurrentSortExpression = null;
        ViewState["CurrentSortDirection"] = null;
        SortConditions = string.Empty;
    }

    protected void gvOpportunity_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            object dataitem = e.Row.DataItem;

            Control ibtnEdit = e.Row.Cells[1].FindControl("ibtnEdit");
            Control SubTitil = e.Row.FindControl("SubTitil");

            LinkButton custname = e.Row.FindControl("custname") as LinkButton;

            Label phase = (Label)e.Row.FindControl("phase");
            Label Lstatus = (Label)e.Row.FindControl("Lstatus");
            Label custkey = (Label)e.Row.FindControl("custkey");
            Label key = (Label)e.Row.FindControl("key");

            Label lblRel = e.Row.FindControl("lblRel") as Label;
            CheckBox ckbSelect = (CheckBox)e.Row.FindControl("ckbSelect");

            HiddenField hfSrfStatus = (HiddenField)e.Row.FindControl("hfSrfStatus");

            Image image = (Image)e.Row.FindControl("btnStep");
            // Each row's progress image opens the sales course dialog for that customer and
            // opportunity key, taken from hidden labels in the row.
            image.Style["cursor"] = "hand";

            bool UpdateAuth = (ViewState["UpdateAuth"].ToString() == "1");
            bool DelAuth = (ViewState["DelAuth"].ToString() == "1");
            bool ShowAll = (ViewState["ShowAll"].ToString() == "1");

            ShowModalDialog2(image, "SalesBehavior_SaleCourse", "SalesBehavior/OPPCourse.aspx?op=view&custkey=" + custkey.Text.Trim() + "&OPPkey=" + key.Text.Trim(), 928, 692, true);

            // Without the ShowAll right, a row whose lblRel reads "0" gets a disabled customer
            // name showing plain text. The early return skips wiring the customer dialog.
            if (!ShowAll && lblRel.Text.Trim() == "0")
            {
                //不显示连接按钮
                custname.Enabled = false;
                custname.Text = HtmlEcodeToText(custname.Text);
                return;
            }

            ShowModalDialog2(custname, "CustomerResource_CustomerInfo", "CustomerResource/EditCustInfo.aspx?op=view&custkey=" + custkey.Text.Trim(), 928, 712, true);

        }
    }
    protected void pageOpp_PageChanged(object src, ValraLix.PageChangedEventArgs e)
    {
        // hfIsSearch is "1" once a search has run; otherwise the search control is rebuilt before
        // binding the requested page with the cached filter and sort.
        if (hfIsSearch.Value != "1")
        {
            BindSearchControl();
        }
        InitBindData(e.NewPageIndex);
        this.pageOpp.CurrentPageIndex = e.NewPageIndex;

    }
    /// <summary>
    /// Clears sort, filter and IsPostBackOpp, and removes the cached permission flags so
    /// InitBindData recomputes them. It then binds page 1.
    /// </summary>
    protected void btnSearch_Click(object sender, EventArgs e)
    {
        ResetSort();
        Conditions = string.Empty;
        SortConditions = string.Empty;
        ViewState["IsPostBackOpp"] = null;
        ViewState.Remove("UpdateAuth");
        ViewState.Remove("DelAuth");
        ViewState.Remove("ShowAll");
        hfIsSearch.Value = "1";
        bool bl = true;
        // Only a KYButton with ID btnAdvancedSearch keeps Session["ListResult"]; any other sender,
        // including the dropdown, removes it.
        if (sender is Button)
        {
            KYButton button = sender as KYButton;
            if (button != null && button.ID == "btnAdvancedSearch")
                //自定义搜索查询并没有隐藏字段保存查询对象，因此不应该清空session
                bl = false;
        }
        if (bl)
        {
            Session.Remove("ListResult");
        }
        InitBindData(1);
    }
    protected void btnDelete_Click(object sender, EventArgs e)
    {
        Model = new OpportunityData();
        try
        {
            CheckBox ckbSelect = null;
            // Every row's key and subject are copied into Model, but only checked rows are acted
            // on.
            for (int i = 0; i < gvOpportunity.Rows.Count; i++)
            {
                Label key = (Label)gvOpportunity.Rows[i].Cells[2].FindControl("key");
                ckbSelect = (CheckBox)gvOpportunity.Rows[i].Cells[0].FindControl("ckbSelect");
                Model.SRF_KEY = key.Text.Trim();
                Model.SRF_SUBJECT = ((LinkButton)gvOpportunity.Rows[i].FindControl("SubTitil")).Text.Trim();

                if (ckbSelect != null && ckbSelect.Checked)
                {
                    // The record is reloaded so the phase check uses the stored state rather than
                    // what the grid showed.
                    OpportunityData opportunityData = OpporBLL.GetModel(Model.SRF_KEY);
                    if (opportunityData != null)
                    {
                        // A won or lost opportunity shows a message and stops the loop. Rows
                        // before it that were already deleted stay deleted, and later rows are not
                        // looked at.
                        if (opportunityData.SRF_PHASE == (int)ConstantEnum.SalesBehavior.WinOpp || opportunityData.SRF_PHASE == (int)ConstantEnum.SalesBehavior.UnWin)
                        {
                            DisplayClientMessageByLanKey("COMMON_Message_StateHasChanged"); ;
                            break;
                        }
                        // Each delete is followed by a business log entry keyed by the opportunity
                        // key and the current employee.
                        OpporBLL.Delete(Model);
                        //删除客户商机日志
                        WriteBusinessLog(ConstantEnum.LogClass.Opportunity, Model.SRF_KEY, UserInfo.EMP_EMP_NO, ConstantEnum.LogEditType.Delete);
                    }
                }
            }
            // After deleting, the list is rebound from page 1. If an exception is thrown, it is
            // only logged and the grid is not rebound.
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


    /// <summary>
    /// Clears the sort and rebinds page 1 with the cached filter.
    /// </summary>
    protected void btnNew_Click(object sender, EventArgs e)
    {
        ResetSort();
        InitBindData(1);
    }

    /// <summary>
    /// Same as the new button: clears the sort and reloads the first page.
    /// </summary>
    protected void ibtnEdit_Click(object sender, ImageClickEventArgs e)
    {
        ResetSort();
        InitBindData(1);
    }

    protected void gvOpportunity_Sorting(object sender, GridViewSortEventArgs e)
    {
        // Example: a first click on column A stores A and uses the direction the grid supplies. A
        // second click on A forces Descending and clears the stored A, so a third click counts as
        // a new first click.
        if (PrevSortExpression == e.SortExpression)
        {
            e.SortDirection = SortDirection.Descending;
            PrevSortExpression = null;
        }
        else
            PrevSortExpression = e.SortExpression;

        CurrentSortDirection = e.SortDirection;
        CurrentSortExpression = e.SortExpression;

        // If the expression is "A" and the direction is Descending, the stored order clause
        // becomes "A DESC".
        string sortDire = (CurrentSortDirection == SortDirection.Ascending ? "ASC" : "DESC");

        string sortFormat = string.Empty;
        if (!string.IsNullOrEmpty(CurrentSortExpression))
        {
            sortFormat = CurrentSortExpression + " " + sortDire;
        }
        SortConditions = sortFormat;
        // Headers are restyled before the rebind, and the list always returns to page 1 after a
        // sort change.
        ChangeHeaders();
        InitBindData(1);
    }

    protected void custname_Click(object sender, EventArgs e)
    {
        // Rebinds the first page without touching the sort.
        InitBindData(1);
    }

    /// <summary>
    /// 商机列表选中明细事件
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void gvOpportunity_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        // The link sits in a cell inside the row, so its grandparent is the GridViewRow. The row's
        // key label gives the record, which is stored in Session for the opener before CloseWindow
        // runs on the client.
        if (e.CommandName == "selectItem")
        {
            LinkButton lBtnSelectItem = (LinkButton)e.CommandSource;
            GridViewRow selectedRow = (GridViewRow)lBtnSelectItem.Parent.Parent;
            Label key = (Label)selectedRow.FindControl("key");

            OpportunityData opData = OpporBLL.GetModel(key.Text.Trim());
            Session["SelectedOpportunity"] = opData;
            string js = "CloseWindow()";
            ExecuteClientFunction(js);
        }
    }


}
