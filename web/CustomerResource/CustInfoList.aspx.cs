/*
 * Lists customers in a paged grid filtered by a saved custom query, by a condition built from the
 * reminder query string, or by user-entered search fields. Page_Load rebuilds the custom-search
 * controls on every request. On first load it also sets button visibility and binds page one.
 * Later postbacks arrive through the search, sort, paging, edit and delete handlers, which clear
 * or regenerate the search state before calling BindGridView. BindGridView builds the WHERE text,
 * caches it and the customer authorization string in ViewState, then binds grid and pager.
 * gvCustList_Init lays out the grid columns from per-user window settings.
 */
using System;
using System.Data;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;
using System.IO;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.BLL.CustomSearch;
using Lorrolio.CRMS.BLL.CustomerResource;
using Lorrolio.CRMS.BLL;
using Lorrolio.CRMS.BLL.SystemSetting;
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.Entities.SystemSetting;
using Lorrolio.CRMS.Common.Controls;
using System.Collections.Generic;

public partial class CustomerResource_CustInfoList : PageBase
{
    private CustBLL custbll = new CustBLL();
    private SelectCondition condition = new SelectCondition();
    /// <summary>
    /// Reads the per-user column layout that gvCustList_Init applies to the grid.
    /// </summary>
    private SetWindowBL swbl = new SetWindowBL();
    //功能代號
    public int ModuleID = (int)ConstantEnum.ModuleEnum.Customer;
    /// <summary>
    /// 來自待辦事項
    /// </summary>
    protected bool fromFg
    {
        get
        {
            // Kept in ViewState so it survives postbacks; a missing entry reads as false. When
            // true, BindGridView queries even if no custom-query details exist.
            var value = ViewState["FromFg"];
            if (value == null)
            {
                return false;
            }
            return Convert.ToBoolean(value);
        }
        set
        {
            ViewState["FromFg"] = value;
        }
    }



    #region 事件處理
    protected void Page_Load(object sender, EventArgs e)
    {
        //绑定 客制查询控件
        InitializePageRelatedCustomSearch(ModuleID, drpAllSearch);
        // This runs before the IsPostBack check, so the dynamically generated search controls
        // exist again on every postback and their posted values and events can be processed.
        BindSearchControl();

        if (!this.IsPostBack)
        {
            this.hfModuleID.Value = this.ModuleID.ToString();

            //清空Session["ListResult"]，因为客制查询当初刚加进去时Session["ListResult"]还没加进去
            if (!string.IsNullOrEmpty(this.drpAllSearch.SelectedValue))
            {
                // A preselected custom query must use the generated control's conditions, so any
                // list left in Session is dropped; BindGridView prefers the Session list whenever
                // one is present.
                this.Session["ListResult"] = null;
            }
            this.SearchSelectedValue = null;//客制查询使用

            this.hfload.Value = "1";//加载时绑定gridview
            AuthorizationReview(ConstantEnum.UserControl.Act_addURL);
            // Both buttons are shown only when the user passes the matching operation check
            // (CustomerRead for new, CustomerDel for delete) for this module.
            btnNewCust.Visible = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.Act_addURL, ConstantEnum.Operate.CustomerRead);
            //客戶刪除權限
            btnDelete.Visible = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.Act_addURL, ConstantEnum.Operate.CustomerDel);
            // The confirm script inspects the grid's checkboxes in the browser; returning false
            // cancels the postback. The localized texts are placed inside single-quoted JavaScript
            // string arguments.
            btnDelete.Attributes["onclick"] = "return ShowConfirm('gvCustList','" + GetMutillanguageForScript("COMMON_Message_Delete_Confirm") + "','" + GetMutillanguageForScript("COMMON_Message_Delete_Warn") + "')";
            //上
            btnNewCust_Up.Visible = btnNewCust.Visible;
            btnDelete_Up.Visible = btnDelete.Visible;
            btnDelete_Up.Attributes["onclick"] = "return ShowConfirm('gvCustList','" + GetMutillanguageForScript("COMMON_Message_Delete_Confirm") + "','" + GetMutillanguageForScript("COMMON_Message_Delete_Warn") + "')";

            // Arriving with a type parameter sorts newest first and drops any cached where clause,
            // so BindGridView rebuilds it from the query string.
            if (Request.QueryString.Count != 0 && Request["type"] != null)
            {
                this.ViewState["sortStr"] = " CUS_CREATE_DT DESC ";
                this.ViewState.Remove("strWhere");
            }

            // The top and bottom new-customer buttons open the same dialog with the same size.
            ShowModalDialog2(btnNewCust, "CustomerResource_CustomerInfo", "CustomerResource/NewCustInfo.aspx", 455, 620);
            ShowModalDialog2(btnNewCust_Up, "CustomerResource_CustomerInfo", "CustomerResource/NewCustInfo.aspx", 455, 620);

            gvCustList.PageSize = UIHelper.DefaultPageSize;
            BindGridView(1);
        }

        //客制查询绑定事件
        btnAdvancedSearch.Click += new EventHandler(btnAdvancedSearch_Click);
        // Handlers are attached on every request, after the search controls were rebuilt above;
        // btnAdvancedSearch_Click relies on this order when it clears the generated controls.
        drpAllSearch.SelectedIndexChanged += new EventHandler(drpAllSearch_SelectedIndexChanged);

        // Advanced search appears only when the product version enables that function.
        btnAdvancedSearch.Visible = RegisterClientBll.CheckProductVerFunction(ConstantEnum.UserControl.Act_GammaModCst);
    }

    #region 客制查询

    /// <summary>
    /// 点击客制查询按钮。两个固定查询条件及绑定
    /// </summary>
    private void btnAdvancedSearch_Click(object sender, EventArgs e)
    {
        BindDrpSearch();

        if (this.SearchSelectedValue != null)
        {
            // If the saved value is no longer in the rebuilt list, FindByValue yields null,
            // IndexOf returns -1 and the selection is cleared.
            this.drpAllSearch.SelectedIndex = this.drpAllSearch.Items.IndexOf(this.drpAllSearch.Items.FindByValue(this.SearchSelectedValue));
        }
        else
        {
            this.drpAllSearch.ClearSelection();
        }
        this.BindSearchControl();

        // Passing this button as sender makes btnSearch_Click keep Session["ListResult"] instead
        // of removing it.
        this.btnSearch_Click(sender, e);

        //切换新客制查询的时候要清空加载的动态控件,上面绑定客制查询事件顺序不能换,否则这里会有问题
        if (string.IsNullOrEmpty(this.drpAllSearch.SelectedValue)) this.GeneralSearchControl1.Controls.Clear();
    }

    /// <summary>
    /// 加载客制查询下拉列表
    /// </summary>
    private void BindDrpSearch()
    {
        base.BindDrpSearch(ModuleID, drpAllSearch);
    }

    /// <summary>
    /// 绑定查询条件页面控件
    /// </summary>
    private void BindSearchControl()
    {
        // A selected value that converts to 0 means no custom query is chosen, so no search
        // controls are generated.
        int querySN = Method.FixToInt(this.drpAllSearch.SelectedValue);

        if (querySN.Equals(0))
        {
            return;
        }

        //由客制查询条件换行成查询控件
        UserQuery userQuery = (new UserQueryBL()).GetUserQuery(querySN, ModuleID, false);
        if (userQuery != null)
        {
            userQuery.EMP_NO = base.UserInfo.EMP_EMP_NO;
            this.GeneralSearchControl1.GenerateTable(userQuery);
        }
    }

    /// 客制查询删除时触发联动刷新控件
    private void drpAllSearch_SelectedIndexChanged(object sender, EventArgs e)
    {
        // Regenerates the search fields for the newly selected query, then searches from page one.
        BindSearchControl();
        btnSearch_Click(sender, e);//绑定grid  
    }

    #endregion

    /// <summary>
    /// 绑定gridview
    /// </summary>
    private void BindGridView(int pageIndex)
    {
        // Gathers query details (Session list first, else the generated control's results) and
        // passes them to GetCondition. It then reads the join text, where text and view range back
        // from userQuery, reuses or rebuilds the cached WHERE, queries one page, and refreshes
        // grid, delete buttons and pager.
        int totalCount = 0;
        string sortStr = string.Empty;//排序
        int querySN = Method.FixToInt(drpAllSearch.SelectedValue);//客制查询ID
        UserQuery userQuery = new UserQuery();

        #region 从客制查询条件中组合sql语句
        string strWhere = string.Empty;
        if (this.Session["ListResult"] != null)
        {
            userQuery.ListUserQueryDetail = this.Session["ListResult"] as List<UserQueryDetail>;
        }
        else
        {
            userQuery.ListUserQueryDetail = GeneralSearchControl1.ListResult;
        }

        custbll.GetCondition(userQuery,this.ModuleID);
        // Cached until btnSearch_Click removes it; gvCustList_RowDataBound reads single characters
        // from this string for every row, so it must be set before DataBind.
        if (this.ViewState["CustAuth"] == null)
        {
            this.ViewState["CustAuth"] = base.AuthorizationForCust();
        }

        bool isShowAll = false;
        if (ViewState["ShowAll"] != null)
        {
            // btnSearch_Click stores "1" or "0" here; before any search, the EmployeeSales
            // permission is checked on each bind instead.
            isShowAll = ViewState["ShowAll"].ToString() == "1" ? true : false;
        }
        else
        {
            isShowAll = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.Act_EmployRepAuth, ConstantEnum.Operate.EmployeeSales);
        }

        String QueryRelTable = "";

        if (userQuery != null)
        {
            if (!string.IsNullOrEmpty(userQuery.UQ_JoinString))
            {
                QueryRelTable = userQuery.UQ_JoinString;
            }
        }

        if (this.ViewState["sortStr"] != null)
        {
            sortStr = this.ViewState["sortStr"].ToString();
        }
        // ResetSort leaves an empty string, so an unsorted bind passes an empty sort to GetList.
        hfFdOrder.Value = sortStr;

        string viewType = string.Empty;
        // A cached WHERE is reused as is by paging and sorting. Only the view type is refreshed:
        // it is "3" whenever rmdType or type is in the query string, otherwise the custom query's
        // ViewRange if that query has a where string.
        if (this.ViewState["strWhere"] != null)
        {
            if (Request["rmdType"] != null || Request["type"] != null)
            {
                //如果当前查询视图为待办事项则置为我负责的
                hfViewType.Value = "3";
            }
            else
            {
                if ((userQuery != null))
                {
                    if (!string.IsNullOrEmpty(userQuery.UQ_WhereString))
                    {
                        hfViewType.Value = userQuery.ViewRange;
                    }
                }
            }
            strWhere = this.ViewState["strWhere"].ToString();
        }
        else
        {
            // No cache: reminder and type conditions apply only on the first load and set fromFg
            // so the grid queries without custom-query details. Otherwise the custom query's where
            // text is used, and its ViewRange is taken even when that text is empty.
            if (Request["rmdType"] != null && !IsPostBack)
            {
                this.fromFg = true;
                strWhere += RemindNewCustCondition();
            }
            else if (Request["type"] != null && !IsPostBack)
            {
                this.fromFg = true;
                // Matches customers linked in CUST_EMP_REL to any employee whose name contains the
                // current user's name. EscapeSqlLiteral doubles quotes, so a name like O'Neil
                // becomes O''Neil inside the N'%...%' literal.
                strWhere += "AND exists(SELECT 1 FROM CUST_EMP_REL LEFT JOIN EMPLOYEE E ON CER_EMP_NO = E.EMP_EMP_NO WHERE CER_CUST_KEY = CUST_KEY AND E.EMP_NAME LIKE N'%" + EscapeSqlLiteral(UserInfo.EMP_NAME) + "%')";
            }
            else
            {
                if (userQuery != null)
                {
                    if (!string.IsNullOrEmpty(userQuery.UQ_WhereString))
                    {
                        strWhere = userQuery.UQ_WhereString;
                    }
                }
                hfViewType.Value = userQuery.ViewRange;
            }
            // Caching here means later pages and sorts reuse this text until a handler clears
            // strWhere.
            this.ViewState["strWhere"] = strWhere;
        }
        hfWhere.Value = strWhere;
        #endregion


        DataTable dt = new DataTable();

bool flag_queryDetails = false;
        if (userQuery.ListUserQueryDetail != null && userQuery.ListUserQueryDetail.Count > 0)
        {
            flag_queryDetails = true;
        }
        else
        {
            // With no details the generated controls are removed, so a custom query that yields no
            // conditions leaves no stale fields on the page.
            this.GeneralSearchControl1.Controls.Clear();//避免当drpAllSearch选择Value="0"(即不显示自定义窗口的时候),而存在着GeneralSearchControl1的情况.
        }

        // Without reminder origin or query details, dt stays an empty table and totalCount stays
        // 0, so the grid shows no rows. If ConditionLengthIsValid fails, the method returns early
        // and grid and pager keep their previous binding.
        if (fromFg || flag_queryDetails)
        {
            if (!this.ConditionLengthIsValid(strWhere))
            {
                return;
            }
            dt = custbll.GetList(pageIndex, sortStr, Method.FixToInt(hfViewType.Value), UserInfo.EMP_EMP_NO, strWhere, isShowAll, out totalCount, QueryRelTable);
        }

        gvCustList.DataSource = dt;
        gvCustList.DataBind();
        // The top delete button mirrors the bottom one, which the helper decides from the
        // chkSelect boxes in the bound rows.
        btnDelete.Enabled = UIHelper.CtrlDeleteBtnEnable(gvCustList, "chkSelect");
        btnDelete_Up.Enabled = btnDelete.Enabled;

        //设置分页控建
        this.pageCustomer.PageSize = UIHelper.DefaultPageSize;
        this.pageCustomer.CurrentPageIndex = pageIndex;
        this.pageCustomer.RecordCount = totalCount;
        // The localized paging text receives the record count first and the page count second.
        this.pageCustomer.CustomInfoText = string.Format(base.GetMutillanguage("COMMON_GridView_Paging_Text"), this.pageCustomer.RecordCount, this.pageCustomer.PageCount);
    }

    /// <summary>
    /// 从待办事项跳转而来的条件
    /// </summary>
    private string RemindNewCustCondition()
    {
        // rmdType "1" (trimmed) selects customers with unreceived type-0 reminders for the current
        // employee, where that employee is the related employee. "15" is compared untrimmed. Any
        // other value yields an empty string, so no extra filter is added.
        StringBuilder strWhere = new StringBuilder();
        if (Request["rmdType"].Trim() == "1")//新增客户
            strWhere.Append(" and cust_key  in( select RMD_CUST_KEY from SYS_REMIND where RMD_EMP_ID=N'" + EscapeSqlLiteral(UserInfo.EMP_EMP_NO) + "' and RMD_TYPE = 0  and RMD_RECEIVED_FG=0 ) and cer.CER_EMP_NO=N'" + EscapeSqlLiteral(UserInfo.EMP_EMP_NO) + "' ");

        else if (Request["rmdType"] == "15")
        {
            //有设置客户联系周期符合条件的客户
            strWhere.Append(" AND ISNULL(CUS_CLOSE_FG,0)!=1 AND CUS_CONTACT_CYC_DAYS is not null and datediff(day,'" + Method.FixToDateTime(DateTime.Now).ToString(DateTimeEx.DATETIME_FORMAT) + "',dateadd(day,isnull(CUS_CONTACT_CYC_DAYS,0),CUS_LST_ACTIVITY_DT))<=0 and CUS_CONTACT_CYC_DAYS<>0 ");
        }
        return strWhere.ToString();
    }

    /// <summary>
    /// 转义SQL字符串常量中的单引号
    /// </summary>
    private static string EscapeSqlLiteral(string value)
    {
        // Null becomes empty, and each single quote is doubled so the value cannot end the
        // surrounding N'...' literal early.
        return (value ?? string.Empty).Replace("'", "''");
    }

    /// <summary>
    /// 条件
    /// </summary>
    private string BindWhere()
    {
        StringBuilder strWhere = new StringBuilder();
        return strWhere.ToString().Trim();
    }

    /// <summary>
    /// 数据行绑定
    /// </summary>
    protected void gvCustList_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        // Header, footer and pager rows are skipped; only data rows get permission-based controls.
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            //编辑权限
            string rmdType = "";
            if (Request["rmdType"] != null)
            {
                rmdType = Request.QueryString["rmdType"].ToString();
            }

            CheckBox chkSelect = e.Row.FindControl("chkSelect") as CheckBox;
            ImageButton ibtnEdit = e.Row.FindControl("ibtnEdit") as ImageButton;
            LinkButton lbtnCustomerName = e.Row.FindControl("lbtnCustomerName") as LinkButton;
            Label lblCustKey = e.Row.FindControl("lblCustKey") as Label;
            Label rel = e.Row.FindControl("lblRel") as Label;
            // Character 1 of CustAuth governs edit rights and character 2 governs delete rights.
            // Each is checked against this row's relation value from lblRel, so the string needs
            // at least three characters.
            string key = this.ViewState["CustAuth"].ToString();

            int relTQ = Method.FixToInt(rel.Text.Trim());
            bool isSearch = base.CheckCustAuth(key.Substring(1, 1), relTQ);
            bool isDelete = base.CheckCustAuth(key.Substring(2, 1), relTQ);

            //檢查該客戶對於該使用者的關係以開啟編輯功能項
            if (!isSearch)//负责range
            {
                // Without edit rights the edit image is swapped for a greyed one and disabled, and
                // no dialog is attached.
                ibtnEdit.ImageUrl = "~/images/disedit.png";
                ibtnEdit.Enabled = false;
            }
            else
            {
                ShowModalDialog2(ibtnEdit, "CustomerResource_CustomerInfo", "CustomerResource/EditCustInfo.aspx?rmdType=" + rmdType + "&op=edit&custkey=" + lblCustKey.Text, 928, 740);
            }

            if (!isDelete)
            {
                // The box is only disabled, so the row keeps its layout while the confirm script
                // and btnDelete_Click skip it as unchecked.
                chkSelect.Enabled = false;//无删除权限 勾选框只禁用
            }

            //加载客户窗口
            ShowModalDialog2(lbtnCustomerName, "CustomerResource_CustomerInfo", "CustomerResource/EditCustInfo.aspx?rmdType=" + rmdType + "&op=view&custkey=" + lblCustKey.Text, 928, 712);

        }

    }

    /// <summary>
    /// 页面改变
    /// </summary>
    protected void pageCustomer_PageChanged(object src, ValraLix.PageChangedEventArgs e)
    {
        // Outside search mode the saved query's fields are regenerated. In search mode the cached
        // WHERE is cleared so BindGridView rebuilds it from the current conditions. The edit, new,
        // delete and name handlers repeat this pattern.
        if (hfIsSearch.Value != "1")
        {
            BindSearchControl();
        }
        else
        {
            this.ViewState["strWhere"] = null;
        }
        this.pageCustomer.CurrentPageIndex = e.NewPageIndex;
        BindGridView(this.pageCustomer.CurrentPageIndex);
    }

    /// <summary>
    /// 新增客户信息按钮
    /// </summary>
    protected void btnNewCust_Click(object sender, EventArgs e)
    {
        // Runs after the new-customer dialog posts back. The list returns to page one unsorted,
        // and a customer key left in Session reopens that customer's edit dialog once.
        if (hfIsSearch.Value != "1")
        {
            BindSearchControl();
        }
        else
        {
            this.ViewState["strWhere"] = null;
        }
        ResetSort();
        BindGridView(1);

        //客户详细从客户查询中打开返回后还能在打开详细页面
        if (this.Session["ShowMore_CustKey"] != null && !string.IsNullOrEmpty(this.Session["ShowMore_CustKey"].ToString()))
        {
            //返回后重新在打开详细信息
            if (Context.Request.Browser.Type.ToUpper() == "IE7")
            {
                // IE7 gets a smaller dialog. A truthy dialog result reloads the whole page.
                ExecuteClientFunction("var returnFlg = showModalDialog('../ModalDialogFrame.aspx?title=CustomerResource_CustomerInfo&linkPath=CustomerResource/EditCustInfo.aspx&op=edit&custkey=" + this.Session["ShowMore_CustKey"].ToString() + "','window','dialogWidth:922px;dialogHeight:666px');if(returnFlg)window.location.href=window.location.href;");
            }
            else
            {
                ExecuteClientFunction("var returnFlg = showModalDialog('../ModalDialogFrame.aspx?title=CustomerResource_CustomerInfo&linkPath=CustomerResource/EditCustInfo.aspx&op=edit&custkey=" + this.Session["ShowMore_CustKey"].ToString() + "','window','dialogWidth:928px;dialogHeight:712px');if(returnFlg)window.location.href=window.location.href;");
            }
            // Removed so the detail dialog is not reopened on later postbacks.
            this.Session.Remove("ShowMore_CustKey");
        }
    }
    /// <summary>
    /// 点击查询按钮
    /// </summary>
    protected void btnSearch_Click(object sender, EventArgs e)
    {
        if (hiddisplay.Value == "0")
        {
            //当为显示时 email没显示  所以设置为合并状态 用来勾选邮件纪录
            hiddisplay.Value = "0";
        }
        else
        {
            // Any value other than "0" is normalized to "1".
            hiddisplay.Value = "1";
        }

        //查询按钮事件
        //1.点击查询按钮时，查询按自定义的条件进行查询
        //2.点击【客制查询】按钮中的查询按钮时，不使用自定义的条件进行查询。
        //基于以上规则，为保证客制查询和自定义查询的独立性
        //当点击客制查询按钮时，客制查询的查询条件session情况。
        bool boolClearSeesion = true;
        // Only a KYButton with ID btnAdvancedSearch keeps Session["ListResult"]; any other sender,
        // including the dropdown, removes it.
        if (sender is Button)
        {
            //判断事件源是哪个按钮
            KYButton kyButton = sender as KYButton;
            if (kyButton != null)
            {
                if (kyButton.ID == "btnAdvancedSearch")
                {
                    boolClearSeesion = false;
                }
            }
        }
        if (boolClearSeesion)
        {
            this.Session.Remove("ListResult");
        }

        if (string.IsNullOrEmpty(drpAllSearch.SelectedValue))
        {
            // fromFg is reset only when no custom query is selected; otherwise a reminder-driven
            // list keeps querying.
            fromFg = false;
        }
        hfload.Value = "1";
        this.ViewState["IsSearch"] = "1";
        hfIsSearch.Value = "1";

        //修改搜索问题
        this.ViewState.Remove("strWhere");
        this.ViewState.Remove("CustAuth");

        ResetSort();

        this.ViewState["ShowAll"] = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.Act_EmployRepAuth, ConstantEnum.Operate.EmployeeSales) ? "1" : "0";

        BindGridView(1);

        // IsSearch exists only while this bind runs.
        this.ViewState.Remove("IsSearch");

        //如果查询出来仅有一条记录则直接打开新视图查看
        if (gvCustList.Rows.Count == 1)
        {
            //编辑权限
            string rmdType = "";
            if (Request["rmdType"] != null)
            {
                rmdType = Request.QueryString["rmdType"].ToString();
            }
            Label lblCustKey = gvCustList.Rows[0].FindControl("lblCustKey") as Label;
            LinkButton lbtnCustomerName = gvCustList.Rows[0].FindControl("lbtnCustomerName") as LinkButton;
            //加载客户窗口
            ShowModalDialog(lbtnCustomerName, "CustomerResource_CustomerInfo", "CustomerResource/EditCustInfo.aspx?rmdType=" + rmdType + "&op=view&custkey=" + lblCustKey.Text, 928, 740,false);
        }
    }
    /// <summary>
    /// 修改编辑点击事件（因修改了编辑名字后，应重载（查詢）列表）
    /// </summary>
    protected void ibtnEdit_Click(object sender, ImageClickEventArgs e)
    {
        // Reloads page one after the edit dialog returns, so renamed customers show their new
        // names.
        if (hfIsSearch.Value != "1")
        {
            BindSearchControl();
        }
        else
        {
            this.ViewState["strWhere"] = null;
        }
        ResetSort();
        BindGridView(1);
    }

    /// <summary>
    /// 排序
    /// </summary>
    protected void gvCustList_Sorting(object sender, GridViewSortEventArgs e)
    {
        // Only sort expressions defined on grid columns are accepted, so the stored sort string is
        // always a column expression, optionally followed by DESC.
        if (!IsColumnSortExpression(e.SortExpression))
        {
            return;
        }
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
        // Clicking the same column flips the direction and a new column starts ascending. Example:
        // clicking the name column twice gives "name" and then "name DESC".
        if (this.hfSortField.Value == e.SortExpression)
        {
            this.hfSortDirection.Value = this.hfSortDirection.Value == "0" ? "1" : "0";
        }
        else
        {
            this.hfSortField.Value = e.SortExpression;
            this.hfSortDirection.Value = "0";
        }

        {
            string order = "";
            if (hfSortDirection.Value == "1")
            {
                order = " DESC ";
            }
            string srotString = this.hfSortField.Value + order;
            this.ViewState["sortStr"] = srotString;
            if (hfIsSearch.Value != "1")
            {
                BindSearchControl();
            }
            else
            {
                this.ViewState["strWhere"] = null;
            }
            //排序切换
            BindGridView(1);
        }
    }

    /// <summary>
    /// 排序字段是否为列表列所定义的排序表达式
    /// </summary>
    private bool IsColumnSortExpression(string sortExpression)
    {
        // An empty expression never matches, even when some columns have an empty SortExpression.
        if (string.IsNullOrEmpty(sortExpression))
        {
            return false;
        }
        foreach (DataControlField field in gvCustList.Columns)
        {
            if (field.SortExpression == sortExpression)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 关闭排序
    /// </summary>
    private void ResetSort()
    {
        // Un-bolds the current header and clears field, direction and sortStr, so the next bind is
        // unsorted and the next header click starts ascending.
        foreach (DataControlField field in gvCustList.Columns)
        {
            if (field.SortExpression == this.hfSortField.Value)
            {
                field.HeaderStyle.Font.Bold = false;
                break;
            }
        }
        this.hfSortField.Value = "";
        this.hfSortDirection.Value = "0";
        this.ViewState["sortStr"] = "";
    }


    /// <summary>
    /// 批量删除
    /// </summary>
    protected void btnDelete_Click(object sender, EventArgs e)
    {
        // Contacts are read before the delete so their avatar paths are still available
        // afterwards. A result of 1 logs the deletion and removes the files. A result of 2 shows
        // the localized message naming the customer and stops, leaving later rows untouched. A row
        // without a checkbox ends the loop.
        bool anyDeleted = false;
        foreach (GridViewRow row in this.gvCustList.Rows)
        {
            CheckBox chkSelect = (CheckBox)row.FindControl("chkSelect");//获取CheckBox 并判断是否被选中
            if (chkSelect == null) break;
            if (chkSelect.Checked)
            {
                Label lblCustKey = row.FindControl("lblCustKey") as Label;//获取客户关键字
                LinkButton lblCustomerName = row.FindControl("lbtnCustomerName") as LinkButton;//获取客户名称
                DataTable dt = (new CustContactManBLL()).GetList(lblCustKey.Text);

                if (custbll.Delete(lblCustKey.Text) == 1)
                {
                    anyDeleted = true;
                    WriteBusinessLog(ConstantEnum.LogClass.CRM入口_客戶刪除, lblCustKey.Text, ConstantEnum.LogEditType.Delete);
                    DeleteOldAvatar(dt);
                }
                else if (custbll.Delete(lblCustKey.Text) == 2)
                {
                    string message = string.Format(GetMutillanguageForScript("CustomerResource_DeleteMsg"), lblCustomerName.CommandArgument);
                    base.DisplayClientMessage(message);
                    break;
                }
            }
        }
        // The grid is rebound only when at least one customer was removed.
        if (anyDeleted)
        {
            if (hfIsSearch.Value != "1")
            {
                BindSearchControl();
            }
            else
            {
                this.ViewState["strWhere"] = null;
            }
            BindGridView(1);
        }
    }

    /// <summary>
    /// 点击客户名称转到客户信息页面
    /// </summary>
    protected void lbtnCustomerName_Click(object sender, EventArgs e)
    {
        // Rebinds page one after the customer dialog closes.
        if (hfIsSearch.Value != "1")
        {
            BindSearchControl();
        }
        else
        {
            this.ViewState["strWhere"] = null;
        }
        BindGridView(1);
    }

    /// <summary>
    /// 主页网址，当不存在http时,加入http://
    /// </summary>
    public string GetUrl(object obj)
    {
        if (obj != null)
        {
            string url = obj.ToString();
            if (url.ToLower().IndexOf("http://") < 0 && url.ToLower().IndexOf("https://") < 0)
            {
                url = "http://" + url;
            }
            return url;
        }
        else
        {
            return "";
        }
    }

    /// <summary>
    /// 通过数据库配置改变界面方法.
    /// </summary>
    protected void gvCustList_Init(object sender, EventArgs e)
    {

        // Column 3 is removed before column 2, so index 2 still points at the intended markup
        // column. The two removed fields come back only if the settings list CUS_NM_LINE or
        // CUS_HOME_URL.
        base.OnInit(e);

        gvCustList.AutoGenerateColumns = false;

        DataTable dt = swbl.GetUserSetWindowList(((int)ConstantEnum.UserControl.Act_addURL).ToString(), UserInfo.USER_ID);

        DataControlField field22 = this.gvCustList.Columns[3];
        gvCustList.Columns.Remove(field22);

        DataControlField field2 = gvCustList.Columns[2];
        gvCustList.Columns.Remove(field2);

        // Index starts at 1 for the first setting row, so columns are inserted from position 2
        // onward, after the leading markup columns, in settings order.
        int index = 0;
        foreach (DataRow dr in dt.Rows)
        {
            index++;

            if (dr["SW_FIELD_SHOW"].ToString().Trim().ToUpper() == "CUS_NM_LINE")
            {
                field2.HeaderText = dr["SW_NAME"].ToString();
                this.gvCustList.Columns.Insert(index + 1, field2);
            }
            else if (dr["SW_FIELD_SHOW"].ToString().Trim().ToUpper() == "CUS_HOME_URL")
            {
                field22.HeaderText = dr["SW_NAME"].ToString();
                this.gvCustList.Columns.Insert(index + 1, field22);
            }
            else
            {
                BoundField field = new BoundField();
                field.HeaderText = dr["SW_NAME"].ToString();
                field.DataField = dr["SW_FIELD_SHOW"].ToString();
                // With a format string, HTML encoding is turned off so DataFormatString is applied
                // to the raw value.
                if (!String.IsNullOrEmpty(dr["SW_FIELD_FORMAT"].ToString().Trim()))
                {
                    field.DataFormatString = dr["SW_FIELD_FORMAT"].ToString();
                    field.HtmlEncode = false;
                }
                if (dr["SW_FIELD_HALIGN"].ToString().Trim().ToUpper() == "RIGHT")
                {
                    field.ItemStyle.HorizontalAlign = HorizontalAlign.Right;
                }
                // Only columns with a sort setting become sortable; IsColumnSortExpression accepts
                // exactly these expressions.
                if (!String.IsNullOrEmpty(dr["SW_FIELD_SORT"].ToString().Trim()))
                {
                    field.SortExpression = dr["SW_FIELD_SORT"].ToString().Trim();
                }
                field.HeaderStyle.Wrap = false;
                field.ItemStyle.Wrap = false;

                //正文默认居中
                field.HeaderStyle.VerticalAlign = VerticalAlign.Middle;
                field.HeaderStyle.HorizontalAlign = HorizontalAlign.Left;
                field.ItemStyle.VerticalAlign = VerticalAlign.Middle;

                this.gvCustList.Columns.Insert(index + 1, field);
            }
        }
        // Styles the header border of whichever column ends up last after insertion.
        this.gvCustList.Columns[this.gvCustList.Columns.Count - 1].HeaderStyle.BorderColor = System.Drawing.Color.FromName("#EAEAEA");
    }

    #endregion 事件处理

    /// <summary>
    /// 删除联系人的头像文件
    /// </summary>
    private void DeleteOldAvatar(DataTable dt)
    {
        // Each avatar is looked up under the Contact folder of the upload path. Empty URLs are
        // skipped, and a failed delete is logged without stopping the remaining contacts.
        foreach (DataRow dr in dt.Rows)
        {
            string avatarUrl = dr["CCM_Avatar_URL"].ToString();
            if (!string.IsNullOrEmpty(avatarUrl))
            {
                try
                {
                    string filePath = base.UploadMapPath + "/Contact/" + avatarUrl;
                    if (File.Exists(filePath))
                    {
                        File.Delete(filePath);
                    }
                }
                catch (System.Exception ex)
                {
                    LogHelper.WriteExceptionLog(ex);
                }
            }
        }
    }
}
