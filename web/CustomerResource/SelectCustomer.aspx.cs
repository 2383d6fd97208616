/*
 * Shows a customer picker that searches with a saved advanced query and lists the matches in a
 * paged, sortable grid. The grid's columns come from the user's window settings, and the chosen
 * customer goes back through Session["SearchCust"] before the window closes. Query values choose
 * single or multi selection and a linked mode that leaves out a given customer and its related
 * customers. BindWhere builds the WHERE text once and caches it in Conditions; a search clears
 * that cache, while paging and sorting reuse it. Sort text is held in hidden fields and
 * SortConditions, and any join text from the query in SortJoinConditions.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Common.Controls;
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.Entities.CustomerResource;
using Lorrolio.CRMS.BLL.CustomerResource;
using Lorrolio.CRMS.Entities.Actions;
using System.Collections;
using System.Data;
using Lorrolio.CRMS.BLL.CustomSearch;
using Lorrolio.CRMS.BLL.SystemSetting;


public partial class CustomerResource_SelectCustomer : PageBase
{
    CustBLL custbll = new CustBLL();
    SetWindowBL swbl = new SetWindowBL();

    /// <summary>
    /// Module id passed to every saved-query lookup and condition build on this page.
    /// </summary>
    public int ModuleID = (int)ConstantEnum.ModuleEnum.Customer;

    #region 关联ViewState
    /// <summary>
    /// Cached WHERE text; an empty value makes BindGridView rebuild it through BindWhere on the
    /// next bind.
    /// </summary>
    public string Conditions
    {
        get
        {
            if (ViewState["Conditions"] != null)
                return ViewState["Conditions"].ToString();
            return string.Empty;
        }
        set
        {
            ViewState["Conditions"] = value;
        }
    }
    /// <summary>
    /// Order text set by gvCustList_Sorting and cleared by ResetSort; empty means unsorted.
    /// </summary>
    public string SortConditions
    {
        get
        {
            if (ViewState["SortConditions"] != null)
                return ViewState["SortConditions"].ToString();
            return string.Empty;
        }
        set
        {
            ViewState["SortConditions"] = value;
        }
    }
    /// <summary>
    ///  查询缩影的组织机构表字段
    /// </summary>
    public string SortJoinConditions
    {
        get
        {
            if (ViewState["SortJionConditions"] != null)
                return ViewState["SortJionConditions"].ToString();
            return string.Empty;
        }
        set
        {
            ViewState["SortJionConditions"] = value;
        }
    }
    #endregion

    /// <summary>
    /// The query list and generated search fields are rebuilt on every request, ahead of the
    /// postback events, so the fields exist when the event handlers read them.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        InitializePageRelatedCustomSearch(ModuleID, drpAllSearch);
        BindSearchControl();
        if (!IsPostBack)
        {
            hfModuleID.Value = ModuleID.ToString();
            // When a saved query is already selected, any earlier result list left in Session is
            // dropped so BindWhere does not reuse it.
            if (!string.IsNullOrEmpty(drpAllSearch.SelectedValue))
            {
                this.Session["ListResult"] = null;
            }
            SearchSelectedValue = null;
            // With "single", the checkbox column and the OK and Close buttons are hidden, leaving
            // only the per-row Choice command; "multi" shows them; any other value keeps the
            // markup defaults.
            if (Request["SearchType"] != null && Request["SearchType"].ToLower() == "single")
            {
                gvCustList.Columns[0].Visible = false;
                btnOK.Visible = false;
                btnClose.Visible = false;
            }
            if (Request["SearchType"] != null && Request["SearchType"].ToLower() == "multi")
            {
                gvCustList.Columns[0].Visible = true;
                btnOK.Visible = true;
                btnClose.Visible = true;
            }
            //联动判断
            if (Request["isLink"] != null && Request["isLink"].ToUpper().Trim() == "Y")
            {
                this.ViewState["isLink"] = "Y";
            }
            this.ViewState["currentUser"] = this.UserInfo.EMP_EMP_NO;
            if (Request["custKey"] != null)
            {
                this.ViewState["custKey"] = Request["custKey"].ToString();
            }
            if (Request["filterCust"] != null)
            {
                this.ViewState["filterCust"] = Request["filterCust"].ToString();
            }
            btnNewCust_Up.Visible = false;
            BindGridView(1);
        }
        // Handlers are attached on every request, because event wiring done in code is not kept
        // across postbacks.
        btnNewCust_Up.Click += new EventHandler(btnNewCust_Up_Click);
        drpAllSearch.SelectedIndexChanged += new EventHandler(drpAllSearch_SelectedIndexChanged);
        btnAdvancedSearch.Click += new EventHandler(btnAdvancedSearch_Click);
        // The advanced search button appears only when the product version includes the
        // self-defined search feature.
        btnAdvancedSearch.Visible = RegisterClientBll.CheckProductVerFunction(ConstantEnum.UserControl.SELFDEFINEDSEARCH);

    }


    /// <summary>
    /// Reloads the query list, restores the earlier selection if SearchSelectedValue is set,
    /// regenerates the fields and searches. When the sender passes btnSearch_Click's KYButton ID
    /// check, the Session result list is kept.
    /// </summary>
    private void btnAdvancedSearch_Click(object sender, EventArgs e)
    {
        BindDrpSearch();
        if (SearchSelectedValue != null)
        {
            drpAllSearch.SelectedIndex = drpAllSearch.Items.IndexOf(drpAllSearch.Items.FindByValue(SearchSelectedValue));
            //更新常见高级查询选择状态
        }
        else
        {
            drpAllSearch.ClearSelection();
        }
        BindSearchControl(); btnSearch_Click(sender, e);
        // With no saved query selected, the generated search fields are removed after the search.
        if (string.IsNullOrEmpty(this.drpAllSearch.SelectedValue))
        {
            this.GeneralSearchControl1.Controls.Clear();
        }
    }

    /// <summary>
    /// 绑定查询
    /// </summary>
    private void BindDrpSearch()
    {
        BindDrpSearch(ModuleID, drpAllSearch);
    }


    /// <summary>
    /// Query key 0 means no saved query, so no search fields are generated.
    /// </summary>
    private void BindSearchControl()
    {
        int querykey = Method.FixToInt(drpAllSearch.SelectedValue);
        if (querykey.Equals(0))
        {
            return;//不显示任何查询条件
        }
        UserQueryBL userQueryBL = new UserQueryBL();
        UserQuery entity = userQueryBL.GetUserQuery(querykey, ModuleID, false); //获取查询
        if (entity != null)
        {

            //查询对象不为空时
            entity.EMP_NO = UserInfo.EMP_EMP_NO;
            // The query is given the current employee number before its fields are generated.
            GeneralSearchControl1.GenerateTable(entity);
        }
    }

    /// <summary>
    /// 改变高级查询
    /// </summary>
    private void drpAllSearch_SelectedIndexChanged(object sender, EventArgs e)
    {
        // A chosen query searches at once; clearing the choice empties the grid and hides the
        // pager without querying.
        BindSearchControl();
        if (!string.IsNullOrEmpty(drpAllSearch.SelectedValue))
        {
            btnSearch_Click(sender, e);
        }
        else
        {
            gvCustList.DataSource = null;
            gvCustList.DataBind();
            pageCustomer.Visible = false;
        }
    }

    private void btnNewCust_Up_Click(object sender, EventArgs e)
    {
        BindGridView(1);
    }

    /// <summary>
    /// 绑定列表
    /// </summary>
    /// <param name="pageIndex">当前页</param>
    private void BindGridView(int pageIndex)
    {
        // A ShowAll value in ViewState takes precedence, with "1" meaning all customers; otherwise
        // the view-all-customer query permission decides.
        int totalRecords = 0;
        bool showAll = false;
        if (ViewState["ShowAll"] != null)
        {
            showAll = ViewState["ShowAll"].ToString() == "1";
        }
        else
        {
            showAll = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.VIEW_ALL_CUSTOMER, ConstantEnum.Operate.QUERY);
        }
        #region 排序条件
        string sortCon = "";
        if (SortConditions != null)
        {
            sortCon = SortConditions;
        }
        #endregion
        #region 查询条件
        string strWhere = string.Empty;
        // Reusing the cached WHERE keeps the same filter across paging and sorting; only an empty
        // cache calls BindWhere, and its result is cached.
        if (!string.IsNullOrEmpty(Conditions))
        {
            strWhere = Conditions;
        }
        else
        {
            strWhere = BindWhere();
            Conditions = strWhere;
        }
        #endregion
        // The view type comes from hfViewType, which BindWhere fills from the query's view range,
        // and the join text from SortJoinConditions goes along with it.
        DataTable dtList = custbll.GetList(pageIndex, sortCon, Method.FixToInt(hfViewType.Value), UserInfo.EMP_EMP_NO, strWhere, showAll, out totalRecords, SortJoinConditions);

        gvCustList.DataSource = dtList;
        gvCustList.DataBind();
        pageCustomer.CurrentPageIndex = pageIndex;
        pageCustomer.PageSize = UIHelper.DefaultPageSize;
        pageCustomer.RecordCount = totalRecords;
        pageCustomer.CustomInfoText = string.Format(GetMutillanguage("COMMON_GridView_Paging_Text"), pageCustomer.RecordCount, pageCustomer.PageCount);
    }

    /// <summary>
    /// Builds WHERE text from the Session result list if present, otherwise from the generated
    /// search fields. With no query selected it returns " And 1=2 ", which no row meets, so the
    /// grid comes back empty.
    /// </summary>
    private string BindWhere()
    {
        string strWhere = string.Empty;
        UserQuery entity = new UserQuery();
        if (Session["ListResult"] != null)
        {
            entity.ListUserQueryDetail = Session["ListResult"] as List<UserQueryDetail>;
        }
        else
        {
            #region 高级查询

            if (string.IsNullOrEmpty(drpAllSearch.SelectedValue))
            {
                return " And 1=2 ";
            }
            else
            {
                entity.ListUserQueryDetail = GeneralSearchControl1.ListResult;
            }
            #endregion 高级查询
        }
        // After GetCondition, the entity's where text, join text and view range are read back. The
        // view range is stored only when there is where text, and the join text only when it is
        // non-empty.
        custbll.GetCondition(entity, ModuleID);
        if (entity != null && !string.IsNullOrEmpty(entity.UQ_WhereString))
        {
            this.hfViewType.Value = entity.ViewRange;
        }
        strWhere = entity.UQ_WhereString;
        if (entity != null && !string.IsNullOrEmpty(entity.UQ_JoinString))
        {
            SortJoinConditions = entity.UQ_JoinString;
        }
        //联动查询，排除掉原来的负责人
        if (this.ViewState["isLink"] != null && this.ViewState["isLink"].ToString().Trim() == "Y" && this.ViewState["custKey"] != null)
        {
            // Linked mode removes customers related to the key in either direction of
            // CUST_CUST_REL and then the customer itself; EscapeSqlString doubles quotes in the
            // key, so a'b becomes a''b inside the N'' literal.
            strWhere += " AND CUST_KEY NOT IN(SELECT DISTINCT CCR_CUST_KEY FROM CUST_CUST_REL WHERE CCR_CUST_R_KEY=N'" + EscapeSqlString(Request["custKey"].ToString()) + "') " +
                                     " AND CUST_KEY NOT IN(SELECT DISTINCT CCR_CUST_R_KEY FROM CUST_CUST_REL  WHERE CCR_CUST_KEY=N'" + EscapeSqlString(Request["custKey"].ToString()) + "')";
            strWhere += " AND CUST_KEY<>N'" + EscapeSqlString(this.ViewState["custKey"].ToString()) + "'";//排除本客户
        }
        return strWhere;
    }

    /// <summary>
    /// 转义SQL字符串常量中的单引号
    /// </summary>
    private static string EscapeSqlString(string value)
    {
        // A null value becomes an empty string, so the literal reads N'' instead of throwing.
        return value == null ? string.Empty : value.Replace("'", "''");
    }



    #region Events
    /// <summary>
    /// Rebinds the requested page with the cached filter and sort.
    /// </summary>
    protected void pageCustomer_PageChanged(Object src, ValraLix.PageChangedEventArgs e)
    {
        pageCustomer.CurrentPageIndex = e.NewPageIndex;
        BindGridView(pageCustomer.CurrentPageIndex);
    }

    protected void btnSearch_Click(object sender, EventArgs e)
    {
        if (hiddisplay.Value == "0")
        {
            hiddisplay.Value = "0";
        }
        else
        {
            hiddisplay.Value = "1";
        }
        this.ViewState["currentUser"] = "";
        // Ordinary searches drop the Session result list so BindWhere reads the generated fields;
        // only the advanced-search path keeps it.
        bool fg = true;
        if (sender is Button)
        {
            KYButton btnSender = sender as KYButton;
            if (btnSender != null && btnSender.ID == "btnAdvancedSearch")
            {
                fg = false;
            }
        }
        if (fg)
        {
            this.Session.Remove("ListResult");
        }
        // Clearing Conditions and the sort makes BindGridView rebuild the filter and start
        // unsorted on page 1.
        Conditions = string.Empty;
        ResetSort();
        BindGridView(1);
    }

    /// <summary>
    /// 添加保存
    /// </summary>
    protected void btnOK_Click(object sender, EventArgs e)
    {
        // Multi-select result keyed by customer key so each customer is added once; checked rows
        // whose customer no longer loads are skipped.
        Hashtable ht = new Hashtable();
        foreach (GridViewRow row in gvCustList.Rows)
        {
            CheckBox chk = (CheckBox)row.FindControl("chkSelect");
            Label lblCustKey = row.FindControl("lblCustKey") as Label;
            if (chk.Checked)
            {
                Cust cust = new Cust();
                cust = custbll.SearchCustByKey(lblCustKey.Text);
                if (cust != null && !ht.ContainsKey(lblCustKey.Text))
                {
                    ht.Add(lblCustKey.Text, cust);
                }
            }
        }
        // If no checked row produced a customer, the deleted-record message is shown and the list
        // is reloaded; otherwise the table goes to Session and the window closes.
        if (ht.Count > 0)
        {
            Session["SearchCust"] = ht;
            ExecuteClientFunction("CloseWindow()");
        }
        else
        {
            DisplayClientMessageByLanKey("COMMON_Message_HasDelete");
            BindGridView(1);
        }
    }

    protected void gvCustList_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        // Single-select path: the argument is the customer key, and a found customer is stored as
        // one Cust. btnOK_Click stores a Hashtable instead, so the type in SearchCust depends on
        // which path ran.
        if (e.CommandName == "Choice")
        {
            string key = e.CommandArgument as string;
            if (key != null)
            {
                Cust entity = custbll.SearchCustByKey(key);
                if (entity != null)
                {
                    this.Session["SearchCust"] = entity;
                    ExecuteClientFunction("CloseWindow()");
                }
                else
                {
                    DisplayClientMessageByLanKey("COMMON_Message_HasDelete");
                    BindGridView(1);
                }
            }
        }
    }

    protected void btnSearchOwner_Click(object sender, EventArgs e)
    {
        if (this.Session["SearchEmp"] != null)
        {
            List<EmpOptRight> list = this.Session["SearchEmp"] as List<EmpOptRight>;
            this.Session.Remove("SearchEmp");
        }
    }

    /// <summary>
    /// 根据用户偏好设置选择列
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void gvCustList_Init(object sender, EventArgs e)
    {
        base.OnInit(e);
        // Builds the columns from the user's window settings. Markup column 1 is taken out and,
        // only in single mode, put back with its header at the position of the CUS_NM_LINE
        // setting. Every other setting becomes a new BoundField. Since count rises before each
        // insert, three settings land at indexes 1, 2 and 3, after column 0.
        gvCustList.AutoGenerateColumns = false;
        DataTable dt = swbl.GetUserSetWindowList(10010.ToString(), UserInfo.USER_ID);

        DataControlField field = gvCustList.Columns[1];
        gvCustList.Columns.Remove(field);

        int count = 0;
        foreach (DataRow row in dt.Rows)
        {
            count++;
            if (row["SW_FIELD_SHOW"].ToString().Trim().ToUpper() == "CUS_NM_LINE" && Request["SearchType"] != null && Request["SearchType"].ToLower() == "single")
            {
                field.HeaderText = row["SW_NAME"].ToString();
                gvCustList.Columns.Insert(count, field);
            }
            else
            {
                BoundField bfield = new BoundField();
                bfield.HeaderText = row["SW_NAME"].ToString();//栏目表头
                bfield.DataField = row["SW_FIELD_SHOW"].ToString();//显示字段

                // Columns with a format string have HTML encoding turned off, so the formatted
                // value is written without encoding.
                if (!string.IsNullOrEmpty(row["SW_FIELD_FORMAT"].ToString().Trim()))
                {
                    bfield.DataFormatString = row["SW_FIELD_FORMAT"].ToString();//格式化数据
                    bfield.HtmlEncode = false;
                }
                if (row["SW_FIELD_HALIGN"].ToString().Trim().ToUpper() == "RIGHT")
                {
                    bfield.ItemStyle.HorizontalAlign = HorizontalAlign.Right;//对齐方式
                }
                // Only settings that carry a sort field make the column sortable by header click.
                if (!string.IsNullOrEmpty(row["SW_FIELD_SORT"].ToString().Trim()))
                {
                    bfield.SortExpression = row["SW_FIELD_SORT"].ToString().Trim();//排序字段
                }
                bfield.HeaderStyle.Wrap = false;
                bfield.ItemStyle.Wrap = false;
                bfield.HeaderStyle.VerticalAlign = VerticalAlign.Middle; //设置表头文字的垂直对齐
                bfield.HeaderStyle.HorizontalAlign = HorizontalAlign.Left; //设置表头文字的水平对齐
                bfield.ItemStyle.VerticalAlign = VerticalAlign.Middle; //设置行中文字的垂直对齐                
                gvCustList.Columns.Insert(count, bfield);
            }
        }
        //隐藏列
        gvCustList.Columns[gvCustList.Columns.Count - 1].HeaderStyle.BorderColor = System.Drawing.Color.FromName("#EAEAEA");
    }
    #region 排序以及排序状态的保持

    /// <summary>
    /// Bold moves from the previously sorted column to the clicked one; the field and direction
    /// live in hidden fields, so they post back with the page.
    /// </summary>
    protected void gvCustList_Sorting(object sender, GridViewSortEventArgs e)
    {
        foreach (DataControlField field in gvCustList.Columns)
        {

            if (field.SortExpression == this.hfSortField.Value)
            {
                field.HeaderStyle.Font.Bold = false;
            }
            if (field.SortExpression == e.SortExpression)
            {
                field.HeaderStyle.Font.Bold = true;
            }

        }
        // The same column flips the direction between 0 and 1, and a new column starts at 0; 1
        // appends DESC. For example, clicking X twice gives "X" and then "X DESC".
        if (hfSortField.Value == e.SortExpression)
        {
            hfSortDirection.Value = hfSortDirection.Value == "0" ? "1" : "0";
        }
        else
        {
            hfSortField.Value = e.SortExpression;
            hfSortDirection.Value = "0";
        }


        string strSortDirection = "";
        if (hfSortDirection.Value == "1")
        {
            strSortDirection = " DESC ";
        }

        string execute = hfSortField.Value + strSortDirection;
        // The cached filter is kept, so sorting re-reads page 1 of the same result.
        SortConditions = execute;
        BindGridView(1);
    }
    /// <summary>
    /// Unbolds the sorted column and clears the field, direction and sort text, so the next bind is
    /// unsorted.
    /// </summary>
    private void ResetSort()
    {
        foreach (DataControlField field in gvCustList.Columns)
        {

            if (field.SortExpression == this.hfSortField.Value)
            {
                field.HeaderStyle.Font.Bold = false;
                break;
            }

        }
        hfSortField.Value = "";
        hfSortDirection.Value = "0";
        SortConditions = "";
    }
    #endregion
    #endregion
}
