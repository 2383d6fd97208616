/*
 * Lists customer resources for reallocation and hands the rows the user ticks to the transfer
 * page. Page_Load rebuilds the saved-query search controls on every request, then binds the first
 * page once. The search, paging, sorting and dropdown handlers all end in BindGridView, which
 * takes its conditions from Session["ListResult"] or the search control. It keeps the resulting
 * WHERE text, the scope flag and the sort string in ViewState so later pages reuse them.
 * btnReAlloc_Click filters the last bound table, kept in ViewState through DataSource, and passes
 * the selected rows in Session["SelectCustDT"] to ResetResourceInfo.aspx.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using Lorrolio.CRMS.Common;
using ValraLix;
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.BLL.CustomerResource;
using Lorrolio.CRMS.Common.Controls;
using Lorrolio.CRMS.BLL.CustomSearch;
using Lorrolio.CRMS.BLL.SystemSetting;
using System.Text;

public partial class CustomerResource_ResourceAllocList : PageBase
{
    private CustBLL custbll = new CustBLL();

    public int ModuleID = (int)ConstantEnum.UserControl.CUST_ALLOCATE;


    /// <summary>
    /// 取得App范围内的方法
    /// </summary>
    /// <value></value>
    protected ASP.Global ApplicationInstance
    {
        get { return (ASP.Global)this.Context.ApplicationInstance; }
    }

    /// <summary>
    /// 个性化设置选项卡
    /// </summary>
    /// <value></value>
    protected System.Web.Profile.DefaultProfile Profile
    {
        get { return (System.Web.Profile.DefaultProfile)this.Context.Profile; }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        //The cahe
        Response.Expires = -1;
        // These two calls run before the IsPostBack branch so the dynamic search controls are
        // recreated on every request, which ASP.NET needs to restore their posted values.
        InitializePageRelatedCustomSearch(ModuleID, drpAllSearch);
        BindSearchControl();

        if (!IsPostBack)
        {
            hfModuleID.Value = ModuleID.ToString();
            if (!string.IsNullOrEmpty(this.drpAllSearch.SelectedValue))
            {
                // On first load with a saved query already selected, old conditions in the session
                // are dropped so BindGridView reads them from the freshly generated search
                // control.
                Session["ListResult"] = null;
            }
            SearchSelectedValue = null;

            //验移交功能权限
            AuthorizationReview(ConstantEnum.UserControl.CUST_ALLOCATE);

            //Init muti lan
            InitMuti();

            // Only users with Add rights on allocation see either transfer button; RowDataBound
            // reuses this visibility to enable the row checkboxes.
            this.btnReAlloc.Visible = Lorrolio.CRMS.Common.Authorization.Validate(this.UserInfo.USER_ID, ConstantEnum.UserControl.CUST_ALLOCATE, ConstantEnum.Operate.Add);
            this.btnReAlloc_Up.Visible = this.btnReAlloc.Visible;
            //给btnReAlloc添加事件判断有没有Select
            this.btnReAlloc.Attributes["onclick"] = "return CheckSelected('" + gvResourceAlloc.ClientID + "','" + GetMutillanguageForScript("COMMON_Message_Select_Warn") + "')";
            this.btnReAlloc_Up.Attributes["onclick"] = "return CheckSelected('" + gvResourceAlloc.ClientID + "','" + GetMutillanguageForScript("COMMON_Message_Select_Warn") + "')";
            gvResourceAlloc.PageSize = UIHelper.DefaultPageSize;
            BindGridView(1);
        }
        // Handlers attached during Load still fire in this request, because control postback
        // events are raised after Load.
        btnAdvancedSearch.Click += new EventHandler(btnAdvancedSearch_Click);
        this.drpAllSearch.SelectedIndexChanged += new EventHandler(drpAllSearch_SelectedIndexChanged);
        btnAdvancedSearch.Visible = RegisterClientBll.CheckProductVerFunction(ConstantEnum.UserControl.CUST_ALLOCATE_SEARCH);
    }


    /// <summary>
    /// 绑定下拉菜单
    /// </summary>
    private void BindDrpSearch()
    {
        BindDrpSearch(ModuleID, drpAllSearch);
    }

    private void BindSearchControl()
    {
        // A missing or non-numeric selection gives 0 from FixToInt, which means no saved query, so
        // no search table is generated.
        int queryKey = Method.FixToInt(drpAllSearch.SelectedValue);
        if (queryKey.Equals(0))
        {
            return;
        }

        UserQuery userquery = (new UserQueryBL()).GetUserQuery(queryKey, ModuleID, false);
        if (userquery != null)
        {
            userquery.EMP_NO = UserInfo.EMP_EMP_NO;
            this.GeneralSearchControl1.GenerateTable(userquery);
        }
    }
    private void drpAllSearch_SelectedIndexChanged(object sender, EventArgs e)
    {
        BindSearchControl();
        btSearch_Click(sender, e);
    }

    void btnAdvancedSearch_Click(object sender, EventArgs e)
    {
        //绑定高级查询表单
        BindDrpSearch();
        if (SearchSelectedValue != null)
        {
            // If the remembered value is no longer in the list, FindByValue gives null, IndexOf
            // returns -1, and selection is cleared.
            drpAllSearch.SelectedIndex = drpAllSearch.Items.IndexOf(drpAllSearch.Items.FindByValue(SearchSelectedValue));
        }
        else
        {
            drpAllSearch.ClearSelection();
        }
        BindSearchControl();
        //执行高级查询
        btSearch_Click(sender, e);
        // With no saved query chosen after the search, the generated search fields are removed.
        if (string.IsNullOrEmpty(drpAllSearch.SelectedValue))
        {
            this.GeneralSearchControl1.Controls.Clear();
        }
    }


    private void InitMuti()
    {
        // The indexes 2 to 5 must match the column order in the markup, or the wrong headers get
        // translated.
        this.gvResourceAlloc.Columns[2].HeaderText = GetMutillanguage("CustomerResource_CustName");
        this.gvResourceAlloc.Columns[3].HeaderText = GetMutillanguage("CustomerResource_Contact");
        this.gvResourceAlloc.Columns[4].HeaderText = GetMutillanguage("CustomerResource_ContactTel");
        this.gvResourceAlloc.Columns[5].HeaderText = GetMutillanguage("CustomerResource_RelationMgr");
    }

    private void BindGridView(int pageIndex)
    {
        int recordCount = 0;
        int query_key = Method.FixToInt(drpAllSearch.SelectedValue);
        Lorrolio.CRMS.Entities.UserQuery uq = new UserQuery();

        //该值用于解决load时重复load的问题
        if (Session["ListResult"] != null)
        {
            // The session copy wins over the search control, so advanced search (which keeps it)
            // rebinds with the conditions from the previous request.
            uq.ListUserQueryDetail = Session["ListResult"] as List<UserQueryDetail>;
        }
        else
        {
            uq.ListUserQueryDetail = GeneralSearchControl1.ListResult;
        }

        //取得列表查询条件
        custbll.GetResourceAllocCondition(uq, this.ModuleID);

        string sortStr = "";
        if (this.ViewState["sortStr"] != null)
        {
            sortStr = this.ViewState["sortStr"].ToString();
        }

        //公海范围的标记，false：只显示自己的，处理自己的，true：显示全部 处理全部
        if (this.ViewState["ShowAll"] == null)
        {
            // The permission check runs once per search and is cached as "1" or "0";
            // btSearch_Click removes it so the next search checks again.
            this.ViewState["ShowAll"] = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.CUST_PUBLIC_ADMIN, ConstantEnum.Operate.View) ? "1" : "0";
        }

        bool showAll = this.ViewState["ShowAll"].ToString() == "1";
        // showPublic is true only when the status string is exactly "2".
        bool showPublic = uq.AllocateStatus == "2"; // PUBLIC = 1,PUBLIC_PART = 2（公海和部门公海）

        StringBuilder strWhere = new StringBuilder();
        // The WHERE text is built from the query only when ViewState has none, so paging and
        // sorting reuse the text from the last search; btSearch_Click removes it to force a
        // rebuild.
        if (this.ViewState["strWhere"] != null)
        {
            strWhere.Append(this.ViewState["strWhere"].ToString());
        }
        else
        {
            if (uq != null && !string.IsNullOrEmpty(uq.UQ_WhereString))
            {
                strWhere.Append(uq.UQ_WhereString);
            }
        }
        this.ViewState["strWhere"] = strWhere.ToString();

        DataTable dt = new DataTable();
        // With no conditions, dt stays an empty table and recordCount stays 0, so the grid binds
        // empty and the pager shows zero records.
        if (uq.ListUserQueryDetail != null && uq.ListUserQueryDetail.Count > 0)
        {
            if (!ConditionLengthIsValid(strWhere.ToString()))
            {
                // Returning here skips binding, so the grid and pager keep whatever the previous
                // request rendered.
                return;
            }

            dt = custbll.GetResetResourceList(pageIndex, strWhere.ToString(), sortStr, this.UserInfo.EMP_EMP_NO, showPublic, showAll, ref recordCount);
        }
        else
        {
            //防止报错
            this.GeneralSearchControl1.Controls.Clear();
        }

        // The table bound for this page index is kept in ViewState because btnReAlloc_Click later
        // selects the ticked rows from it, not from the database.
        this.DataSource = dt;
        gvResourceAlloc.DataSource = dt;
        ViewState["recordCount"] = recordCount;
        gvResourceAlloc.DataBind();
        this.btnReAlloc.Enabled = UIHelper.CtrlDeleteBtnEnable(gvResourceAlloc, "chbSelect"); //点击重置后未选择客户，显示【移交】按钮亮的问题；注：【移交】按钮在selectedindexchanged事件中控制
        this.btnReAlloc_Up.Enabled = this.btnReAlloc.Enabled;

        // The page size is the smaller of the default page size and max_allocklist.
        pager.PageSize = UIHelper.DefaultPageSize > Method.max_allocklist ? Method.max_allocklist : UIHelper.DefaultPageSize;//每页个数不超过max_allocklist
        pager.CurrentPageIndex = pageIndex;
        pager.RecordCount = recordCount;
        pager.CustomInfoText = string.Format(GetMutillanguage("COMMON_GridView_Paging_Text"), pager.RecordCount, pager.PageCount);
    }

    protected void btnReAlloc_Click(object sender, EventArgs e)
    {
        string selectID = string.Empty;

        foreach (GridViewRow gr in gvResourceAlloc.Rows)
        {
            CheckBox cb = gr.FindControl("chbSelect") as CheckBox;
            Label lb = gr.FindControl("lblCustKey") as Label;

            if (cb != null && lb != null)
            {
                // Rows whose checkbox was disabled in RowDataBound are skipped even if posted as
                // checked.
                if (cb.Checked && cb.Enabled)
                {
                    // Keys are doubled on single quotes so each one stays inside its DataTable
                    // filter literal.
                    selectID += " CUST_KEY = '" + lb.Text.Trim().Replace("'", "''") + "' or ";
                }
            }
        }

        if (!string.IsNullOrEmpty(selectID))
        {
            // Drops the trailing "or": for keys A and B the trimmed text "CUST_KEY = 'A' or
            // CUST_KEY = 'B' or" ends with "or" at length-2, leaving "CUST_KEY = 'A' or  CUST_KEY
            // = 'B' ".
            selectID = selectID.Trim().LastIndexOf("or") == (selectID.Trim().Length - 2) ? selectID.Trim().Substring(0, selectID.Trim().Length - 2) : selectID.Trim();

            DataTable dtTemp = this.DataSource;//从页面的datasource中取得所有的资料
            DataRow[] selectRows = null;

            if (dtTemp != null)
            {
                //将选中的行过滤出来
                selectRows = dtTemp.Select(selectID);
            }

            // Select returns an empty array rather than null when nothing matches, so this branch
            // is taken whenever the stored table exists.
            if (selectRows != null)
            {
                //过滤出选中的datatable
                DataTable dtClone = dtTemp.Copy();
                // Copying then clearing keeps the schema; rows are re-added through ItemArray
                // because a DataRow cannot belong to two tables.
                dtClone.Rows.Clear();
                foreach (DataRow dr in selectRows)
                {
                    dtClone.Rows.Add(dr.ItemArray);
                }


                //在返回的结果集中排序
                string sortStr = "";
                if (this.ViewState["sortStr"] != null)
                {
                    sortStr = this.ViewState["sortStr"].ToString();
                }
                if (string.IsNullOrEmpty(sortStr.Trim()))
                {
                    // Activity date descending is the default order, or the tie-breaker after a
                    // user sort, for example "CUST_NAME DESC " becomes "CUST_NAME DESC
                    // ,CUS_LST_ACTIVITY_DT DESC ".
                    sortStr = "CUS_LST_ACTIVITY_DT DESC";
                }
                else
                {
                    sortStr += ",CUS_LST_ACTIVITY_DT DESC ";
                }
                dtClone.DefaultView.Sort = sortStr;
                dtClone = dtClone.DefaultView.ToTable();

                //将选中的数据保存到session中 点击“移交”时，只移交一半
                Session["SelectCustDT"] = dtClone;
                // Response.Redirect ends the current response, so nothing after it in this request
                // runs.
                Response.Redirect("ResetResourceInfo.aspx?op=1");
            }
        }
        else
        {
            ExecuteClientFunction("window.returnValue = false;");
        }

    }

    protected void gvResourceAlloc_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            CheckBox cbSelect = e.Row.FindControl("chbSelect") as CheckBox;

            LinkButton lbtnCustName = e.Row.FindControl("lbtnCustName") as LinkButton;

            Label lblCustKey = e.Row.FindControl("lblCustKey") as Label;

            cbSelect.Enabled = this.btnReAlloc.Visible;

            // Clicking a customer name opens the view-mode customer page for that row's key in a
            // 928 by 712 dialog.
            ShowModalDialog2(lbtnCustName, "CustomerResource_CustomerInfo", "CustomerResource/EditCustInfo.aspx?op=view&custkey=" + lblCustKey.Text, 928, 712, true);
        }
    }

    protected void btSearch_Click(object sender, EventArgs e)
    {
        //效果图1~8   
        if (hiddisplay.Value == "0")
        {
            this.hiddisplay.Value = "0";
        }
        else
        {
            this.hiddisplay.Value = "1";
        }


        //如果是查询按钮，清空session
        bool isClearTableStructure = true;
        // Only the advanced search button keeps Session["ListResult"]; the plain search button and
        // the dropdown, which passes itself as sender, both clear it.
        if (sender is System.Web.UI.WebControls.Button)
        {
            KYButton btn = sender as KYButton;
            if (btn != null && btn.ID == "btnAdvancedSearch")
            {
                isClearTableStructure = false;
            }
        }
        if (isClearTableStructure)
        {
            Session.Remove("ListResult");
        }

        // Clearing the cached WHERE text and scope forces BindGridView to rebuild both from the
        // current conditions, starting at page 1 with no user sort.
        this.ViewState["currentUser"] = null;
        this.ViewState.Remove("strWhere");
        this.ViewState.Remove("ShowAll");
        hfIsSearch.Value = "1";
        ResetSort();
        BindGridView(1);
        Txt_justly.Text = "";
    }

    protected void pager_PageChanged(object src, PageChangedEventArgs e)
    {
        // Until a search has set hfIsSearch to "1", the saved query's controls are generated again
        // before rebinding.
        if (hfIsSearch.Value != "1")
        {
            BindSearchControl();
        }
        pager.CurrentPageIndex = e.NewPageIndex;
        BindGridView(pager.CurrentPageIndex);
    }

    protected DataTable DataSource
    {
        get
        {
            if (ViewState["DataSource"] != null)
            {
                // Null comes back both when nothing has been bound and when the stored value is
                // not a DataTable.
                return ViewState["DataSource"] as DataTable;
            }
            else
            {
                return null;
            }
        }
        set
        {
            ViewState["DataSource"] = value;
        }
    }

    protected void gvResourceAlloc_Sorting(object sender, GridViewSortEventArgs e)
    {
        foreach (DataControlField column in gvResourceAlloc.Columns)
        {
            if (column.SortExpression == this.hfSortField.Value)
            {
                // The old sort column loses bold before the new one gains it, so clicking the same
                // column leaves it bold.
                column.HeaderStyle.Font.Bold = false;
            }
            if (column.SortExpression == e.SortExpression)
            {
                column.HeaderStyle.Font.Bold = true;
            }
        }

        //hfSortDirection.Value if:0,ASC;1:DESC
        if (hfSortField.Value == e.SortExpression)
        {
            // A second click on the same column flips direction: "0" becomes "1", giving a sort
            // string like "CUST_NAME DESC ".
            hfSortDirection.Value = hfSortDirection.Value == "0" ? "1" : "0";
        }
        else
        {
            hfSortField.Value = e.SortExpression;
            hfSortDirection.Value = "0";
        }

        string orderType = "";
        if (hfSortDirection.Value == "1")
        {
            orderType = " DESC ";
        }

        //将排序字段保存在ViewState中
        string sortStr = hfSortField.Value + orderType;
        // Stored sort is used by later pages and as the leading order in btnReAlloc_Click.
        this.ViewState["sortStr"] = sortStr;

        if (hfIsSearch.Value != "1")
        {
            BindSearchControl();
        }

        BindGridView(1);
    }

    private void ResetSort()
    {
        foreach (DataControlField column in gvResourceAlloc.Columns)
        {
            if (column.SortExpression == this.hfSortField.Value)
            {
                column.HeaderStyle.Font.Bold = false;
                // Only one column can match the stored field, so the loop stops after unbolding
                // it.
                break;
            }
        }

        this.hfSortField.Value = "";
        this.hfSortDirection.Value = "0";
        this.ViewState["sortStr"] = "";
    }

    protected void lbtnCustName_Click(object sender, EventArgs e)
    {
        if (hfIsSearch.Value != "1")
        {
            BindSearchControl();
        }

        // Clicking a name rebinds page 1 with the stored conditions and sort.
        BindGridView(1);
    }
}
