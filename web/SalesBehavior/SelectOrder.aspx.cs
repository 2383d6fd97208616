/*
 * Lists orders in a paged, sortable grid so the user can pick one; picking an order puts it in
 * session under "orderModel", sets window.returnValue to true and closes the window. The filter
 * comes from a saved custom query chosen in the drop-down, or from a session list of query
 * details, and gets an employee restriction unless the user has browse permission. Filter and sort
 * strings live in ViewState, so paging and sorting reuse them until a new search clears them. The
 * FromAct query-string flag picks which business-layer list call, column alias and row check are
 * used.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using CommonUI;
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.BLL.CustomSearch;
using Lorrolio.CRMS.BLL.SalesBehavior;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.BLL.SystemSetting;
using SystemSetting = Lorrolio.CRMS.BLL.SystemSetting;
using Lorrolio.CRMS.Common.Controls;
using System.Text;
using System.Collections.Generic;
using Lorrolio.CRMS.BLL;

public partial class SalesBehavior_SelectOrder : PageBase
{
    orderBL orderBll = new orderBL();
    /// <summary>
    /// Carries page index and where string into the FromAct list call, which fills its RecordCount
    /// for the pager.
    /// </summary>
    orderData orderInfo = new orderData();
    /// <summary>
    /// Queried once per data row in gvorder_RowDataBound.
    /// </summary>
    ContractBL contractBL = new ContractBL();
    public bool FromAct
    {
        // True only when the FromAct query-string value converts to 1.
        get { return Method.QueryStringToInt("FromAct") == 1; }
    }

    /// <summary>
    /// Identifies this list to the custom-search helpers and GetCondition; initGrid declares a
    /// local of the same name that hides this field.
    /// </summary>
    public int ModuleID = (int)ConstantEnum.UserControl.new_orderlist;
    /// <summary>
    /// 查询条件
    /// </summary>
    public string Conditions
    {
        get
        {
            // An empty value makes initGrid rebuild the filter through GetConditions; a stored
            // value is reused for paging and sorting.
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
    /// 排序条件
    /// </summary>
    public string SortConditions
    {
        get
        {
            // Holds an "expression ASC|DESC" string built in gvorder_Sorting, or empty for no
            // explicit sort.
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

    private string PrevSortExpression
    {
        // Remembers the last clicked sort column so a repeated click on it can be turned into a
        // descending sort.
        get { return ViewState["PrevSortExpression"] == null ? null : (string)ViewState["PrevSortExpression"]; }
        set { ViewState["PrevSortExpression"] = value; }
    }

    private string CurrentSortExpression
    {
        get { return ViewState["CurrentSortExpression"] == null ? null : (string)ViewState["CurrentSortExpression"]; }
        set { ViewState["CurrentSortExpression"] = value; }
    }

    private SortDirection CurrentSortDirection
    {
        // With nothing stored, the getter returns Ascending, which ResetSort relies on.
        get { return ViewState["CurrentSortDirection"] == null ? SortDirection.Ascending : (SortDirection)ViewState["CurrentSortDirection"]; }
        set { ViewState["CurrentSortDirection"] = value; }
    }
    #region  页面初始化相关函数
    /// <summary>
    /// 页面加载
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Page_Load(object sender, EventArgs e)
    {
        // Runs on every request, postbacks included, so the search table for the selected query is
        // generated again before event handlers read it.
        base.InitializePageRelatedCustomSearch(ModuleID, drpAllSearch);
        BindSearchControl();
        if (!IsPostBack)
        {
            hfModuleID.Value = ModuleID.ToString();
            if (!string.IsNullOrEmpty(drpAllSearch.SelectedValue))
            {
                // On first load with a query already selected, a leftover session list is dropped
                // so GetConditions uses the generated search controls.
                Session["ListResult"] = null;
            }
            SearchSelectedValue = null; //每次刷新页面清空之前的搜索条件
            InitLanguage(); //绑定多语言
            // With no query selected and no session list, the filter becomes " And 1=2 " and the
            // first page shows no rows.
            initGrid(1); //初始化Grid
        }
        // Handlers are attached here on each load rather than only on first load, so they fire on
        // every postback.
        btnAdvancedSearch.Click += new EventHandler(btnAdvancedSearch_Click);
        drpAllSearch.SelectedIndexChanged += new EventHandler(drpAllSearch_SelectedIndexChanged);
        btnAdvancedSearch.Visible = SystemSetting.RegisterClientBll.CheckProductVerFunction(ConstantEnum.UserControl.项目池管理);
    }
    /// <summary>
    /// 高级搜索事件
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void btnAdvancedSearch_Click(object sender, EventArgs e)
    {
        // Rebinds the drop-down, restores the remembered selection, regenerates the search table,
        // then searches; the sender is this button, so btnSearch_Click keeps the session
        // ListResult.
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
        this.btnSearch_Click(sender, e);
    }
    /// <summary>
    /// 绑定查询下拉框
    /// </summary>
    private void BindDrpSearch()
    {
        CustomSearchManager.BindDrpSearch(UserInfo, ModuleID, SearchSelectedValue, drpAllSearch);
    }
    /// <summary>
    /// 选择查询事件
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void drpAllSearch_SelectedIndexChanged(object sender, EventArgs e)
    {
        BindSearchControl();
        if (!string.IsNullOrEmpty(drpAllSearch.SelectedValue))
            this.btnSearch_Click(sender, e);
        else
        {
            // An empty selection hides the grid instead of running an unfiltered query.
            gvorder.DataSource = null;
            gvorder.DataBind();
            gvorder.Visible = false;
        }
    }
    /// <summary>
    /// 绑定查询控件
    /// </summary>
    private void BindSearchControl()
    {
        int uqID = Method.FixToInt(drpAllSearch.SelectedValue);
        // A zero id means no saved query is selected, so no search table is generated.
        if (uqID.Equals(0)) return;
        UserQuery query = new UserQueryBL().GetUserQuery(uqID, this.ModuleID, false);
        if (query != null)
        {
            // The query is stamped with the current employee number before its controls are
            // generated.
            query.EMP_NO = this.UserInfo.EMP_EMP_NO;
            GeneralSearchControl1.GenerateTable(query);
        }
    }
    /// <summary>
    /// 初始化多语言
    /// </summary>
    private void InitLanguage()
    {
        // Headers are set by column position, so reordering the grid's columns means changing
        // these indexes.
        this.gvorder.Columns[0].HeaderText = GetMutillanguage("SalesBehavior_lblorderno");
        this.gvorder.Columns[1].HeaderText = GetMutillanguage("SalesBehavior_lblorderdate");
        this.gvorder.Columns[2].HeaderText = GetMutillanguage("SalesBehavior_lblCustName");
        this.gvorder.Columns[3].HeaderText = GetMutillanguage("SalesBehavior_OrderStatus");
        this.gvorder.Columns[4].HeaderText = GetMutillanguage("SalesBehavior_AccountSales");
    }
    #endregion

    #region GridView
    /// <summary>
    /// 选择订单
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void LinkOrderNo_Click(object sender, EventArgs e)
    {
        orderData order = new orderData();
        orderBL orderBL = new orderBL();
        LinkButton linkBtn = (LinkButton)sender;

        // The clicked link's text is the order number used to load the order.
        order = orderBL.GetOrderModel(linkBtn.Text.Trim());
        
        // The old model is removed first so a failed lookup leaves no stale order in session.
        Session.Remove("orderModel");
        if (order != null)
        {
            Session["orderModel"] = order;
            ExecuteClientFunction("window.returnValue=true;window.close()");
            return;
        }
        // When no order is found, the dialog stays open and the grid reloads at page 1.
        initGrid(1);
    }
    /// <summary>
    /// 初始化Grid
    /// </summary>
    private void initGrid(int currentIndex)
    {
        orderInfo.PageIndex = currentIndex;

        // Permission is computed once per search and cached as "1" or "0"; it must be set before
        // GetConditions reads it, and btnSearch_Click removes it so it is checked again.
        if (ViewState["ShowAll"] == null)
        {
            ViewState["ShowAll"] = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.订单管理, ConstantEnum.Operate.浏览权限) ? "1" : "0";
        }
        //设置初始化条件
        if (string.IsNullOrEmpty(Conditions))
        {
            Conditions = GetConditions();
        }
        orderInfo.where = Conditions;
        orderBL orderBL = new orderBL();
        SysslbBL bll = new SysslbBL();
        int ModuleID = Method.FixToInt(SYSSLBOperationKind.订单);
        int TotalCount = 0;
        DataTable orderlist = null;
        if (!FromAct)
        {
            // This path returns the total row count through TotalCount; the FromAct path instead
            // fills orderInfo.RecordCount from orderInfo's page index and where string.
            orderlist = orderBL.GetListProductForSearch(currentIndex, Conditions, ModuleID, SortConditions, ref TotalCount);
            // The status column is translated using each row's language-key value.
            GetMutillanguageDataTable(orderlist, new string[] { "OrderStatus_lanKey" });
        }
        else
        {
            orderlist = orderBL.GetList(ref orderInfo, SortConditions, this.UserInfo.EMP_EMP_NO);
            GetMutillanguageDataTable(orderlist, new string[] { "OrderStatus_lanKey" });
        }
        
        gvorder.DataSource = orderlist;
        gvorder.DataBind();
        gvorder.Visible = true;
        pager.CurrentPageIndex = currentIndex;
        pager.PageSize = DefaultPageSize;
        // The record count must come from the same path that produced the rows.
        if (FromAct)
        {
            pager.RecordCount = orderInfo.RecordCount;
        }
        else
        {
            pager.RecordCount = TotalCount;
        }
        pager.CustomInfoText = string.Format(GetMutillanguage("COMMON_GridView_Paging_Text"), pager.RecordCount, pager.PageCount);
    }

    /// <summary>
    /// 获取高级查询条件
    /// </summary>
    /// <returns></returns>
    private string GetConditions()
    {
        StringBuilder strCondition = new StringBuilder();
        UserQuery uq = new UserQuery();
        // A session list of query details takes precedence over the drop-down's generated
        // controls.
        if (Session["ListResult"] != null)
        {
            uq.ListUserQueryDetail = Session["ListResult"] as List<UserQueryDetail>;
        }
        else
        {
            if (string.IsNullOrEmpty(drpAllSearch.SelectedValue))
            {
                // An always-false clause makes the list empty instead of listing all orders.
                return " And 1=2 ";
            }
            else
            {
                uq.ListUserQueryDetail = GeneralSearchControl1.ListResult;
            }
        }
        // The business layer turns the query details into uq.UQ_WhereString; FromAct is passed so
        // the clause fits the list query in use.
        orderBll.GetCondition(ref uq, ModuleID, FromAct);
        if (uq != null && !string.IsNullOrEmpty(uq.UQ_WhereString))
        {
            strCondition.Append(uq.UQ_WhereString);
        }

        bool showall = ViewState["ShowAll"].ToString() == "1";//如果有查看所有权限进入
        if (!showall)
        {
            // Single quotes are doubled because the employee number is embedded in a SQL string
            // literal; a null number becomes empty.
            string empNo = (this.UserInfo.EMP_EMP_NO ?? string.Empty).Replace("'", "''");
            if (!FromAct)
            {
                // Keeps only rows for which dbo.GetSRFEmpRel returns more than zero for this
                // employee; the table alias differs between the two list paths.
                strCondition.AppendFormat(" and (dbo.GetSRFEmpRel(SR.SRF_KEY,N'{0}')>0 ) ", empNo);
            }
            else
            {
                strCondition.AppendFormat(" and (dbo.GetSRFEmpRel(d.SRF_KEY,N'{0}')>0 ) ", empNo);
            }
        }

        // Stored as well as returned, so later pages and sorts reuse the same filter.
        Conditions = strCondition.ToString();
        return strCondition.ToString();
    }

    /// <summary>
    /// 搜索事件
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnSearch_Click(object sender, EventArgs e)
    {
        // Clearing sort, filter and cached permission makes the following initGrid rebuild
        // everything from the current inputs.
        ResetSort();
        Conditions = string.Empty;
        SortConditions = string.Empty;
        ViewState.Remove("ShowAll");
        bool isClearListResult = true;//默认清空
        // Only the advanced search button keeps the session list; a drop-down change passes the
        // drop-down as sender and clears it.
        if (sender is Button)
        {
            KYButton btn = sender as KYButton;
            if (btn != null && btn.ID == "btnAdvancedSearch")
            {
                isClearListResult = false;
            }
        }
        if (isClearListResult)
        {
            Session.Remove("ListResult");//清空搜索条件ListResult
        }
        initGrid(1);
    }
    /// <summary>
    /// 排序事件
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void gvorder_Sorting(object sender, GridViewSortEventArgs e)
    {
        //set sort direction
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

        // For example, expression "X" with Descending gives "X DESC".
        string sortExpression = CurrentSortDirection == SortDirection.Ascending ? "ASC" : "DESC";

        string sortString = string.Empty;
        if (!string.IsNullOrEmpty(CurrentSortExpression))
        {
            sortString = CurrentSortExpression + " " + sortExpression;
        }
        SortConditions = sortString;
        ChangeHeaders();
        // A new sort always restarts at page 1.
        initGrid(1);
    }
    /// <summary>
    /// 修改列头样式
    /// </summary>
    private void ChangeHeaders()
    {
        // Bolds only the header of the current sort column; cells that are not field cells are
        // skipped.
        GridViewRow headerRow = gvorder.HeaderRow;
        for (int i = 0; i < headerRow.Cells.Count; i++)
        {
            if (headerRow.Cells[i] is DataControlFieldCell)
            {
                DataControlField dcf = ((DataControlFieldCell)headerRow.Cells[i]).ContainingField;
                if (dcf.SortExpression != null && dcf.SortExpression == CurrentSortExpression)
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
        // Un-bolds the header of the column being unsorted before its expression is cleared; only
        // the first match is changed.
        foreach (DataControlField field in this.gvorder.Columns)
        {
            if (field.SortExpression == CurrentSortExpression)
            {
                field.HeaderStyle.Font.Bold = false;
                break;
            }
        }

        CurrentSortExpression = null;
        // Removing the stored direction makes the getter fall back to Ascending.
        ViewState["CurrentSortDirection"] = null;
        SortConditions = string.Empty;
    }

    protected void pager_PageChanged(object src, ValraLix.PageChangedEventArgs e)
    {
        pager.CurrentPageIndex = e.NewPageIndex;
        // Reloads with the filter and sort already stored in ViewState.
        initGrid(e.NewPageIndex);
    }
    protected void gvorder_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        // In the non-FromAct list, orders that already have a contract get a disabled link so they
        // cannot be picked, and the text is passed through HtmlEcodeToText.
        if (e.Row.RowType == DataControlRowType.DataRow && !FromAct)
        {
            LinkButton btn = e.Row.FindControl("LinkOrderNo") as LinkButton;
            if (contractBL.HasContract(btn.Text, "") == true)
            {
                btn.Enabled = false;
                btn.Text = HtmlEcodeToText(btn.Text);
            }
        }
    }
    #endregion
}
