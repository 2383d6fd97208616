/*
 * Runs an employee search popup in single or multi selection mode. The first load clears the
 * previous result in Session, sets which columns and buttons show for the SearchType value,
 * localizes the headers and binds page 1. BindGrid builds a SQL WHERE fragment from the inputs and
 * caches it in ViewState["strWhere"], so paging and sorting reuse the criteria of the last search.
 * Filters and sorts that need other tables add LEFT JOIN text to ViewState["sortjoinstr"]. In
 * single mode a row's name link returns the pick on the client; in multi mode OK stores the
 * checked employees in Session["SearchEmp"] and closes the window.
 */
using System;
using System.Data;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Lorrolio.CRMS.BLL.SystemSetting;
using Lorrolio.CRMS.Common;
using System.Text;
using Lorrolio.CRMS.Entities.SystemSetting;
using Lorrolio.CRMS.Common.Controls;

/// <summary>
/// 検索社員用画面
/// </summary>
public partial class SystemSetting_SelectEmployee_sub : PageBase
{
    /// <summary>
    /// Business object that supplies the paged employee list in BindGrid and the full employee
    /// model for each checked row in btnOK_Click.
    /// </summary>
    EmployeeBL employee = new EmployeeBL();

    /// <summary>
    /// ページ読み込み
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Page_Load(object sender, EventArgs e)
    {
        Response.Expires = -1;
        if (Page.IsPostBack == false)
        {
            // Removing the key on first load keeps a selection from an earlier opening of this
            // popup from being read back as the current one.
            Session.Remove("SearchEmp");
            // The comparison is lower-cased, so "Single" and "SINGLE" also match. In single mode
            // the checkbox column and OK/Close are hidden and the pick is made through the name
            // link that gvEmployee_RowDataBound wires up. A SearchType other than single or multi
            // leaves the column and button visibility as declared in the markup.
            if (Request.QueryString["SearchType"].ToLower() == "single")  //一人選ぶの場合
            {
                this.gvEmployee.Columns[0].Visible = false;   // 「選択」項目表示しない    
                this.gvEmployee.Columns[2].Visible = false;   // 「所属名」項目表示しない
                this.gvEmployee.Columns[3].Visible = true;    // 「社員名」項目表示する
                this.btnOK.Visible = false;
                this.btnClose.Visible = false;
            }
            if (Request.QueryString["SearchType"].ToLower() == "multi")   //複数選ぶの場合
            {
                this.gvEmployee.Columns[0].Visible = true;   // 「選択」項目表示する    
                this.gvEmployee.Columns[2].Visible = true;   // 「所属名」項目表示する
                this.gvEmployee.Columns[3].Visible = false;   // 「社員名」項目表示しない
                this.btnOK.Visible = true;
                this.btnClose.Visible = true;
            }

            this.InitMutilLanguage();
            this.BindGrid(1);
            // The client CheckSelected gets the grid's client ID and a localized warning. Because
            // onclick returns its result, a false result stops the postback.
            this.btnOK.Attributes["onclick"] = "return CheckSelected('" + this.gvEmployee.ClientID + "','"
                                            + GetMutillanguageForScript("COMMON_Message_Select_Warn") + "')";
        }
        // This runs on every request, postbacks included. Page_Load runs before click handlers, so
        // the department is cleared before btSearch_Click builds the conditions; btSearch_Click
        // then empties Txt_justly after binding.
        if (this.Txt_justly.Text == "c")
        {
            this.ddlDept.ClearDepartment();
        }
    }

    #region 初始化标签
    /// <summary>
    /// ページング多言語名前の獲得
    /// </summary>
    private void InitMutilLanguage()
    {
        // グリッド区切り　名前
        this.gvEmployee.Columns[2].HeaderText = GetMutillanguage("SystemSetting_EmpName");
        // グリッド区切り　名前
        this.gvEmployee.Columns[3].HeaderText = GetMutillanguage("SystemSetting_EmpName");
        // Columns 2 and 3 both get the employee-name header because only one of them is visible,
        // depending on the mode. The indexes here must match the column order in the markup.
        this.gvEmployee.Columns[4].HeaderText = GetMutillanguage("SystemSetting_UserID");
        this.gvEmployee.Columns[5].HeaderText = GetMutillanguage("SystemSetting_Dept");
        this.gvEmployee.Columns[6].HeaderText = GetMutillanguage("SystemSetting_Post");
        this.gvEmployee.Columns[7].HeaderText = GetMutillanguage("SystemSetting_Mobile");
        this.gvEmployee.Columns[8].HeaderText = GetMutillanguage("SystemSetting_Ext");
        this.gvEmployee.Columns[9].HeaderText = GetMutillanguage("SystemSetting_UserGroup");
        this.gvEmployee.Columns[10].HeaderText = GetMutillanguage("SystemSetting_Status");
        this.gvEmployee.Columns[11].HeaderText = GetMutillanguage("SystemSetting_AuthSetting");

        // 状態
        UIHelper.BindCodesToDdl(this.ddlStatus, "USER_STATE_CD", true);
        // 職位
        UIHelper.BindCodesToDdl(this.ddlPost, "EMP_JOB_CD", true);
        // ユーザーグループ
        UIHelper.BindGroupToDdl(this.ddlGroup, true);
    }
    #endregion

    #region 检索方法
    /// <summary>
    /// 保存件數一覧
    /// </summary>
    /// <param name="pageIndex"> ページ数 </param>
    private void BindGrid(int pageIndex)
    {
        // Filled by GetEmployeeList through ref with the total number of matching records, which
        // drives the pager and whether OK is enabled.
        int outRecordCount = 0;      // 検索結果件数
        string sortstr = "";
        if (this.ViewState["sortStr"] != null)
        {
            sortstr = this.ViewState["sortStr"].ToString();
        }

        StringBuilder sbCondition = new StringBuilder();
        // A cached fragment means this is a page change or a sort after a search, so the stored
        // criteria are used even if the inputs were edited since. btSearch_Click removes the key
        // so the fragment is rebuilt from the current inputs.
        if (this.ViewState["strWhere"] != null)
        {
            sbCondition.Append(this.ViewState["strWhere"].ToString());
        }
        else
        {
            // With a RetureVisit value, the list is limited to employees whose user has a
            // USER_CONTROL row for that program with '1' as the fourth character of UC_CNTL,
            // excluding the EMP000000 key, with EMP_DEL_FG 0 and a non-zero status.
            if (!string.IsNullOrEmpty(Request.QueryString["RetureVisit"]))
            {
                sbCondition.Append(" AND EMP_EMP_NO IN(SELECT USER_EMP_KEY FROM  USERS b INNER JOIN USER_CONTROL c on c.uc_user_id=b.USER_ID where substring(UC_CNTL,4,1)='1' and UC_PROG='" + this.FilterSql(Request["RetureVisit"].ToString()) + "' AND  USER_EMP_KEY<>N'EMP000000') AND EMP_DEL_FG = 0 AND EMP_STATUS_CD<>0");
            }
            // 検索の条件
            sbCondition.Append(string.IsNullOrEmpty(this.txtEmpName.Text.Trim()) ? " " : " AND E.EMP_NAME LIKE N'%" + this.FilterSql(this.txtEmpName.Text) + "%'");
            // Conditions on alias U need the USERS join. The join is appended only when the "LEFT
            // JOIN USERS" marker from GetSortjoinTable is not already in sortjoinstr, so repeated
            // filters do not add it twice.
            if (this.txtLogName.Text.Trim().Length > 0)
            {
                sbCondition.Append(" AND U.USER_ID LIKE N'%" + this.FilterSql(this.txtLogName.Text) + "%'");
                if (this.ViewState["sortjoinstr"] == null || this.ViewState["sortjoinstr"].ToString().Trim().Length == 0)
                {
                    this.ViewState["sortjoinstr"] = this.GetSortjoinstr("USER_ID");
                }
                else if (this.ViewState["sortjoinstr"].ToString().IndexOf(this.GetSortjoinTable("USER_ID")) == -1)
                {
                    this.ViewState["sortjoinstr"] = this.ViewState["sortjoinstr"].ToString() + " " + this.GetSortjoinstr("USER_ID");
                }
            }
            if (this.ddlStatus.SelectedValue.Trim().Length > 0)
            {
                sbCondition.Append(" AND U.USER_STATE_CD = " + this.ddlStatus.SelectedValue);
                if (this.ViewState["sortjoinstr"] == null || this.ViewState["sortjoinstr"].ToString().Trim().Length == 0)
                {
                    this.ViewState["sortjoinstr"] = this.GetSortjoinstr("USER_ID");
                }
                else if (this.ViewState["sortjoinstr"].ToString().IndexOf(this.GetSortjoinTable("USER_ID")) == -1)
                {
                    this.ViewState["sortjoinstr"] = this.ViewState["sortjoinstr"].ToString() + " " + this.GetSortjoinstr("USER_ID");
                }
            }
            
            // A deptID of 0 means no department is chosen, so no department filter is added.
            // EMP_DEPT_NO is on alias E and needs no extra join.
            if (this.ddlDept.deptID != 0)
            {
                sbCondition.Append(" AND E.EMP_DEPT_NO = " + this.ddlDept.deptID.ToString());
            }

            sbCondition.Append(string.IsNullOrEmpty(this.ddlGroup.SelectedValue.Trim()) ? " " : " AND U.USER_GRP_ID = " + this.ddlGroup.SelectedValue);
            if (this.ddlGroup.SelectedValue.Trim().Length > 0)
            {
                sbCondition.Append(" AND U.USER_GRP_ID = " + this.ddlGroup.SelectedValue);
                if (this.ViewState["sortjoinstr"] == null || this.ViewState["sortjoinstr"].ToString().Trim().Length == 0)
                {
                    this.ViewState["sortjoinstr"] = this.GetSortjoinstr("USER_ID");
                }
                else if (this.ViewState["sortjoinstr"].ToString().IndexOf(this.GetSortjoinTable("USER_ID")) == -1)
                {
                    this.ViewState["sortjoinstr"] = this.ViewState["sortjoinstr"].ToString() + " " + this.GetSortjoinstr("USER_ID");
                }
            }
            sbCondition.Append(string.IsNullOrEmpty(this.ddlPost.SelectedValue.Trim()) ? " " : " AND E.EMP_JOB_CD = " + this.ddlPost.SelectedValue);
            sbCondition.Append(string.IsNullOrEmpty(this.txtMobile.Text.Trim()) ? " " : " AND E.EMP_MOBILE_PHONE_NO LIKE N'%" + this.FilterSql(this.txtMobile.Text) + "%'");
            sbCondition.Append(string.IsNullOrEmpty(this.txtExt.Text.Trim()) ? " " : " AND E.EMP_PHONE_EXT LIKE N'%" + this.FilterSql(this.txtExt.Text) + "%'");
            // Takes a snapshot of the joins that the filters need at the time the conditions are
            // built. Sorting later appends only to sortjoinstr, so this copy keeps only the filter
            // joins and is passed to GetEmployeeList as its own argument.
            if (this.ViewState["sortjoinstr"] != null)
            {
                this.ViewState["sortjoinstr_count"] = this.ViewState["sortjoinstr"].ToString();
            }
            // The fragment is cached only when it has been rebuilt, so later pages and sorts reuse
            // exactly this text.
            this.ViewState["strWhere"] = sbCondition.ToString();
        }

        string sortjoinstr = "";
        if (this.ViewState["sortjoinstr"] != null)
        {
            // getPartStr is applied to both join strings, and the result is written back to
            // ViewState. This guarantees the USERS join exists whenever a join that uses alias U
            // is present.
            this.ViewState["sortjoinstr"] = this.getPartStr(this.ViewState["sortjoinstr"].ToString());
            sortjoinstr = this.ViewState["sortjoinstr"].ToString();
        }

        string sortjoinstr_count = "";
        if (this.ViewState["sortjoinstr_count"] != null)
        {

            this.ViewState["sortjoinstr_count"] = this.getPartStr(this.ViewState["sortjoinstr_count"].ToString());

            sortjoinstr_count = this.ViewState["sortjoinstr_count"].ToString();
        }

        // Asks for page pageIndex of PageBase.DefaultPageSize rows, with the cached conditions,
        // the join text, the sort text and the count-only joins.
        DataTable dt = this.employee.GetEmployeeList(PageBase.DefaultPageSize, pageIndex, ref outRecordCount, sbCondition.ToString(), sortjoinstr, sortstr, sortjoinstr_count);
        // 多言語化
        this.GetMutillanguageDataTable(dt, "JOB_DESCR", "STATE_DESCR");
        // OK is disabled when nothing matched, so an empty result cannot be confirmed.
        if (outRecordCount == 0)
        {
            this.btnOK.Enabled = false;
        }
        else
        {
            this.btnOK.Enabled = true;
        }
        DataView dv = dt.DefaultView;
        this.gvEmployee.DataSource = dv;
        this.gvEmployee.DataBind();
            //页面赋值
        this.pageUser.PageSize = PageBase.DefaultPageSize;
        this.pageUser.CurrentPageIndex = pageIndex;
        this.pageUser.RecordCount = outRecordCount;
        // The localized paging text is formatted with the record count as {0} and the page count
        // as {1}.
        this.pageUser.CustomInfoText = string.Format(GetMutillanguage("COMMON_GridView_Paging_Text"), pageUser.RecordCount, pageUser.PageCount);
    }
    #endregion

    #region ページング方法
    /// <summary>
    /// ページング
    /// </summary>
    /// <param name="src"></param>
    /// <param name="e"></param>
    protected void pageUser_PageChanged(object src, ValraLix.PageChangedEventArgs e)
    {
        // The new index is rebound against the cached strWhere and sort, so changing page keeps
        // the criteria of the last search.
        this.pageUser.CurrentPageIndex = e.NewPageIndex;
        this.BindGrid(this.pageUser.CurrentPageIndex);
    }
    #endregion

    #region OK 之后数据处理
    /// <summary>
    /// OKを押して、画面閉じる前、データは事前処理
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnOK_Click(object sender, EventArgs e)
    {
        // Only rows of the page now shown are read, so checks made on other pages are not kept.
        // Rows are keyed by employee number, and ContainsKey stops a repeated number from making
        // Hashtable.Add throw.
        Hashtable ht = new Hashtable();
        foreach (GridViewRow row in gvEmployee.Rows)
        {
            CheckBox chkSelect = (CheckBox)row.FindControl("ckbSelect");
            HiddenField hfEmpNo = (HiddenField)row.FindControl("hfEmpNo");
            if (chkSelect.Checked)
            {
                string empID = hfEmpNo.Value;
                EMPLOYEE entEmployee = new EMPLOYEE();
                entEmployee = this.employee.GetModel(empID);

                if (!ht.ContainsKey(empID))
                {
                    ht.Add(empID, entEmployee);
                }
            }
        }

        // The result goes under the same Session key that the first load clears, and then the
        // client CloseWindow function is called.
        Session["SearchEmp"] = ht;
        this.ExecuteClientFunction("CloseWindow()");
    }
    #endregion

    #region 检索按钮点击事件
    /// <summary>
    /// 検索ボタンをクリック
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btSearch_Click(object sender, EventArgs e)
    {
        // Clears the sort and its joins and removes the cached conditions, so BindGrid rebuilds
        // both from the current inputs on page 1.
        this.ResetSort();
        this.ViewState.Remove("strWhere");
        this.BindGrid(1);
        // Cleared after binding, so Page_Load stops clearing the department on later requests.
        this.Txt_justly.Text = "";
    }
    #endregion

    #region gvEmployee_RowDataBound
    protected void gvEmployee_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            CheckBox ckb = e.Row.FindControl("ckbSelect") as CheckBox;
            LinkButton lbtn = e.Row.FindControl("lbtnEmployeeName") as LinkButton;
            HiddenField hfEmpName = e.Row.FindControl("HiddenField1") as HiddenField;
            HiddenField hfDeptName = e.Row.FindControl("HiddenField2") as HiddenField;
            HiddenField hfUrState = e.Row.FindControl("hfUrState") as HiddenField;
            if (lbtn != null)
            {
                // A state value of "1" disables both the name link and the checkbox, so that
                // employee can be picked in neither mode.
                if (hfUrState.Value.ToString() == "1")
                {
                    lbtn.Enabled = false;
                    ckb.Enabled = false;
                }
            }
            if (lbtn.Enabled)
            {
                // Enabled rows call the client returnVal with the link's CommandArgument, the name
                // and the department. Name and department are passed through
                // JavaScriptStringEncode so they fit inside the single-quoted script arguments.
                lbtn.Attributes.Add("onclick", "returnVal('" + lbtn.CommandArgument.ToString() + "','" + HttpUtility.JavaScriptStringEncode(hfEmpName.Value) + "','" + HttpUtility.JavaScriptStringEncode(hfDeptName.Value) + "')");
            }
        }
    }
    #endregion

    #region 排序
    protected void gvEmployee_Sorting(object sender, GridViewSortEventArgs e)
    {
        //设置表头排序图标
        foreach (DataControlField column in gvEmployee.Columns)
        {
            // Un-bolds the header of the previous sort column and bolds the header of the newly
            // clicked one.
            if (column.SortExpression == hfSortField.Value)
            {
                column.HeaderStyle.Font.Bold = false;
            }

            if (column.SortExpression == e.SortExpression)
            {
                column.HeaderStyle.Font.Bold = true;
            }
        }

        //设置排序标志
        if (hfSortField.Value == e.SortExpression)
        {
            hfSortDirection.Value = hfSortDirection.Value == "0" ? "1" : "0";
        }
        else
        {
            hfSortField.Value = e.SortExpression;
            hfSortDirection.Value = "0";
        }

        //设置排序字符串
        string str_sortDirection = "";
        if (hfSortDirection.Value == "1")
        {
            str_sortDirection = " DESC ";
        }
        string sortStr = this.GetSortColunm(this.hfSortField.Value) + str_sortDirection;
        this.ViewState["sortStr"] = sortStr;

        string sortjoinstr = this.GetSortjoinstr(this.hfSortField.Value);
        string sortjoinTable = this.GetSortjoinTable(this.hfSortField.Value);
        // The sort column's join is appended only if its marker from GetSortjoinTable is missing.
        // For an expression with no known join, both helpers return empty; IndexOf of "" is 0, so
        // nothing is appended.
        if (this.ViewState["sortjoinstr"] == null || this.ViewState["sortjoinstr"].ToString().Trim().Length == 0)
        {
            this.ViewState["sortjoinstr"] = sortjoinstr;
        }
        else if (this.ViewState["sortjoinstr"].ToString().IndexOf(sortjoinTable) == -1)
        {
            this.ViewState["sortjoinstr"] = this.ViewState["sortjoinstr"].ToString() + " " + sortjoinstr;
        }

        // strWhere stays cached, so the sort is applied to the last search's criteria, starting
        // again at page 1.
        this.BindGrid(1);
    }
    #endregion

    #region 重置排序状态
    /// <summary>
    /// 排序状態のリセット
    /// </summary>
    private void ResetSort()
    {
        //重置排序状态
        foreach (DataControlField column in gvEmployee.Columns)
        {
            // Only the column of the current sort is bold, so the loop stops at the first match.
            if (column.SortExpression == hfSortField.Value)
            {
                column.HeaderStyle.Font.Bold = false;
                break;
            }
        }
        this.hfSortField.Value = "";
        this.hfSortDirection.Value = "0";

        // The sort and join strings are set to empty strings, not removed. BindGrid therefore
        // reads them as empty, and the filter code starts a fresh join list. The count snapshot is
        // removed and taken again on the next rebuild.
        this.ViewState["sortStr"] = "";
        this.ViewState["sortjoinstr"] = "";
        this.ViewState.Remove("sortjoinstr_count");
    }
    #endregion

    #region GetSortjoinstr 获取排序关联字符串
    /// <summary>
    /// ソート時に、つけ加えるJOIN文再取得
    /// </summary>
    /// <param name="val"></param>
    /// <returns></returns>
    private string GetSortjoinstr(string val)
    {
        string returnVal = string.Empty;

        // Maps a sort key, trimmed and upper-cased, to the LEFT JOIN that defines the alias
        // GetSortColunm uses (U, DPT, J, G or S). The G and S joins refer to U, and getPartStr
        // supplies the USERS join for them. Unknown keys give an empty string.
        switch (val.Trim().ToUpper())
        {
            case "USER_ID":
                returnVal = " LEFT JOIN USERS U ON E.EMP_EMP_NO = U.USER_EMP_KEY ";
                break;
            case "DEPT_DESCR":
                returnVal = " LEFT JOIN DEPT DPT ON DPT.DEPT_ID = E.EMP_DEPT_NO ";
                break;
            case "JOB_SORT":
                returnVal = " LEFT JOIN  CODE_DESCR J ON E.EMP_JOB_CD = J.CDE_CODE AND J.CDE_INT_TYP_CD = 'EMP_JOB_CD' ";
                break;
            case "UG_GROUP_NAME":
                returnVal = " LEFT JOIN  USER_GROUP G ON U.USER_GRP_ID=G.UG_ID ";
                break;
            case "STATE_SORT":
                returnVal = " LEFT JOIN  CODE_DESCR S ON U.USER_STATE_CD = S.CDE_CODE AND S.CDE_INT_TYP_CD = 'USER_STATE_CD' ";
                break;
            default:
                break;
        }

        return returnVal;
    }
    #endregion

    #region GetSortjoinstr 获取排序关联字符串 getPartStr
    /// <summary>
    /// ソート時に、つけ加えるJOIN文再取得-调整表连接
    /// </summary>
    /// <param name="val"></param>
    /// <returns></returns>
    private string getPartStr(string val)
    {
        string newSortStr = val;
        // The marker texts contain the same double space as the join strings built by
        // GetSortjoinstr. For example, a sort on UG_GROUP_NAME alone yields only the USER_GROUP
        // join, so the USERS join is put in front of it and alias U resolves.
        if (newSortStr.IndexOf("LEFT JOIN  USER_GROUP") != -1
            || newSortStr.IndexOf("LEFT JOIN  CODE_DESCR S") != -1)
        {
            if (newSortStr.IndexOf("LEFT JOIN USERS") == -1)
            {
                newSortStr = " LEFT JOIN USERS U ON E.EMP_EMP_NO = U.USER_EMP_KEY " + newSortStr;
            }
        }
        return newSortStr;
    }
    #endregion

    #region GetSortjoinTable 获取连接表字符串
    /// <summary>
    /// ソック用JOINした表方法
    /// </summary>
    /// <param name="val"></param>
    /// <returns></returns>
    private string GetSortjoinTable(string val)
    {
        string returnVal = string.Empty;

        // Returns the text that is searched for in sortjoinstr to decide whether a join is already
        // there. For USERS and USER_GROUP this is a prefix, so that join is recognized whichever
        // filter or sort added it; for the others it is the whole join text.
        switch (val.Trim().ToUpper())
        {
            case "USER_ID":
                returnVal = "LEFT JOIN USERS";
                break;
            case "DEPT_DESCR":
                returnVal = " LEFT JOIN DEPT DPT ON DPT.DEPT_ID = E.EMP_DEPT_NO ";
                break;
            case "JOB_SORT":
                returnVal = " LEFT JOIN  CODE_DESCR J ON E.EMP_JOB_CD = J.CDE_CODE AND J.CDE_INT_TYP_CD = 'EMP_JOB_CD' ";
                break;
            case "UG_GROUP_NAME":
                returnVal = "LEFT JOIN  USER_GROUP";
                break;
            case "STATE_SORT":
                returnVal = " LEFT JOIN  CODE_DESCR S ON U.USER_STATE_CD = S.CDE_CODE AND S.CDE_INT_TYP_CD = 'USER_STATE_CD' ";
                break;
            default:
                break;
        }

        return returnVal;
    }
    #endregion

    #region GetSortColunm 获取排序栏
    // 返回排序列
    /// <summary>
    /// ソック用対象方法
    /// </summary>
    /// <param name="val"></param>
    /// <returns></returns>
    private string GetSortColunm(string val)
    {
        string returnVal = string.Empty;

        // Known keys map to the aliased column that their join provides. Any other value is used
        // only when it exactly matches, including case, the SortExpression of a grid column;
        // otherwise the sort text is empty.
        switch (val.Trim().ToUpper())
        {
            case "USER_ID":
                returnVal = "U.USER_ID";
                break;
            case "DEPT_DESCR":
                returnVal = "DPT.DEPT_NAME";
                break;
            case "JOB_SORT":
                returnVal = "J.CDE_CODE_NUM";
                break;
            case "UG_GROUP_NAME":
                returnVal = "G.UG_GROUP_NAME";
                break;
            case "STATE_SORT":
                returnVal = "S.CDE_CODE_NUM";
                break;
            default:
                foreach (DataControlField column in gvEmployee.Columns)
                {
                    if (!string.IsNullOrEmpty(column.SortExpression) && column.SortExpression == val)
                    {
                        returnVal = val;
                        break;
                    }
                }
                break;
        }

        return returnVal;
    } 
    #endregion
}
