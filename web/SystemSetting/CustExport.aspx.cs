/*
 * Lists customers and exports them, either all customers that match the current filter or only the
 * rows the user has checked. The filter comes from a saved user query chosen in a dropdown, or on
 * first load from a reminder (rmdType) or follow-up (type) query-string condition. Searching,
 * changing the dropdown, sorting, paging and deleting all end in BindGridView. BindGridView builds
 * a WHERE fragment and caches it in ViewState["strWhere"] so later postbacks reuse it, then asks
 * CustBLL for one page of rows. Export appends a CUST_KEY IN list of the checked rows to that
 * cached fragment, stores the result in Session["CustExportWhere"] and opens the export dialog
 * page. gvCustList_Init builds the grid columns from the user's window settings, which is why
 * sorting and binding depend on the columns it creates.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Lorrolio.CRMS.BLL.CustomerResource;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Common.Controls;
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.Entities.CustomerResource;
using Lorrolio.CRMS.Entities.SystemSetting;
using ValraLix;
using Lorrolio.CRMS.BLL.CustomSearch;
using Lorrolio.CRMS.BLL.SystemSetting;
public partial class CustomerResource_CustExport : PageBase
{
    /// <summary>
    /// Business object for all customer work on this page: building conditions from query details,
    /// fetching one page of the list, and deleting.
    /// </summary>
    CustBLL custbll = new CustBLL();
    SelectCondition condition = new SelectCondition();
    /// <summary>
    /// Supplies the per-user column settings that gvCustList_Init turns into grid columns.
    /// </summary>
    SetWindowBL swbl = new SetWindowBL();


    /// <summary>
    /// Selects which saved queries and custom search fields are loaded, and is echoed to the client
    /// through hfModuleID.
    /// </summary>
    public int ModuleID = (int)ConstantEnum.ModuleEnum.Customer;

    #region Session

    /// <summary>
    /// 判断是否为高级查询带入
    /// </summary>
    protected bool fromFg
    {
        get
        {
            // The value is kept in ViewState, so it survives postbacks, and reads false until
            // something sets it. It is set to true for reminder or follow-up entry, which lets
            // BindGridView query even when the search control holds no conditions.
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

    #endregion

    #region Events

    /// <summary>
    /// Dynamic search controls are rebuilt on every request, postbacks included, because generated
    /// controls must exist again before their posted values can be read.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        #region 私人订制查询栏位
        base.InitializePageRelatedCustomSearch(this.ModuleID, drpAllSearch);
        #endregion
        this.BindSearchControl();
        if (!IsPostBack)
        {
            // 权限控制
            this.AuthorizationReview(ConstantEnum.UserControl.CUST);
            hfModuleID.Value = ModuleID.ToString();
            // 预设进入栏位查询界面
            if (!string.IsNullOrEmpty(drpAllSearch.SelectedValue))
            {
                // Dropping the session list makes BindGridView read conditions from the freshly
                // generated search control instead of a stale list.
                Session["ListResult"] = null;
            }
            // With no remembered selection, the advanced search button clears the dropdown instead
            // of restoring a value.
            SearchSelectedValue = null;
            this.hfload.Value = "1";
            // Both export buttons are shown only to users with the Export permission on customers.
            this.btnExport.Visible = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.CUST, ConstantEnum.Operate.Export);
            this.btnExport_Up.Visible = btnExport.Visible;

            // Follow-up entry sorts newest first and removes any cached WHERE, so BindGridView
            // takes its first-build branch and adds the employee-name condition.
            if (this.Request.QueryString.Count > 0 && this.Request["type"] != null)
            {
                //预设，立刻跟进，邀约客户
                ViewState["sortStr"] = " CUS_CREATE_DT DESC ";
                ViewState.Remove("strWhere");
            }
            gvCustList.PageSize = UIHelper.DefaultPageSize;
            //绑定表格
            this.BindGridView(1);
        }

        // Registered on every request, so the client script can restore the condition area after
        // each postback.
        this.Page.RegisterStartupScript("s", "<script>ConditiondisPlay('IspostBack');</script>");

        // Handlers attached here still fire for the current postback because control events are
        // raised after Page_Load.
        this.btnAdvancedSearch.Click += new EventHandler(this.btnAdvancedSearch_Click);
        this.drpAllSearch.SelectedIndexChanged += new EventHandler(this.drpAllSearch_SelectedIndexChanged);

        // The advanced search button appears only when the product version includes the enhanced
        // customer query feature.
        this.btnAdvancedSearch.Visible = RegisterClientBll.CheckProductVerFunction(ConstantEnum.UserControl.CUST_ENHANCED_QUERY);

    }

    /// <summary>
    ///  导出
    /// </summary>
    public void btnExport_Click(object sender, EventArgs e)
    {
        // The export filter is the cached WHERE plus the checked keys. For example, " AND X" with
        // rows A and B checked becomes " AND X and CUST_KEY in ('A','B')". With nothing checked,
        // the whole filtered list is exported, and a missing cache converts to "".
        hfWhere.Value = Convert.ToString(this.ViewState["strWhere"]) + GetSelectedCust();
        Session["CustExportWhere"] = hfWhere.Value;
        ShowModalDialog2(this.btnExport, "COMMON_Button_ExportToExcel", "CustomerResource/CustListExport.aspx", 480, 600, false);
    }

    /// <summary>
    ///  导出
    /// </summary>
    public void btnExport_Up_Click(object sender, EventArgs e)
    {
        // Same as the lower export button, but the dialog is anchored to the upper button.
        hfWhere.Value = Convert.ToString(this.ViewState["strWhere"]) + GetSelectedCust();
        Session["CustExportWhere"] = hfWhere.Value;
        ShowModalDialog2(this.btnExport_Up, "COMMON_Button_ExportToExcel", "CustomerResource/CustListExport.aspx", 480, 600, false);
    }
    /// <summary>
    /// 显示高级搜索栏位
    /// </summary>
    private void btnAdvancedSearch_Click(object sender, EventArgs e)
    {
        // Rebinds the saved queries and then restores the previously remembered selection.
        this.BindDrpSearch();
        if (this.SearchSelectedValue != null)
        {
            // If the remembered value is no longer listed, FindByValue yields null, IndexOf gives
            // -1, and setting SelectedIndex to -1 clears the selection.
            this.drpAllSearch.SelectedIndex = drpAllSearch.Items.IndexOf(drpAllSearch.Items.FindByValue(this.SearchSelectedValue));
        }
        else
        {
            this.drpAllSearch.ClearSelection();
        }
        this.BindSearchControl();
        // Passing the advanced search button as sender tells btnSearch_Click to keep
        // Session["ListResult"].
        this.btnSearch_Click(sender, e);

        //清空栏位
        if (string.IsNullOrEmpty(drpAllSearch.SelectedValue))
        {
            this.GeneralSearchControl1.Controls.Clear();
        }
    }

    /// <summary>
    /// 绑定查询条件
    /// </summary>
    private void BindDrpSearch()
    {
        base.BindDrpSearch(this.ModuleID, drpAllSearch);
    }

    /// <summary>
    /// 绑定查询条件控件
    /// </summary>
    private void BindSearchControl()
    {
        // A value that converts to 0 means no saved query is selected, so no controls are
        // generated.
        int tempUserQueryID = Method.FixToInt(drpAllSearch.SelectedValue);

        if (tempUserQueryID.Equals(0))
        { return; }

        UserQuery tempUserQuery = (new UserQueryBL()).GetUserQuery(tempUserQueryID, this.ModuleID, false);
        if (tempUserQuery != null)
        {
            // Stamps the current employee number onto the query before the condition table is
            // generated from it.
            tempUserQuery.EMP_NO = UserInfo.EMP_EMP_NO;
            GeneralSearchControl1.GenerateTable(tempUserQuery);
        }
    }


    /// <summary>
    /// 选择查询条件事件
    /// </summary>
    private void drpAllSearch_SelectedIndexChanged(object sender, EventArgs e)
    {
        // Choosing another saved query regenerates its controls and runs a fresh search.
        this.BindSearchControl();
        this.btnSearch_Click(sender, e);
    }

    /// <summary>
    /// 绑定表格
    /// </summary>
    /// <param name="pageIndex">当前页码</param>
    private void BindGridView(int pageIndex)
    {

        // This stays 0 when no query runs, so the pager then reports zero records.
        int totalRecordes = 0;
        int quryType = Method.FixToInt(drpAllSearch.SelectedValue);
        UserQuery tempUserQuery = new UserQuery();

        // Conditions kept in session take precedence over those in the search control, which is
        // how an advanced search keeps its earlier conditions.
        if (Session["ListResult"] != null)
        {
            tempUserQuery.ListUserQueryDetail = Session["ListResult"] as List<UserQueryDetail>;
        }
        else
        {
            tempUserQuery.ListUserQueryDetail = this.GeneralSearchControl1.ListResult;
        }
        // The reads of UQ_JoinString, UQ_WhereString and ViewRange below rely on this call having
        // run against the collected details.
        custbll.GetCondition(tempUserQuery, this.ModuleID);

        string tempAuthorizationForCustWhereStr;

        // The authorization string is computed once per search and cached; btnSearch_Click removes
        // the cache so it is rebuilt.
        if (this.ViewState["CustAuth"] == null)
        {
            tempAuthorizationForCustWhereStr = base.AuthorizationForCust();
            this.ViewState["CustAuth"] = tempAuthorizationForCustWhereStr;
        }

        bool isShowAll = false;
        // A search stores the MY_CUST_LIST browse permission as "1" or "0"; without one, the
        // permission is checked directly.
        if (this.ViewState["ShowAll"] != null)
        {
            isShowAll = this.ViewState["ShowAll"].ToString() == "1";
        }
        else
        {
            isShowAll = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.MY_CUST_LIST, ConstantEnum.Operate.Browse);
        }

        string sortStr = "";
        string join_cond = "";

        if (tempUserQuery != null && !string.IsNullOrEmpty(tempUserQuery.UQ_JoinString))
        {
            join_cond = tempUserQuery.UQ_JoinString;
        }
        if (this.ViewState["sortStr"] != null)
        {
            sortStr = this.ViewState["sortStr"].ToString();
        }

        // Exposes the current sort expression to the client.
        hfFdOrder.Value = sortStr;

        string strWhere = string.Empty;
        // Paging, sorting and other rebinds reuse the cached WHERE. On first load from a reminder
        // or follow-up link, the view type is forced to "3".
        if (this.ViewState["strWhere"] != null)
        {
            if ((Request["rmdType"] != null && !IsPostBack) || (Request["type"] != null && !IsPostBack))
            {
                this.hfViewType.Value = "3";
            }
            else if (tempUserQuery != null && !string.IsNullOrEmpty(tempUserQuery.UQ_WhereString))
            {
                this.hfViewType.Value = tempUserQuery.ViewRange;
            }
            strWhere = ViewState["strWhere"].ToString();
        }
        else
        {
            // First build of the WHERE: reminder condition, follow-up condition or the saved
            // query's WHERE, tried in that order.
            if (Request["rmdType"] != null && !IsPostBack)
            {
                this.fromFg = true;
                strWhere = RemindNewCustCondition();
            }
            else if (Request["type"] != null && !IsPostBack)
            {
                //立刻跟进，邀约客户
                this.fromFg = true;
                // Keeps customers linked to any employee whose name contains the current user's
                // name; single quotes are doubled inside the literal.
                strWhere += " AND exists(SELECT 1 FROM CUST_EMP_REL LEFT JOIN EMPLOYEE E ON CER_EMP_NO = E.EMP_EMP_NO WHERE CER_CUST_KEY = CUST_KEY AND E.EMP_NAME LIKE N'%" + (UserInfo.EMP_NAME ?? "").Replace("'", "''") + "%')";
            }
            else
            {
                if (tempUserQuery != null && !string.IsNullOrEmpty(tempUserQuery.UQ_WhereString))
                {
                    strWhere = tempUserQuery.UQ_WhereString;
                }
                this.hfViewType.Value = tempUserQuery.ViewRange;
            }
            // Even an empty string is cached, so later binds take the cached branch above.
            ViewState["strWhere"] = strWhere;
        }

        // Exposes the WHERE that was actually used to the client.
        this.hfWhere1.Value = strWhere;

        DataTable custList = new DataTable();

        bool btnIsTrigger = false;
        // Any collected condition counts as a search trigger; otherwise the generated controls are
        // cleared.
        if (tempUserQuery.ListUserQueryDetail != null && tempUserQuery.ListUserQueryDetail.Count > 0)
        {
            btnIsTrigger = true;
        }
        else
        {
            this.GeneralSearchControl1.Controls.Clear();
        }

        // Without a trigger or fromFg, no query runs and the empty table binds, which also
        // disables export.
        if (this.fromFg || btnIsTrigger)
        {
            // An over-long condition returns before the grid and pager are rebound, so for this
            // request they keep their previous state.
            if (!base.ConditionLengthIsValid(strWhere))
            { return; }

            custList = custbll.GetList(pageIndex, sortStr, Method.FixToInt(hfViewType.Value), UserInfo.EMP_EMP_NO,
                                                                        strWhere, isShowAll, out totalRecordes,join_cond);
        }

        gvCustList.DataSource = custList;
        gvCustList.DataBind();
        //显示导出按钮
        btnExport_Up.Enabled = btnExport.Enabled = custList.Rows.Count > 0;

        pageCustomer.PageSize = UIHelper.DefaultPageSize;
        pageCustomer.CurrentPageIndex = pageIndex;
        pageCustomer.RecordCount = totalRecordes;
        // The paging text is filled with the record count and the page count.
        pageCustomer.CustomInfoText = string.Format(base.GetMutillanguage("COMMON_GridView_Paging_Text"), pageCustomer.RecordCount, pageCustomer.PageCount);
    }

    /// <summary>
    /// Builds the CUST_KEY IN clause from the checked rows, doubling quotes in each key. The loop
    /// stops at the first row without a checkbox, and it returns "" when nothing is checked.
    /// </summary>
    private string GetSelectedCust()
    {
        StringBuilder resStr = new StringBuilder();

        foreach (GridViewRow row in this.gvCustList.Rows)
        {
            CheckBox chkSelect = (CheckBox)row.FindControl("chkSelect");
            if (chkSelect == null)
                break;
            if (chkSelect.Checked)
            {
                Label lblCustKey = (row.FindControl("lblCustKey")) as Label;
                String strCustKey = lblCustKey.Text.Trim().Replace("'", "''");

                resStr.Append("'").Append(strCustKey).Append("'").Append(",");
            }
        }
        if (resStr.ToString() != "")
        {
            // Drops the trailing comma; for example, "'A','B'," becomes "'A','B'".
            string keys = resStr.ToString().Substring(0, resStr.Length - 1);
            return " and CUST_KEY in (" + keys + ")";
        }
        return "";
    }


    /// <summary>
    /// rmdType "1" selects customers with unreceived type-0 reminders for this employee. "15"
    /// selects customers whose contact cycle is due. Any other value gives "".
    /// </summary>
    private string RemindNewCustCondition()
    {
        StringBuilder strWhere = new StringBuilder();
        // Only this comparison trims the parameter.
        if (Request["rmdType"].Trim() == "1")
        {
            strWhere.Append(" and cust_key  in( select RMD_CUST_KEY from SYS_REMIND where RMD_EMP_ID=N'"
                            + (base.UserInfo.EMP_EMP_NO ?? "").Replace("'", "''") + "' and RMD_TYPE = 0  and RMD_RECEIVED_FG=0 )");
            ///代办事项中，新客户为  RMD_TYPE=0
        }
        else if (Request["rmdType"] == "15")
        {
            // 代办事项中，行联系周期为 RMD_TYPE =15
            strWhere.Append(" AND CUS_CONTACT_CYC_DAYS is not null and datediff(day,'" + Method.FixToDateTime(DateTime.Now).ToString(DateTimeEx.DATETIME_FORMAT)
                            + "',dateadd(day,isnull(CUS_CONTACT_CYC_DAYS,0),CUS_LST_ACTIVITY_DT))<=0 and CUS_CONTACT_CYC_DAYS<>0 ");
        }
        // For "15", a last activity date of the 10th with a 7-day cycle gives a due date of the
        // 17th, and from the 17th on the datediff is <= 0, so the customer is included.
        return strWhere.ToString();
    }

    private string BindWhere()
    {
        // 组合条件
        StringBuilder condition = new StringBuilder();
        return condition.ToString().Trim();
    }

    protected void gvCustList_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        switch (e.Row.RowType)
        {
            case DataControlRowType.DataRow:
                break;
        }
    }

    /// <summary>
    /// Paging reuses the cached WHERE and sort, changing only the page index.
    /// </summary>
    protected void pageCustomer_PageChanged(object src, PageChangedEventArgs e)
    {
        this.pageCustomer.CurrentPageIndex = e.NewPageIndex;
        this.BindGridView(this.pageCustomer.CurrentPageIndex);
    }

    /// <summary>
    /// After a rebind, opens the edit dialog for a customer key left in session; the dialog size
    /// depends on whether the browser type is IE7.
    /// </summary>
    protected void btnNewCust_Click(object sender, EventArgs e)
    {
        this.ResetSort();
        this.BindGridView(1);

        if (Session["ShowMore_CustKey"] != null && !string.IsNullOrEmpty(Session["ShowMore_CustKey"].ToString()))
        {
            if (HttpContext.Current.Request.Browser.Type.ToUpper() == "IE7")
            {
                base.ExecuteClientFunction("var returnFlg = showModalDialog('../ModalDialogFrame.aspx?title=CustomerResource_CustomerInfo&linkPath=CustomerResource/EditCustInfo.aspx&op=edit&custkey="
                    + Session["ShowMore_CustKey"].ToString() + "','window','dialogWidth:922px;dialogHeight:666px');if(returnFlg)window.location.href=window.location.href;");
            }
            else
            {
                // A truthy dialog result reloads the whole page.
                base.ExecuteClientFunction("var returnFlg = showModalDialog('../ModalDialogFrame.aspx?title=CustomerResource_CustomerInfo&linkPath=CustomerResource/EditCustInfo.aspx&op=edit&custkey="
                    + Session["ShowMore_CustKey"].ToString() + "','window','dialogWidth:928px;dialogHeight:712px');if(returnFlg)window.location.href=window.location.href;");
            }

            // Removed so the dialog opens only once per stored key.
            Session.Remove("ShowMore_CustKey");
        }

    }

    protected void btnSearch_Click(object sender, EventArgs e)
    {

        // Normalizes the display flag: "0" stays "0" and every other value becomes "1".
        if (this.hiddisplay.Value == "0")
        {
            this.hiddisplay.Value = "0";
        }
        else
        {
            this.hiddisplay.Value = "1";
        }

        bool bIsFirstButtonClick = true;

        // Only the advanced search button as sender keeps the session condition list; every other
        // sender starts from the search control alone.
        if (sender is Button)
        {
            KYButton btn = sender as KYButton;

            if (btn != null && btn.ID == "btnAdvancedSearch")
            {
                bIsFirstButtonClick = false;
            }
        }

        if (bIsFirstButtonClick)
        {
            Session.Remove("ListResult");
        }

        // With no saved query selected, reminder or follow-up mode is switched off.
        if (string.IsNullOrEmpty(drpAllSearch.SelectedValue))
        {
            fromFg = false;
        }

        hfload.Value = "1";
        this.ViewState["IsSearch"] = "1";
        // Clearing the cached WHERE and authorization forces BindGridView to rebuild both, and the
        // sort is reset before binding page 1.
        this.ViewState.Remove("strWhere");
        this.ViewState.Remove("CustAuth");
        this.ResetSort();
        this.ViewState["ShowAll"] = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.MY_CUST_LIST, ConstantEnum.Operate.Browse) ? "1" : "0";
        this.BindGridView(1);
        // IsSearch is present only while this bind runs.
        this.ViewState.Remove("IsSearch");

    }

    protected void ibtnEdit_Click(object sender, ImageClickEventArgs e)
    {
        this.ResetSort();
        this.BindGridView(1);
    }

    /// <summary>
    /// 点击gridview标题排序
    /// </summary>
    protected void gvCustList_Sorting(object sender, GridViewSortEventArgs e)
    {
        // Ignores sort expressions that belong to no grid column, so only configured sortable
        // columns reach the ORDER BY.
        if (string.IsNullOrEmpty(e.SortExpression)
            || !gvCustList.Columns.Cast<DataControlField>().Any(f => f.SortExpression == e.SortExpression))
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

        // Clicking the same column toggles between "0" ascending and "1" descending, and a new
        // column starts ascending. For example, clicking NAME twice gives "NAME" and then "NAME
        // DESC ".
        if (this.hfSortField.Value == e.SortExpression)
        {
            this.hfSortDirection.Value = this.hfSortDirection.Value == "0" ? "1" : "0";
        }
        else
        {
            this.hfSortField.Value = e.SortExpression;
            this.hfSortDirection.Value = "0";
        }
        string direction = "";
        if (this.hfSortDirection.Value == "1")
        {
            direction = " DESC ";
        }

        string sortStr = this.hfSortField.Value + direction;


        // BindGridView reads the sort from ViewState, and every sort change returns to page 1.
        this.ViewState["sortStr"] = sortStr;
        this.BindGridView(1);
    }
    /// <summary>
    /// 重置排序图标
    /// </summary>
    private void ResetSort()
    {
        // Unbolds only the current sort column's header before the sort state is cleared.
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
    /// Deletes each checked customer and logs every successful deletion. A result of 2 shows the
    /// customer-name message and stops processing the remaining rows.
    /// </summary>
    protected void btnDelete_Click(object sender, EventArgs e)
    {
        bool del = false;

        foreach (GridViewRow row in this.gvCustList.Rows)
        {
            CheckBox chkSelect = (CheckBox)row.FindControl("chkSelect");
            if (chkSelect == null)
                break;
            if (chkSelect.Checked)
            {
                Label lblCustKey = (row.FindControl("lblCustKey")) as Label;
                LinkButton btn = (row.FindControl("lbtnCustomerName")) as LinkButton;
                if (this.custbll.Delete(lblCustKey.Text) == 1)
                {
                    del = true;
                    base.WriteBusinessLog(ConstantEnum.LogClass.CUST, lblCustKey.Text, ConstantEnum.LogEditType.Delete);
                }
                else if (this.custbll.Delete(lblCustKey.Text) == 2)
                {
                    string strMsg = string.Format(base.GetMutillanguageForScript("CustomerResource_DeleteMsg"), btn.CommandArgument);
                    base.DisplayClientMessage(strMsg);
                    break;
                }
            }
        }
        // The grid is rebound only when at least one customer was deleted.
        if (del)
        {
            this.BindGridView(1);
        }
    }

    protected void lbtnCustomerName_Click(object sender, EventArgs e)
    {
        this.BindGridView(1);
    }

    /// <summary>
    /// 绘制GridView
    /// </summary>
    protected void gvCustList_Init(object sender, EventArgs e)
    {
        base.OnInit(e);
        gvCustList.AutoGenerateColumns = false;
        //bind
        DataTable dt = swbl.GetUserSetWindowList("10010", this.UserInfo.USER_ID);
        // The markup column at index 2 is taken out and reinserted where the settings place
        // CUS_NM_LINE, with its header renamed.
        DataControlField bFld = gvCustList.Columns[2];
        gvCustList.Columns.Remove(bFld);
        // Create a BoundField for each column in the DataTable. And insert boundfield into GridView.
        int k = 0;
        foreach (DataRow dr in dt.Rows)
        {
            k = k + 1;
            if (dr["SW_FIELD_SHOW"].ToString().Trim().ToUpper() == "CUS_NM_LINE")
            {
                //客户名称
                bFld.HeaderText = dr["SW_NAME"].ToString();
                // Columns are inserted at k+1 in settings order. Rows A, CUS_NM_LINE, B go to
                // indexes 2, 3 and 4, so they follow the first two markup columns.
                gvCustList.Columns.Insert(k + 1, bFld);
            }
            else
            {
                BoundField bfld = new BoundField();
                bfld.HeaderText = dr["SW_NAME"].ToString();
                bfld.DataField = dr["SW_FIELD_SHOW"].ToString();
                if (!string.IsNullOrEmpty(dr["SW_FIELD_FORMAT"].ToString().Trim()))
                {
                    bfld.DataFormatString = dr["SW_FIELD_FORMAT"].ToString();
                    // Formatted columns turn off HTML encoding, so the formatted value is written
                    // as is.
                    bfld.HtmlEncode = false;

                }

                if (dr["SW_FIELD_HALIGN"].ToString().Trim().ToUpper() == "RIGHT")
                {
                    bfld.ItemStyle.HorizontalAlign = HorizontalAlign.Right;
                }
                // Only columns with a sort setting become sortable, which is what the guard in
                // gvCustList_Sorting checks against.
                if (!string.IsNullOrEmpty(dr["SW_FIELD_SORT"].ToString().Trim()))
                {
                    bfld.SortExpression = dr["SW_FIELD_SORT"].ToString().Trim();
                }
                bfld.HeaderStyle.Wrap = false;
                bfld.ItemStyle.Wrap = false;
                bfld.HeaderStyle.VerticalAlign = VerticalAlign.Middle;
                bfld.HeaderStyle.HorizontalAlign = HorizontalAlign.Left;
                bfld.ItemStyle.VerticalAlign = VerticalAlign.Middle;
                gvCustList.Columns.Insert(k + 1, bfld);
            }
        }
        // Gives the last column's header its own border colour.
        gvCustList.Columns[gvCustList.Columns.Count - 1].HeaderStyle.BorderColor = System.Drawing.Color.FromName("#EAEAEA");
    }
    #endregion

}
