/*
 * Shows a paged, sortable grid of customer contacts and drives it from saved custom queries.
 * Page_Load rebuilds the search controls for the selected saved query on every request and binds
 * page 1 on first load. Every search, page change, sort and postback link click ends in
 * BindGridView, which passes a WHERE fragment, a JOIN fragment and an ORDER BY fragment to the
 * contact business object. The WHERE fragment is cached in ViewState["strWhere"] and rebuilt only
 * after a handler removes or nulls it, while sort and join fragments sit in ViewState["sortStr"]
 * and ViewState["sortjoinstr"] until ResetSort clears them. gvLink_Init lays out the columns from
 * the user's saved window settings before any binding happens.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;

using Lorrolio.CRMS.BLL.SystemSetting;
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Common.Controls;
using Lorrolio.CRMS.BLL.CustomerResource;
using Lorrolio.CRMS.BLL.CustomSearch;
using System.Text;
using System.Collections.Generic;

public partial class CustomerResource_ContactsInfoList : PageBase
{
    /// <summary>
    /// Used in two steps: GetCondition turns query details into where/join strings, and
    /// Get_CCM_List fetches one page of rows with them.
    /// </summary>
    CustContactManBLL contactbll = new CustContactManBLL();

    /// <summary>
    /// Fallback for SortByCustName, read only while ViewState holds no entry for it.
    /// </summary>
    private bool _sortbycustname = false;

    /// <summary>
    /// Supplies the per-user column layout rows that gvLink_Init reads.
    /// </summary>
    private SetWindowBL swbl = new SetWindowBL();

    /// <summary>
    /// Key for the custom search, saved query and column layout lookups; on first load it is also
    /// copied into hfModuleID.
    /// </summary>
    public int ModuleID = (int)ConstantEnum.UserControl.CustomerContactsQuery;

    /// <summary>
    /// Kept in ViewState across postbacks and false until set; when true, BindGridView queries even
    /// with no search conditions, and btSearch_Click resets it when no saved query is selected.
    /// </summary>
    protected bool fromFg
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
        set
        {
            ViewState["FromFg"] = value;
        }
    }
    /// <summary>
    /// 排序是否关联客户名称
    /// </summary>
    public bool SortByCustName
    {
        // ViewState takes priority over the field, so a value set on an earlier request survives
        // postbacks, and the set accessor writes both.
        get { return ViewState["SortByCustName"] != null ? Convert.ToBoolean(ViewState["SortByCustName"]) : _sortbycustname; }
        set { _sortbycustname = value; ViewState["SortByCustName"] = value; }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        // Runs on postbacks too, so the dynamically generated search controls exist again before
        // event handlers read their values.
        InitializePageRelatedCustomSearch(ModuleID, drpAllSearch);
        BindSearchControl();
        if (!IsPostBack)
        {
            hfModuleID.Value = ModuleID.ToString();

            //处理IE6自定义搜索可能会出错的问题
            if (!string.IsNullOrEmpty(drpAllSearch.SelectedValue))
            {
                // With a saved query preselected, the session result is dropped so BindGridView
                // reads conditions from GeneralSearchControl1 instead.
                Session["ListResult"] = null;
            }
            // When this stays null, btnAdvancedSearch_Click clears the dropdown selection instead
            // of restoring one.
            SearchSelectedValue = null;

            AuthorizationReview(ConstantEnum.UserControl.CustomerContactsQuery);

            // Forces BindGridView to build the WHERE clause fresh instead of reusing a cached one.
            ViewState.Remove("strWhere");
            gvLink.PageSize = UIHelper.DefaultPageSize;
            BindGridView(1);
        }

        // These handlers are attached in code, so they must be attached on every request for
        // postback events to reach them.
        btnAdvancedSearch.Click += new EventHandler(btnAdvancedSearch_Click);
        drpAllSearch.SelectedIndexChanged += new EventHandler(drpAllSearch_SelectedIndexChanged);

        // The advanced search button is shown only when the product-version check for CCM201806
        // passes.
        btnAdvancedSearch.Visible = Lorrolio.CRMS.BLL.SystemSetting.RegisterClientBll.CheckProductVerFunction(ConstantEnum.UserControl.CCM201806);
    }

    /// <summary>
    /// 绑定drpAllSearch下拉列表。
    /// </summary>
    private void BindDrpSearch()
    {
        BindDrpSearch(ModuleID, drpAllSearch);
    }

    /// <summary>
    /// 绑定查询控件。
    /// </summary>
    private void BindSearchControl()
    {
        int userQuery_key = Method.FixToInt(drpAllSearch.SelectedValue);
        // A key of 0 means no saved query is chosen, so no search controls are generated.
        if (userQuery_key.Equals(0))
        {
            return;
        }
        UserQueryBL bl = new UserQueryBL();

        UserQuery userQuery = bl.GetUserQuery(userQuery_key, ModuleID, false);
        if (userQuery != null)
        {
            // The current employee number is set on the query before the controls are generated
            // from it.
            userQuery.EMP_NO = UserInfo.EMP_EMP_NO;
            GeneralSearchControl1.GenerateTable(userQuery);
        }
    }

    /// <summary>
    /// The sender here is the dropdown, not a button, so btSearch_Click removes
    /// Session["ListResult"] and the new controls' conditions are used.
    /// </summary>
    private void drpAllSearch_SelectedIndexChanged(object sender, EventArgs e)
    {
        BindSearchControl();
        btSearch_Click(sender, e);
    }

    private void btnAdvancedSearch_Click(object sender, System.EventArgs e)
    {
        // Rebinds the saved-query list, then restores the previous selection if
        // SearchSelectedValue is set.
        BindDrpSearch();
        if (SearchSelectedValue != null)
            drpAllSearch.SelectedIndex = drpAllSearch.Items.IndexOf(drpAllSearch.Items.FindByValue(SearchSelectedValue));
        else
            drpAllSearch.ClearSelection();

        BindSearchControl();
        // Passing this button as sender makes btSearch_Click keep Session["ListResult"].
        btSearch_Click(sender, e);

        if (string.IsNullOrEmpty(drpAllSearch.SelectedValue))
        {
            // With no saved query selected, any leftover generated search controls are removed.
            GeneralSearchControl1.Controls.Clear();
        }
    }

    /// <summary>
    /// 绑定GridView
    /// </summary>
    private void BindGridView(int pageIndex)
    {
        // Conditions come from Session["ListResult"] when present, otherwise from the search
        // control's current ListResult.
        int recordCount = 0;
        int SearchId = Method.FixToInt(drpAllSearch.SelectedValue);
        UserQuery uq = new UserQuery();
        if (Session["ListResult"] != null)
        {
            uq.ListUserQueryDetail = Session["ListResult"] as List<UserQueryDetail>;

        }
        else
        {
            uq.ListUserQueryDetail = GeneralSearchControl1.ListResult;
        }

        // Fills uq by reference; its UQ_WhereString and UQ_JoinString are read below.
        contactbll.GetCondition(ref uq, ModuleID);

        string sortStr = "";
        if (ViewState["sortStr"] != null)
        { sortStr = ViewState["sortStr"].ToString(); }
        string strWhere = "";
        if (ViewState["strWhere"] != null)
        {
            // A cached WHERE clause is reused, so paging keeps the same filter until a handler
            // clears it.
            strWhere = ViewState["strWhere"].ToString();
        }
        else
        {
            // Reminder mode applies only to the first GET with rmdType: contacts with a birth date
            // on or before now whose anniversary in the current year lies between today and
            // SETREMID.SR_BEF_DAY days ahead, for the SETREMID row with SR_ID=1 and SR_FG=1. For
            // example, an anniversary 5 days after today passes when SR_BEF_DAY is 5 or more, and
            // one 2 days before today fails the >=0 check.
            if (Request.QueryString["rmdType"] != null && this.IsPostBack == false)
            {
                fromFg = true;
                strWhere = " AND CCM_DOB<>'' AND CAST(CONVERT(CHAR(8),CCM_DOB,112) AS DATETIME)<='" + DateTime.Now.ToString(Lorrolio.CRMS.Common.DateTimeEx.DATETIME_FORMAT) + "' ";
                ViewState["isallview"] = 1;
                strWhere += "AND EXISTS(SELECT 1 FROM SETREMID WHERE SR_ID=1 AND SR_FG=1 AND DATEDIFF(DAY,CAST(CONVERT(CHAR(10),'{0}',112) AS DATETIME ),DATEADD(YEAR,DATEDIFF(YEAR,CCM_DOB,'{0}'), CCM_DOB))<=SETREMID.SR_BEF_DAY AND DATEDIFF(DAY,CAST(CONVERT(CHAR(10),'{0}',112) AS DATETIME ),DATEADD(YEAR,DATEDIFF(YEAR,CCM_DOB,'{0}'), CCM_DOB))>=0  AND DATEADD(YEAR,DATEDIFF(YEAR,CCM_DOB,'{0}'), CCM_DOB)>=CAST(CONVERT(CHAR(10),'{0}',112) AS DATETIME )) ";
                // string.Format fills every {0} with the same current timestamp, so the part
                // concatenated earlier must contain no braces.
                strWhere = string.Format(strWhere, DateTime.Now.ToString(Lorrolio.CRMS.Common.DateTimeEx.DATETIME_FORMAT));
            }
            else
            {
                //联系人查询
                if (!Authorization.Validate(UserInfo.USER_ID, Lorrolio.CRMS.Entities.ConstantEnum.UserControl.CustomerRelativesQuery, Lorrolio.CRMS.Entities.ConstantEnum.Operate.EXAM))
                {
                    // isallview is passed to Get_CCM_List as IsAllView: 3 without EXAM permission
                    // on CustomerRelativesQuery, 0 with it, and 1 in reminder mode.
                    ViewState["isallview"] = 3;
                }
                else
                {
                    ViewState["isallview"] = 0;
                }
                if (uq != null && !string.IsNullOrEmpty(uq.UQ_WhereString))
                {
                    strWhere = uq.UQ_WhereString;
                }
            }

            // Cached even when empty, so later requests skip this branch until a handler clears
            // it.
            ViewState["strWhere"] = strWhere;
        }
        int IsAllView = 0;
        if (ViewState["isallview"] != null)
        {
            IsAllView = Convert.ToInt32(ViewState["isallview"]);
        }
        string joinTableName = "";
        if (ViewState["sortjoinstr"] != null)
        {
            joinTableName = ViewState["sortjoinstr"].ToString();
        }
        // The saved query's join is added after any sort join, except while sorting by customer
        // name, when only the sort join is used.
        if (!string.IsNullOrEmpty(uq.UQ_JoinString) && this.SortByCustName == false)
        {
            if (string.IsNullOrEmpty(joinTableName))
            {
                joinTableName = uq.UQ_JoinString;
            }
            else
            {
                joinTableName = joinTableName + "  " + uq.UQ_JoinString;
            }
        }

        DataTable dt = new DataTable();
        bool doSerach = false;
        // With no conditions and no reminder mode nothing is queried: the grid binds an empty
        // table, recordCount stays 0 and the generated controls are removed.
        if (uq.ListUserQueryDetail != null && uq.ListUserQueryDetail.Count > 0)
        {
            doSerach = true;
        }
        else
        {
            this.GeneralSearchControl1.Controls.Clear();
        }

        if (fromFg || doSerach)
        {
            // When the condition length check fails, the method returns before rebinding the grid
            // or pager.
            if (!ConditionLengthIsValid(strWhere))
            {
                return;
            }

            dt = contactbll.Get_CCM_List(UIHelper.DefaultPageSize, pageIndex, ref recordCount, strWhere, joinTableName, sortStr, IsAllView, UserInfo.EMP_EMP_NO);

        }

        gvLink.DataSource = dt;
        // Stored before DataBind because gvLink_RowDataBound, which runs during DataBind, reads
        // it.
        ViewState["recordCount"] = recordCount;

        gvLink.DataBind();
        this.pager.PageSize = UIHelper.DefaultPageSize;
        pager.CurrentPageIndex = pageIndex;
        pager.RecordCount = recordCount;
        // The localized paging text is formatted with the record count first and the page count
        // second.
        this.pager.CustomInfoText = String.Format(GetMutillanguage("COMMON_GridView_Paging_Text"), pager.RecordCount, pager.PageCount);
    }

    /// <summary>
    /// Applies the same permission rule to ViewState["isallview"] as BindGridView and returns an
    /// empty string, since nothing is appended to filter.
    /// </summary>
    private string BrindWhere()
    {
        StringBuilder filter = new StringBuilder();
        if (!Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.CustomerRelativesQuery, ConstantEnum.Operate.EXAM))
        {
            ViewState["isallview"] = 3;
        }
        else
        {
            ViewState["isallview"] = 0;
        }

        return filter.ToString();

    }

    /// <summary>
    /// For each data row, a master contact's checkbox is disabled. The customer name link opens the
    /// customer view, the edit icon opens contact edit and the name link opens contact view.
    /// </summary>
    protected void gvLink_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            CheckBox ckbItem = (e.Row.FindControl("chbSelect") as CheckBox);
            ImageButton iBtn = (e.Row.FindControl("ibtnEdit") as ImageButton);
            ///为详细链接添加页面链接
            LinkButton lbtnCustName = e.Row.FindControl("lbtnCustName") as LinkButton;

            ///为联系人链接添加页面链接
            LinkButton lbtnLink = (e.Row.FindControl("lbtnName") as LinkButton);
            ///禁止选中
            HiddenField hfKey = (e.Row.FindControl("hdnKey") as HiddenField);
            HiddenField hfCustKey = (e.Row.FindControl("hdnCustKey") as HiddenField);
            HiddenField hfIsMaster = (e.Row.FindControl("hdnIsMaster") as HiddenField);
            if (ckbItem != null)
            {
                // hdnIsMaster may hold "1" or "true"; either marks a master contact.
                if (hfIsMaster.Value == "1" || hfIsMaster.Value == "true")
                {
                    ckbItem.Enabled = false;
                }
            }
            //不管权限如何都允许查看客户信息
            ShowModalDialog2(lbtnCustName, "CustomerResource_CustomerInfo", "CustomerResource/EditCustInfo.aspx?op=view&custkey=" + hfCustKey.Value, 928, 712, true);
            ShowModalDialog2(iBtn, "CustomerResource_ContactManage", "CustomerResource/ContactsInfo.aspx?op=edit&custkey=" + hfCustKey.Value + "&key=" + hfKey.Value, PageWidthHeight.Width_ContactInfo, PageWidthHeight.Height_ContactInfo, true);
            // Only right after a search that returned exactly one record, the name link gets an
            // extra ShowModalDialog call with false as its last argument. IsSearch is then removed
            // so this happens only once.
            if (ViewState["IsSearch"] != null && ViewState["IsSearch"].ToString() == "1" && ViewState["recordCount"] != null && Method.FixToInt(ViewState["recordCount"]) == 1)
            {
                ShowModalDialog(lbtnLink, "CustomerResource_ContactManage", "CustomerResource/ContactsInfo.aspx?op=view&custkey=" + hfCustKey.Value + "&key=" + hfKey.Value, PageWidthHeight.Width_ContactInfo, PageWidthHeight.Height_ContactInfo, false);
                ViewState.Remove("IsSearch");
            }
            ShowModalDialog2(lbtnLink, "CustomerResource_ContactManage", "CustomerResource/ContactsInfo.aspx?op=view&custkey=" + hfCustKey.Value + "&key=" + hfKey.Value, PageWidthHeight.Width_ContactInfo, PageWidthHeight.Height_ContactInfo, true);

        }
    }

    /// <summary>
    /// If no search has been run yet, the generated controls are rebuilt. Otherwise strWhere is
    /// nulled so the WHERE clause is rebuilt from current conditions. The same pattern appears in
    /// the other postback handlers.
    /// </summary>
    protected void pager_PageChanged(object src, ValraLix.PageChangedEventArgs e)
    {
        if (!ValidateIsSearch())
        {
            BindSearchControl();
        }
        else
        {
            ViewState["strWhere"] = null;
        }
        pager.CurrentPageIndex = e.NewPageIndex;
        BindGridView(pager.CurrentPageIndex);

    }

    protected void btSearch_Click(object sender, EventArgs e)
    {
        // Any hiddisplay value other than "0" becomes "1".
        if (hiddisplay.Value == "0")
        {
            hiddisplay.Value = "0";
        }
        else
        {
            hiddisplay.Value = "1";
        }
        bool clearSession = true;
        // Only a KYButton with ID btnAdvancedSearch keeps Session["ListResult"]. Any other sender,
        // including the dropdown, removes it so BindGridView reads the search control.
        if (sender is Button)
        {
            KYButton kyBtnSender = sender as KYButton;
            if (kyBtnSender != null && kyBtnSender.ID == "btnAdvancedSearch")
            {
                clearSession = false;
            }
        }
        if (clearSession) Session.Remove("ListResult");
        if (string.IsNullOrEmpty(drpAllSearch.SelectedValue))
        {
            fromFg = false;
        }
        // ViewState["IsSearch"] feeds the single-result check in gvLink_RowDataBound, while
        // hfIsSearch tells later handlers through ValidateIsSearch that a search has run.
        ViewState["IsSearch"] = "1";

        hfIsSearch.Value = "1";

        ViewState.Remove("strWhere");
        // A new search drops any column sort and starts again at page 1.
        ResetSort();
        BindGridView(1);
    }

    protected void ibtnEdit_Click(object sender, ImageClickEventArgs e)
    {
        if (!ValidateIsSearch())
        {
            BindSearchControl();
        }
        else
        {
            ViewState["strWhere"] = null;
        }
        // Page indexes are 1-based, so an index of 0 is treated as page 1.
        if (pager.CurrentPageIndex == 0)
        {
            BindGridView(1);
        }
        else
        {
            BindGridView(pager.CurrentPageIndex);
        }
    }

    /// <summary>
    /// 列排序
    /// </summary>
    protected void gvLink_Sorting(object sender, GridViewSortEventArgs e)
    {
        // Unbolds the previously sorted header and bolds the clicked one.
        foreach (DataControlField df in gvLink.Columns)
        {
            if (df.SortExpression == hfSortField.Value)
            {
                df.HeaderStyle.Font.Bold = false;
            }
            if (df.SortExpression == e.SortExpression)
            {
                df.HeaderStyle.Font.Bold = true;
            }
        }
        // Clicking the same column toggles hfSortDirection between "0" (ascending) and "1"
        // (descending), and a new column starts ascending. Clicking CCM_DOB twice gives "CCM_DOB
        // DESC ".
        if (hfSortField.Value == e.SortExpression)
        {
            hfSortDirection.Value = (hfSortDirection.Value == "0" ? "1" : "0");
        }
        else
        {
            hfSortField.Value = e.SortExpression;
            hfSortDirection.Value = "0";
        }
        string sortOrder = "";
        if (hfSortDirection.Value == "1")
        {
            sortOrder = " DESC ";
        }
        string sortColumn = GetSortColunm(hfSortField.Value);
        // An unknown sort key maps to an empty column, which means no ORDER BY.
        string sortStr = string.IsNullOrEmpty(sortColumn) ? "" : sortColumn + sortOrder;
        ViewState["sortStr"] = sortStr;

        // This call also sets SortByCustName, which BindGridView uses to decide whether to add the
        // saved query's join.
        string joinStr = GetSortjoinstr(hfSortField.Value);
        ViewState["sortjoinstr"] = joinStr;
        if (!ValidateIsSearch())
        {
            BindSearchControl();
        }
        else
        {
            ViewState["strWhere"] = null;
        }

        // Every sort change returns to page 1.
        BindGridView(1);

    }

    #region 重置排序
    /// <summary>
    /// 重置排序
    /// </summary>
    private void ResetSort()
    {
        // Unbolds the sorted header and clears the stored sort, join and customer-name flag.
        foreach (DataControlField df in gvLink.Columns)
        {
            if (df.SortExpression == hfSortField.Value)
            {
                df.HeaderStyle.Font.Bold = false;
                break;
            }
        }
        hfSortField.Value = "";
        hfSortDirection.Value = "0";
        ViewState["sortStr"] = "";
        ViewState["sortjoinstr"] = "";
        SortByCustName = false;
    }
    #endregion
    protected void lbtnName_Click(object sender, System.EventArgs e)
    {
        if (!ValidateIsSearch())
        {
            BindSearchControl();
        }
        else
        {
            ViewState["strWhere"] = null;
        }

        BindGridView(1);

    }

    /// <summary>
    /// Returns the JOIN that defines the table alias used by GetSortColunm for the same key. For
    /// example, CCM_LEVEL_SORT joins CODE_DESCR as a on CCM_LEVEL, and the sort then uses
    /// a.CDE_CODE_NUM. Only CUS_NM_LINE uses an INNER JOIN and sets SortByCustName. The code-table
    /// joins are LEFT JOINs, so contacts with no matching code stay in the list. Keys are trimmed
    /// and upper-cased before matching.
    /// </summary>
    private string GetSortjoinstr(string val)
    {
        SortByCustName = false;
        string custSortStr = string.Empty;
        switch (val.Trim().ToUpper())
        {
            // CCM_NAME and CCM_DOB below sort on contact columns directly and need no join.
            case "CUS_NM_LINE": custSortStr = " INNER JOIN CUST ON CUST_KEY = CCM_CUST_KEY ";
                SortByCustName = true;
                break;
            case "CCM_NAME":
                break;
            case "CCM_LEVEL_SORT": custSortStr = " LEFT JOIN CODE_DESCR a ON a.CDE_INT_TYP_CD = 'CCM_LEVEL' AND a.CDE_CODE = CCM_LEVEL ";
                break;
            case "CCM_STUDENT_SORT": custSortStr = " LEFT JOIN CODE_DESCR c ON c.CDE_INT_TYP_CD = 'PER_EDUC_LEVEL_CD' AND c.CDE_CODE = CCM_STUDENT_CD ";
                break;
            case "CCM_MARIT_SORT": custSortStr = " LEFT JOIN CODE_DESCR b ON b.CDE_INT_TYP_CD = 'PER_MARIT_STAT_CD' AND b.CDE_CODE = CCM_MARIT_STAT_CD ";
                break;
            case "CCM_HEALTH_SORT": custSortStr = " LEFT JOIN CODE_DESCR d ON d.CDE_INT_TYP_CD = 'CCM_HEALTH_CD' AND d.CDE_CODE = CCM_HEALTH_CD ";
                break;
            case "CCM_SEX_NAME": custSortStr = " LEFT JOIN CODE_DESCR e ON e.CDE_INT_TYP_CD = 'PER_SEX_CD' AND e.CDE_CODE = CCM_SEX_CD ";
                break;
            case "CCM_DOB":
                break;
            case "CCM_CREATE_NAME": custSortStr = " LEFT JOIN EMPLOYEE emp ON emp.EMP_EMP_NO = CUST_CONTACTMAN.CCM_CREATE_BY ";
                break;
            case "CCM_LST_MAINT_NAME": custSortStr = " LEFT JOIN EMPLOYEE emp1 ON emp1.EMP_EMP_NO = CUST_CONTACTMAN.CCM_LST_MAINT_BY ";
                break;
            case "CCM_CHIEFLY_NAME": custSortStr = " LEFT JOIN CODE_DESCR f ON f.CDE_INT_TYP_CD = 'YESORNO' AND f.CDE_CODE = CCM_CHIEFLY_FG ";
                break;
            case "CCM_STATUS_NAME": custSortStr = " LEFT JOIN CODE_DESCR gg ON gg.CDE_INT_TYP_CD = 'ContactManStatus_CD' AND gg.CDE_CODE = CCM_Status ";
                break;
            case "CCM_DEPT_CD_NAME": custSortStr = " LEFT JOIN CODE_DESCR cdDept ON cdDept.CDE_INT_TYP_CD='CCM_Dept_CD' AND CCM_Dept_CD=cdDept.CDE_CODE  ";
                break;
            default:
                break;
        }

        return custSortStr;
    }

    /// <summary>
    /// Aliases here must match those in GetSortjoinstr. For any other key, the raw value is matched
    /// against the grid columns' SortExpression and used as-is, with no join; with no match, an
    /// empty string is returned.
    /// </summary>
    private string GetSortColunm(string val)
    {
        string columnStr = string.Empty;
        switch (val.Trim().ToUpper())
        {
            case "CUS_NM_LINE": columnStr = "CUS_NM_LINE"; break;
            case "CCM_NAME": columnStr = "CCM_NAME"; break;
            case "CCM_LEVEL_SORT": columnStr = "a.CDE_CODE_NUM"; break;
            case "CCM_STUDENT_SORT": columnStr = "c.CDE_CODE_NUM"; break;
            case "CCM_MARIT_SORT": columnStr = "b.CDE_CODE_NUM"; break;
            case "CCM_HEALTH_SORT": columnStr = "d.CDE_CODE_NUM"; break;
            case "CCM_SEX_NAME": columnStr = "e.CDE_CODE_DESCR"; break;
            case "CCM_DOB": columnStr = "CCM_DOB"; break;
            case "CCM_CREATE_NAME": columnStr = "emp.EMP_NAME"; break;
            case "CCM_LST_MAINT_NAME": columnStr = "emp1.EMP_NAME"; break;
            case "CCM_CHIEFLY_NAME": columnStr = "f.CDE_CODE_DESCR"; break;
            case "CCM_STATUS_NAME": columnStr = "gg.CDE_CODE_DESCR"; break;
            case "CCM_DEPT_CD_NAME": columnStr = "cdDept.CDE_CODE_DESCR"; break;
            default:
                foreach (DataControlField df in gvLink.Columns)
                {
                    if (!string.IsNullOrEmpty(df.SortExpression) && df.SortExpression == val)
                    {
                        columnStr = df.SortExpression;
                        break;
                    }
                }
                break;
        }

        return columnStr;
    }


    protected void gvLink_Init(object sender, EventArgs e)
    {

        base.OnInit(e);
        // Columns 2 and 3, the customer name and contact name columns, are taken out and inserted
        // again in layout order.
        gvLink.AutoGenerateColumns = false;
        DataTable dt = swbl.GetUserSetWindowList(ModuleID.ToString(), UserInfo.USER_ID);
        DataControlField custNameColumn = gvLink.Columns[2];//客户名称
        DataControlField nameColumn = gvLink.Columns[3];//姓名
        gvLink.Columns.Remove(custNameColumn);
        gvLink.Columns.Remove(nameColumn);
        int count = 0;
        BoundField field = null;
        // count is incremented first, so the first layout row is inserted at index 2, the next at
        // 3, and so on, keeping the two leading columns in place. Rows for CUS_NM_LINE and
        // CCM_NAME put back the original column with a new header, and if the layout lacks them
        // that column stays removed.
        foreach (DataRow dr in dt.Rows)
        {
            count++;
            if (dr["SW_FIELD_SHOW"].ToString().Trim().ToUpper() == "CUS_NM_LINE")
            {
                custNameColumn.HeaderText = dr["SW_NAME"].ToString();
                gvLink.Columns.Insert(count + 1, custNameColumn);
            }
            else if (dr["SW_FIELD_SHOW"].ToString().Trim().ToUpper() == "CCM_NAME")
            {
                nameColumn.HeaderText = dr["SW_NAME"].ToString();
                gvLink.Columns.Insert(count + 1, nameColumn);
            }
            else
            {
                field = new BoundField();
                field.HeaderText = dr["SW_NAME"].ToString();
                field.DataField = dr["SW_FIELD_SHOW"].ToString();
                // When a display format is set, it is applied with HTML encoding turned off.
                if (!string.IsNullOrEmpty(dr["SW_FIELD_FORMAT"].ToString().Trim()))
                {
                    field.DataFormatString = dr["SW_FIELD_FORMAT"].ToString();
                    field.HtmlEncode = false;
                }
                if (dr["SW_FIELD_HALIGN"].ToString().Trim().ToUpper() == "RIGHT")
                {
                    field.ItemStyle.HorizontalAlign = HorizontalAlign.Right;
                }
                // SW_FIELD_SORT becomes the sort key that gvLink_Sorting and GetSortColunm match
                // against.
                field.SortExpression = dr["SW_FIELD_SORT"].ToString().Trim();
                field.HeaderStyle.Wrap = false;
                field.ItemStyle.Wrap = false;
                field.HeaderStyle.VerticalAlign = VerticalAlign.Middle;
                field.HeaderStyle.HorizontalAlign = HorizontalAlign.Left;
                field.ItemStyle.VerticalAlign = VerticalAlign.Middle;
                gvLink.Columns.Insert(count + 1, field);
            }
        }

        // Sets the border color on the header of the last column after the layout is applied.
        gvLink.Columns[gvLink.Columns.Count - 1].HeaderStyle.BorderColor = System.Drawing.Color.FromName("#EAEAEA");
    }

    protected void lbtnCustName_Click(object sender, System.EventArgs e)
    {
        if (!ValidateIsSearch())
        {
            BindSearchControl();
        }
        else
        {
            ViewState["strWhere"] = null;
        }

        BindGridView(1);
    }
    /// <summary>
    /// Returns true once btSearch_Click has set hfIsSearch to "1"; the hidden field keeps that
    /// value across postbacks.
    /// </summary>
    private bool ValidateIsSearch()
    {
        bool _return = false;
        if (hfIsSearch.Value == "1")
        {
            _return = true;
        }
        return _return;
    }

}
