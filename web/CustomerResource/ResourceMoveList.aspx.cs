/*
 * Lists customer and employee relationship rows for resource transfer, filtered by a saved or
 * advanced query, paged and sortable, and passes the rows the user ticks to ResetResourceInfo.aspx
 * through session. Page_Load rebuilds the query controls on every request. On first load it also
 * checks rights, localizes headers and binds page 1. BindGridView takes its conditions from
 * Session["ListResult"] or from the search control, gets a WHERE clause from BindCondition, and
 * calls the business layer with sort and join fragments kept in ViewState. Search, sort and paging
 * handlers reset or extend those ViewState keys before they rebind.
 */
#region using 
using System;
using System.Data;
using System.Text;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities;
using System.Web;
using Lorrolio.CRMS.Common.Controls;
using System.Data.SqlClient;
using System.Web.UI.WebControls;
using Lorrolio.CRMS.BLL.CustomSearch;
using Lorrolio.CRMS.BLL.CustomerResource;
using System.Collections.Generic;
using Lorrolio.CRMS.BLL.SystemSetting;

#endregion

public partial class CustomerResource_ResourceMoveList : PageBase
{
    #region Property

    /// <summary>
    /// 页面对象实例
    /// </summary>
    private CustBLL custbll = new CustBLL();
    /// <summary>
    /// 实例化模块控件页面ID
    /// </summary>
    public int ModuleID = 10005;

    /// <summary>
    /// 检索结果表
    /// </summary>
    protected DataTable DataSource
    {
        // Holds only the page of rows that BindGridView last fetched. btnReAlloc_Click filters
        // this table in memory and does not query again, so rows on other pages can never be
        // selected.
        get
        {
            return ViewState["DataSource"] == null ? null : ViewState["DataSource"] as DataTable;
        }
        set
        {
            ViewState["DataSource"] = value;
        }
    }

    #endregion
    
    #region Event

        protected void Page_Load(object sender, EventArgs e)
        {
            // An expiry of -1 marks the response as already expired, so the browser fetches the
            // list again instead of showing a cached copy.
            HttpContext.Current.Response.Expires = -1;

            base.InitializePageRelatedCustomSearch(ModuleID, drpAllSearch);

            // Runs before the IsPostBack check, so GeneralSearchControl1 holds the selected
            // query's fields on every request, including postbacks.
            BindSearchControl();

            if (!IsPostBack)
            {
                hfModuleID.Value = ModuleID.ToString();
                // BindGridView prefers Session["ListResult"], so a condition list left over from
                // an earlier visit is dropped when the dropdown already has a query selected.
                if (!string.IsNullOrEmpty(drpAllSearch.SelectedValue))
                {
                    Session["ListResult"] = null;
                }
                // btnAdvancedSearch_Click reads this value to reselect the dropdown. While it is
                // null, that handler clears the selection.
                SearchSelectedValue = null;

                AuthorizationReview((int)ConstantEnum.UserControl.ResourceMoveList);

                InitMuti();

                // Only users with the DataEdit right on this module see the transfer buttons.
                // gvResourceAlloc_RowDataBound copies this visibility to each row's checkbox, so
                // this must be set before BindGridView runs.
                btnReAlloc.Visible = Authorization.Validate(UserInfo.USER_ID, (int)ConstantEnum.UserControl.ResourceMoveList, (int)ConstantEnum.Operate.DataEdit);
                btnReAlloc_Up.Visible = btnReAlloc.Visible;
                // The client check gets the grid's client ID and a localized warning. A false
                // return from onclick cancels the postback when nothing is ticked.
                btnReAlloc.Attributes["onclick"] = "return CheckSelected('" + gvResourceAlloc.ClientID + "','" + GetMutillanguageForScript("COMMON_Message_Select_Warn") + "')";
                btnReAlloc_Up.Attributes["onclick"] = "return CheckSelected('" + gvResourceAlloc.ClientID + "','" + GetMutillanguageForScript("COMMON_Message_Select_Warn") + "')";

                gvResourceAlloc.PageSize = UIHelper.DefaultPageSize;

                BindGridView(1);
            }
            // Handlers are attached on every request, outside the IsPostBack block, because wiring
            // made in code is not kept across postbacks and the events would not fire without it.
            btnAdvancedSearch.Click += new EventHandler(btnAdvancedSearch_Click);
            drpAllSearch.SelectedIndexChanged += new EventHandler(drpAllSearch_SelectedIndexChanged);
            btnAdvancedSearch.Visible = RegisterClientBll.CheckProductVerFunction((int)ConstantEnum.UserControl.AdvancedSearch);

        }

        private void BindDrpSearch()
        {
            base.BindDrpSearch(ModuleID, drpAllSearch);
        }

        private void BindSearchControl()
        {
            // A converted value of 0 means no saved query is selected, and the search control is
            // left as it is.
            int userqueryID = Method.FixToInt(drpAllSearch.SelectedValue);

            if (userqueryID.Equals(0))
            {
                return;
            }

            UserQuery uq = new UserQueryBL().GetUserQuery(userqueryID, ModuleID, false);

            if (uq != null)
            {
                // The loaded query is stamped with the current user's employee number before its
                // input table is generated.
                uq.EMP_NO = UserInfo.EMP_EMP_NO;
                GeneralSearchControl1.GenerateTable(uq);
            }
        }

        private void drpAllSearch_SelectedIndexChanged(object sender, EventArgs e)
        {
            BindSearchControl();
            // The dropdown is the sender here, so btSearch_Click drops Session["ListResult"] and
            // searches page 1 with the newly chosen query.
            btSearch_Click(sender, e);
        }

        private void btnAdvancedSearch_Click(object sender, EventArgs e)
        {
            BindDrpSearch();
            if (SearchSelectedValue != null)
            {
                // FindByValue returns null when the value is not in the rebuilt list. IndexOf then
                // gives -1, and setting SelectedIndex to -1 clears the selection.
                drpAllSearch.SelectedIndex = drpAllSearch.Items.IndexOf(drpAllSearch.Items.FindByValue(SearchSelectedValue));
            }
            else
            {
                drpAllSearch.ClearSelection();
            }
            BindSearchControl();
            // Passing this button as sender makes btSearch_Click keep Session["ListResult"].
            btSearch_Click(sender, e);
            // With no query selected after the search, the generated search fields are removed.
            if (string.IsNullOrEmpty(drpAllSearch.SelectedValue))
            {
                GeneralSearchControl1.Controls.Clear();
            }
        }

        /// <summary>
        /// 初始化多语言代码
        /// </summary>
        private void InitMuti()
        {
            // The indexes 2 to 6 must match the column order in the grid markup. Reordering
            // columns there would put these headers on the wrong columns.
            gvResourceAlloc.Columns[2].HeaderText = GetMutillanguage("CustomerResource_CustName");
            gvResourceAlloc.Columns[3].HeaderText = GetMutillanguage("CustomerResource_Contact");
            gvResourceAlloc.Columns[4].HeaderText = GetMutillanguage("CustomerResource_ContactTel");
            gvResourceAlloc.Columns[5].HeaderText = GetMutillanguage("CustomerResource_RelationMgr");
            gvResourceAlloc.Columns[6].HeaderText = GetMutillanguage("CustomerResource_RelationMgrDept");
        }

        /// <summary>
        /// 绑定GridView
        /// </summary>
        /// <param name="pageIndex">页面序号</param>
        private void BindGridView(int pageIndex)
        {
            int recordCount = 0;
            int userqueryID = Method.FixToInt(drpAllSearch.SelectedValue);
            int pageSize = PageBase.DefaultPageSize >Method.max_allocklist?Method.max_allocklist:UIHelper.DefaultPageSize;

           
            UserQuery uq = new UserQuery();

            // A condition list in Session["ListResult"] takes priority over the one from
            // GeneralSearchControl1.
            if (Session["ListResult"] != null)
                uq.ListUserQueryDetail = Session["ListResult"] as List<UserQueryDetail>;
            else
                uq.ListUserQueryDetail = GeneralSearchControl1.ListResult;
            this.custbll.GetResourceAllocCondition(uq, ModuleID);
            // BindCondition reads uq's where and join strings after the call above and may set
            // ViewState["isallview"] and the join keys. That is why the ViewState reads below come
            // after it.
            string strWhere = BindCondition(uq);
            string sortString = "";
            if (ViewState["sortStr"] != null)
            {
                sortString = ViewState["sortStr"].ToString();
            }
            string sortjoinstr = "";
            if (ViewState["sortjoinstr"] != null)
            {
                sortjoinstr = ViewState["sortjoinstr"].ToString();
            }
            int isallview = 0;
            if (ViewState["isallview"] != null)
            {
                isallview = Convert.ToInt32(ViewState["isallview"]);
            }
            string strjoincount = "";
            if (ViewState["sortjoinstr_count"] != null)
            {
                strjoincount = ViewState["sortjoinstr_count"].ToString();
            }
            DataTable dt = new DataTable();
            // Only a non-empty condition list triggers a query. Otherwise dt stays an empty table
            // with no columns, recordCount stays 0, and the grid binds nothing.
            if (uq.ListUserQueryDetail != null && uq.ListUserQueryDetail.Count > 0)
            {
                // On a failed length check the method returns before rebinding, so the grid,
                // DataSource and pager keep their previous values.
                if (!ConditionLengthIsValid(strWhere))
                {
                    return;
                }
                dt = custbll.Get_ResourseMove_List(pageSize, pageIndex, ref recordCount, strWhere, sortjoinstr, sortString, isallview, UserInfo.EMP_EMP_NO, strjoincount);
            }
            else
            {
                GeneralSearchControl1.Controls.Clear();
            }
            DataSource = dt;

            gvResourceAlloc.DataSource = dt;
            ViewState["recordCount"] = recordCount;
            gvResourceAlloc.DataBind();
            // Recomputed from the freshly bound grid's chbSelect boxes, so it must follow
            // DataBind.
            btnReAlloc.Enabled = UIHelper.CtrlDeleteBtnEnable(this.gvResourceAlloc, "chbSelect");
            btnReAlloc_Up.Enabled = btnReAlloc.Enabled;
            // The pager size is capped at Method.max_allocklist when the default page size exceeds
            // it. The query uses the same capped size; the grid is not given this cap.
            pager.PageSize = pageSize;
            pager.CurrentPageIndex = pageIndex;
            pager.RecordCount = recordCount;
            // The localized format receives the record count as {0} and the page count as {1}.
            pager.CustomInfoText = String.Format(GetMutillanguage("COMMON_GridView_Paging_Text"), pager.RecordCount, pager.PageCount);
        }

        private string BindCondition(UserQuery uq)
        {
            // Users without the ShowCustAll query right get isallview 3, which BindGridView passes
            // on to Get_ResourseMove_List. Nothing shown here sets the value back for users who
            // have the right.
            if (!Authorization.Validate(UserInfo.USER_ID, (int)ConstantEnum.UserControl.ShowCustAll, (int)ConstantEnum.Operate.DataQuery))
            {
                ViewState["isallview"] = 3;
            }
            string userlanguage = System.Threading.Thread.CurrentThread.CurrentCulture.LCID.ToString();
            StringBuilder sbWhere = new StringBuilder();
            // A cached clause is reused when paging and sorting. btSearch_Click removes "strWhere"
            // to force a rebuild from the query.
            if (ViewState["strWhere"] != null)
            {
                sbWhere.Append(ViewState["strWhere"].ToString());
            }
            else
            {
                if (uq != null && !string.IsNullOrEmpty(uq.UQ_WhereString))
                {
                    if (!string.IsNullOrEmpty(uq.UQ_JoinString))
                    {
                        // With no join yet, the query's join is used. Otherwise it is appended
                        // unless the string already holds "LEFT JOIN EMPLOYEE". Example: after a
                        // sort on CUS_NM_LINE the query join is appended to the CUST join, but
                        // after a sort on EMPNAME it is not.
                        if (ViewState["sortjoinstr"] == null || ViewState["sortjoinstr"].ToString().Trim().Length == 0)
                        {
                            ViewState["sortjoinstr"] = uq.UQ_JoinString;
                        }
                        else
                        {
                            if (ViewState["sortjoinstr"].ToString().IndexOf(GetSortjoinTable("EMPNAME")) == -1)
                            {
                                ViewState["sortjoinstr"] = ViewState["sortjoinstr"].ToString() + " " + uq.UQ_JoinString;
                            }
                        }
                    }
                    sbWhere.Append(uq.UQ_WhereString);
                }
                if (ViewState["sortjoinstr"] != null)
                {
                    // The count query gets the same join text as the list query.
                    ViewState["sortjoinstr_count"] = ViewState["sortjoinstr"].ToString();
                }
                ViewState["strWhere"] = sbWhere.ToString();

            }
            return sbWhere.ToString();
        }

        /// <summary>
        /// 检索按钮点击后事件对象
        /// </summary>
        protected void btSearch_Click(object sender, EventArgs e)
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
            bool isRemove = true;
            if (sender is System.Web.UI.WebControls.Button)
            {
                // Only a KYButton with ID btnAdvancedSearch keeps the session conditions. Any
                // other sender, or a Button that is not a KYButton, sets isRemove and clears them.
                KYButton btn = sender as KYButton;
                if (btn != null && btn.ID == "btnAdvancedSearch")
                {
                    isRemove = false;
                }
            }
            if (isRemove)
            {
                this.Session.Remove("ListResult");
            }
            // A new search drops the cached WHERE and the sort state. hfIsSearch = "1" tells the
            // paging, sorting and name-link handlers to skip BindSearchControl.
            ViewState["currentUser"] = null;
            ViewState.Remove("strWhere");
            ResetSort();
            hfIsSearch.Value = "1";
            BindGridView(1);
            Txt_justly.Text = "";
        }

        /// <summary>
        /// 资源移转按钮点击后事件对象
        /// </summary>
        protected void btnReAlloc_Click(object sender, EventArgs e)
        {
            string strEmpNos = string.Empty;
            string strCKeys = string.Empty;

            foreach (GridViewRow gvr in gvResourceAlloc.Rows)
            {
                CheckBox chb = gvr.FindControl("chbSelect") as CheckBox;
                Label lblEmpID = gvr.FindControl("lblEmpID") as Label;
                Label lblCustKey = gvr.FindControl("lblCustKey") as Label;
                // Only ticked and enabled rows count, so rows disabled in
                // gvResourceAlloc_RowDataBound are never sent. Apostrophes are doubled so the
                // values fit inside the quoted literals of the DataTable.Select filter.
                if (chb != null && lblEmpID != null && chb.Checked && chb.Enabled)
                {
                    strEmpNos = strEmpNos + " (CER_EMP_NO = '" + lblEmpID.Text.Trim().Replace("'", "''") + "' and CUST_KEY = '" + lblCustKey.Text.Trim().Replace("'", "''") + "') or ";
                    strCKeys = strCKeys + " CUST_KEY = '" + lblCustKey.Text.Trim().Replace("'", "''") + "' or ";
                }

            }


            if (!string.IsNullOrEmpty(strEmpNos))
            {

                // Strips the trailing "or". Example: " CUST_KEY = 'K1' or " trims to "CUST_KEY =
                // 'K1' or", where "or" sits at length-2, so the substring gives "CUST_KEY = 'K1'
                // ".
                strEmpNos = strEmpNos.Trim().LastIndexOf("or") == strEmpNos.Trim().Length - 2 ? strEmpNos.Trim().Substring(0, strEmpNos.Trim().Length - 2) : strEmpNos.Trim();
                strCKeys = strCKeys.Trim().LastIndexOf("or") == strCKeys.Trim().Length - 2 ? strCKeys.Trim().Substring(0, strCKeys.Trim().Length - 2) : strCKeys.Trim();


                DataTable dt = DataSource;
                DataRow[] drs = null;
                if (dt != null)
                {
                    // Each checked row adds one clause to both lists. Example: with rows (E1,K1)
                    // and (E2,K2) selected, the filter is "((CER_EMP_NO='E1' and CUST_KEY='K1') or
                    // (CER_EMP_NO='E2' and CUST_KEY='K2')) and (CUST_KEY='K1' or CUST_KEY='K2')".
                    // It matches only the selected pairs.
                    drs = dt.Select("(" + strEmpNos + ")and (" + strCKeys + ")");
                }
                if (drs != null)
                {
                   // Copy followed by Clear keeps the schema with no rows. Each matched row is
                   // then re-added by value.
                   DataTable dtClone = dt.Copy();
                   dtClone.Rows.Clear();
                   foreach (DataRow dataRow in drs)
                   {
                        dtClone.Rows.Add(dataRow.ItemArray);
                    }
                   string sortString = "";
                   if (ViewState["sortStr"] != null)
                   {
                       sortString = ViewState["sortStr"].ToString();
                   }
                   // The activity and maintenance dates always end the sort as tie-breakers after
                   // any column sort the user chose.
                   if (string.IsNullOrEmpty(sortString.Trim()))
                   {
                       sortString = "CUS_LST_ACTIVITY_DT DESC, CER_LST_MAINT_DT DESC ";
                   }
                   else
                   {
                       sortString += ",CUS_LST_ACTIVITY_DT DESC, CER_LST_MAINT_DT DESC ";
                   }
                    // Maps SQL aliases to the table's column names. Example: "emp.EMP_NAME DESC "
                    // becomes "EMPNAME DESC ,CUS_LST_ACTIVITY_DT DESC, CER_LST_MAINT_DT DESC ".
                    sortString=sortString.Replace("d.","").Replace("emp.EMP_NAME","EMPNAME").Replace("DPT.DEPT_NAME", "EMP_DEPT_NAME");
                    dtClone.DefaultView.Sort = sortString;
                    // DataView.Table returns the same underlying table, so the stored rows keep
                    // their insertion order. The sort lives on its DefaultView, and readers must
                    // go through that view to see it.
                    dtClone = dtClone.DefaultView.Table;
                    Session["SelectCustDT"] = dtClone;
                   Response.Redirect("ResetResourceInfo.aspx?op=2");
                }

            }
            else
            {
                // Runs when no row was ticked, sending script that sets window.returnValue to
                // false.
                ExecuteClientFunction("window.returnValue = false;");
            }

        }

       

        /// <summary>
        /// 检索结果表的RowDataBound事件对象
        /// </summary>
        protected void gvResourceAlloc_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                CheckBox chb = e.Row.FindControl("chbSelect") as CheckBox;
                LinkButton lbtnCustName = e.Row.FindControl("lbtnCustName") as LinkButton;
                Label lblCustKey = e.Row.FindControl("lblCustKey") as Label;
                Label lblEmpID = e.Row.FindControl("lblEmpID") as Label;
                // Checkboxes are usable only by users who can see the transfer button.
                chb.Enabled = btnReAlloc.Visible;
                // The customer name opens a 928 by 712 view-only dialog for the row's customer
                // key.
                ShowModalDialog2(lbtnCustName, "CustomerResource_CustomerInfo", "CustomerResource/EditCustInfo.aspx?op=view&custkey=" + lblCustKey.Text, 928, 712, true);

            }
        }

        /// <summary>
        /// 重置分页
        /// </summary>
        protected void pager_PageChanged(Object src, ValraLix.PageChangedEventArgs e)
        {
            // Rebuilds the search control from the dropdown when no explicit search has run on
            // this page.
            if (hfIsSearch.Value != "1")
                BindSearchControl();
            // The index is set before binding. The cached WHERE in ViewState keeps the same filter
            // across pages.
            pager.CurrentPageIndex = e.NewPageIndex;
            BindGridView(pager.CurrentPageIndex);
        }

        protected void lbtnCustName_Click(object sender, EventArgs e)
        {
            if (hfIsSearch.Value != "1")
                BindSearchControl();
            // Clicking a customer name rebinds from page 1 with the current filter and sort.
            BindGridView(1);
        }
        /// <summary>
        /// 表头列排序事件对象
        /// </summary>
        protected void gvResourceAlloc_Sorting(object sender, GridViewSortEventArgs e)
        {
            // Unbolds the previous sort column's header and bolds the new one.
            foreach (DataControlField dcf in gvResourceAlloc.Columns)
            {
                if (dcf.SortExpression == hfSortField.Value)
                    dcf.HeaderStyle.Font.Bold = false;
                if (dcf.SortExpression == e.SortExpression)
                    dcf.HeaderStyle.Font.Bold = true;

            }
            // A repeat click on the same column toggles "0" (ascending) and "1" (descending). A
            // new column starts ascending.
            if (hfSortField.Value == e.SortExpression)
                hfSortDirection.Value = hfSortDirection.Value == "0" ? "1" : "0";
            else
            {
                hfSortField.Value = e.SortExpression;
                hfSortDirection.Value = "0";
            }
            //排序枚举
            string direction = "";
            if (hfSortDirection.Value == "1")
            {
                direction = " DESC ";
            }
            string sortColumn = GetSortColunm(hfSortField.Value);
            // Example: a second click on CCM_NAME gives "d.CCM_NAME DESC ". An expression not
            // known to GetSortColunm gives an empty string, which means no column sort.
            string sortexpression = string.IsNullOrEmpty(sortColumn) ? "" : sortColumn + direction;
            ViewState["sortStr"] = sortexpression;

            string sortjoinstr = GetSortjoinstr(hfSortField.Value);
            string sortjointable = GetSortjoinTable(hfSortField.Value);
            if (ViewState["sortjoinstr"] == null || ViewState["sortjoinstr"].ToString().Trim().Length == 0)
            {
                ViewState["sortjoinstr"] = sortjoinstr;
            }
            else if (ViewState["sortjoinstr"].ToString().IndexOf(sortjointable + " ") == -1)
            {
                ViewState["sortjoinstr"] = ViewState["sortjoinstr"].ToString() + " " + sortjoinstr;
            }
            if (hfIsSearch.Value != "1")
                BindSearchControl();
            // A sort change always returns to page 1.
            BindGridView(1);
        }

        private void ResetSort()
        {
            // Only the first header with the old sort expression is unbolded.
            foreach (DataControlField dcf in gvResourceAlloc.Columns)
            {
                if (dcf.SortExpression == hfSortField.Value)
                {
                    dcf.HeaderStyle.Font.Bold = false;
                    break;
                }
            }


            hfSortField.Value = "";
            hfSortDirection.Value = "0";
            ViewState["sortStr"] = "";
            // Set to "" instead of removed. BindCondition treats an empty join the same as a
            // missing one.
            ViewState["sortjoinstr"] = "";
            ViewState.Remove("sortjoinstr_count");

        }

        /// <summary>
        /// 返回排序子表
        /// </summary>
        private string GetSortjoinstr(string val)
        {
            string result = string.Empty;

            // Matching is case-insensitive. CCM_NAME and CCM_TEL share one join aliased d, and
            // EMPNAME and EMP_DEPT_NAME share one join that expects an alias rel in the
            // surrounding query.
            switch (val.Trim().ToUpper())
            {
                case "CUS_NM_LINE":
                    result = " LEFT JOIN CUST ON CER_CUST_KEY= CUST_KEY ";
                    break;
                case "CCM_NAME":
                    result = " LEFT JOIN CUST_CONTACTMAN d ON CER_CUST_KEY = d.CCM_CUST_KEY AND d.CCM_CHIEFLY_FG=1 ";
                    break;
                case "CCM_TEL":
                    result = " LEFT JOIN CUST_CONTACTMAN d ON CER_CUST_KEY = d.CCM_CUST_KEY AND d.CCM_CHIEFLY_FG=1 ";
                    break;
                case "EMPNAME":
                    result = " LEFT JOIN EMPLOYEE emp ON emp.EMP_EMP_NO = rel.CER_EMP_NO LEFT JOIN DEPT DPT ON DPT.DEPT_ID = emp.EMP_DEPT_NO ";
                    break;
                case "EMP_DEPT_NAME":
                    result = " LEFT JOIN EMPLOYEE emp ON emp.EMP_EMP_NO = rel.CER_EMP_NO LEFT JOIN DEPT DPT ON DPT.DEPT_ID = emp.EMP_DEPT_NO ";
                    break;
                default:
                    break;
            }

            return result;

        }

        private string GetSortjoinTable(string val)
        {
            string result = string.Empty;

            // Returns the marker that GetSortjoinstr's callers search for, so a join already
            // present is not added twice.
            switch (val.Trim().ToUpper())
            {
                case "CUS_NM_LINE":
                    result = "LEFT JOIN CUST";
                    break;
                case "CCM_NAME":
                    result = "LEFT JOIN CUST_CONTACTMAN";
                    break;
                case "CCM_TEL":
                    result = "LEFT JOIN CUST_CONTACTMAN";
                    break;
                case "EMPNAME":
                    result = "LEFT JOIN EMPLOYEE";
                    break;
                case "EMP_DEPT_NAME":
                    result = "LEFT JOIN DEPT";
                    break;
                default:
                    break;
            }
            return result;
        }

        /// <summary>
        /// 返回排序字段
        /// </summary>
        private string GetSortColunm(string val)
        {
            string result = string.Empty;

            switch (val.Trim().ToUpper())
            {
                case "CUS_NM_LINE":
                    result = "CUS_NM_LINE";
                    break;
                case "CCM_NAME":
                    result = "d.CCM_NAME";
                    break;
                case "CCM_TEL":
                    result = "d.CCM_TEL";
                    break;
                case "EMPNAME":
                    result = "emp.EMP_NAME";
                    break;
                case "EMP_DEPT_NAME":
                    result = "DPT.DEPT_NAME";
                    break;
                default:
                    // Any other value passes through only when it equals some grid column's
                    // SortExpression exactly. Everything else yields an empty string.
                    result = IsGridSortExpression(val) ? val : string.Empty;
                    break;
            }
            return result;
        }

        private bool IsGridSortExpression(string val)
        {
            // Null or empty never matches, even though some columns may have an empty
            // SortExpression.
            if (string.IsNullOrEmpty(val))
            {
                return false;
            }
            foreach (DataControlField dcf in gvResourceAlloc.Columns)
            {
                if (!string.IsNullOrEmpty(dcf.SortExpression) && dcf.SortExpression == val)
                {
                    return true;
                }
            }
            return false;
        }

        #endregion

}
