/*
 * Lists business operation logs in a paged grid, filtered by function, operation type, employee
 * name and date range. BindGrid builds an SQL filter fragment from the controls and caches it in
 * ViewState, so paging and sorting reuse the last search. Sorting stores an ORDER BY column and a
 * matching JOIN clause in ViewState, and BindGrid passes both to BusinessLogBL.GetLogList. A new
 * search clears the cached filter and resets the sort, then rebinds from page 1.
 */
using System;
using System.Data;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.BLL;
using Lorrolio.CRMS.BLL.SystemSetting;
using Lorrolio.CRMS.Common;
using System.Data.SqlClient;

public partial class SystemSetting_LogList : PageBase
{
    /// <summary>
    /// 业务操作日志BLL
    /// </summary>
    private BusinessLogBL logBl = new BusinessLogBL();
    /// <summary>
    /// 页面加载
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Page_Load(object sender, EventArgs e)
    {
        // An expiry of -1 makes the response already expired, so the browser fetches the page
        // again instead of showing a cached list.
        Response.Expires = -1;
        if (!this.Page.IsPostBack)
        {
            AuthorizationReview(ConstantEnum.UserControl.LogMange);
            InitMutilLanguage();
            txtStartDT.Text = DateTimeEx.GetFristDateOfWeek(DateTime.Now).ToShortDateString();
            txtEndDT.Text = DateTimeEx.GetLastDateOfWeek(DateTime.Now).ToShortDateString();
            btnDeleteLog.Visible = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.LogMange, ConstantEnum.Operate.DeleteLog);

            //生成员工选择页面的链接URL
            ShowModalDialogClientReturn(btnSearchEmp, "COMMON_LABEL_EMP_SELECT", "SystemSetting/SelectEmployee_sub.aspx?SearchType=single", 863, 650, "hfEmpNo|txtOperEmp");
            // Delete is shown only with the DeleteLog right. The button opens a dialog page, and
            // its server click only rebinds the grid.
            ShowModalDialog2(btnDeleteLog, "COMMON_Button_DeleteLog", "SystemSetting/DeleteLog.aspx?op=1", 430, 350, true);
            //员工姓名自动完成扩展
            AutoCompleteAsyn.SetAttribute(txtOperEmp, "''", "''", "", "GetEmpName", "", "");
            BindGrid(1);
        }
    }
    /// <summary>
    /// 页面关键字界面多国语言初始化
    /// </summary>
    private void InitMutilLanguage()
    {
        gvLogList.Columns[0].HeaderText = GetMutillanguage("SystemSetting_Function");
        gvLogList.Columns[1].HeaderText = GetMutillanguage("SystemSetting_LogNo");
        gvLogList.Columns[2].HeaderText = GetMutillanguage("SystemSetting_OperType");
        gvLogList.Columns[3].HeaderText = GetMutillanguage("SystemSetting_OperEmp");
        gvLogList.Columns[4].HeaderText = GetMutillanguage("SystemSetting_OperTime");
        UIHelper.BindCodesToDdl(ddlOperType, "OPER_CLASS_CD", true);
        UIHelper.BindCodesToDdl(ddlFunction, "LOG_CLASS_CD", true);
        // The loop walks backward so that a removal does not shift items not yet checked. It stops
        // before index 0, so the first item is never tested or removed.
        for (int i = ddlFunction.Items.Count - 1; i > 0; i--)
        {
            if (!RegisterClientBll.CheckProductVerRemoveLogFunction(ddlFunction.Items[i].Value))
            {
                ddlFunction.Items.Remove(ddlFunction.Items[i]);
            }
        }
    }

    protected void btSearch_Click(object sender, EventArgs e)
    {
        ResetSort();
        // Removing the cached filter makes BindGrid rebuild it from the current control values
        // instead of reusing the previous search.
        this.ViewState.Remove("strWhere");
        BindGrid(1);
    }

    /// <summary>
    /// 可以在简单SQL查询功能里添加自定义查询
    /// </summary>
    /// <param name="pageIndex"></param>
    private void BindGrid(int pageIndex)
    {
        int totalCount = 0;
        StringBuilder sqlStr = new StringBuilder();
        // Rows whose log class id is 0 are always excluded, even when the filter comes from the
        // ViewState cache.
        sqlStr.AppendFormat(" AND BL.LOG_CLASS_ID <>{0}  ", 0);

        if (ViewState["strWhere"] != null)
            sqlStr.Append(ViewState["strWhere"].ToString());
        else
        {
            int functionId, operTypeId;
            DateTime startDt, endDt;
            // A selection that does not parse as an integer adds no condition. For example, a
            // value of "3" adds " AND BL.LOG_CLASS_ID = 3", while an empty value adds only a
            // space.
            sqlStr.Append(!int.TryParse(ddlFunction.SelectedValue.Trim(), out functionId) ? " " : (" AND BL.LOG_CLASS_ID = " + functionId));
            sqlStr.Append(!int.TryParse(ddlOperType.SelectedValue.Trim(), out operTypeId) ? " " : (" AND BL.LOG_OPERATE_TYPE = " + operTypeId));
            sqlStr.Append(string.IsNullOrEmpty(txtOperEmp.Text.Trim()) ? " " : (" AND LOG_EMP_NO IN(SELECT EMP_EMP_NO FROM EMPLOYEE WHERE EMP_NAME LIKE N'%" + base.FilterSql(txtOperEmp.Text) + "%')"));
            if (DateTime.TryParse(txtStartDT.Text.Trim(), out startDt))
                sqlStr.AppendFormat(" AND BL.LOG_OPERATE_DT>=N'{0}' ", startDt.ToString("yyyyMMdd"));
            if (DateTime.TryParse(txtEndDT.Text.Trim(), out endDt))
                sqlStr.AppendFormat(" AND BL.LOG_OPERATE_DT<=N'{0} 23:59:59' ", endDt.ToString("yyyyMMdd"));
            // The cached fragment is reused while paging and sorting, even if the filter controls
            // are edited afterwards, until the next search clears it.
            ViewState["strWhere"] = sqlStr.ToString();
        }

        DataTable dtLogList = new DataTable();
        string strSortType = "";
        if (ViewState["sortStr"] != null)
            strSortType = ViewState["sortStr"].ToString();

        string sortstr = "";
        if (ViewState["sortjoinstr"] != null) {
            sortstr = ViewState["sortjoinstr"].ToString();
        }

        // The join clause and the sort column are passed together, because the sort columns C, D
        // and E refer to aliases that only the matching join defines.
        dtLogList = logBl.GetLogList(PageBase.DefaultPageSize, pageIndex, out  totalCount, sqlStr.ToString(), sortstr, strSortType);

        if (dtLogList.Rows.Count > 0)
        {
            btnDeleteLog.Enabled = true;
        }
        base.GetMutillanguageDataTable(dtLogList, new string[]{"LOG_CLASS","OPERATE_TYPE"});
        gvLogList.DataSource = dtLogList;
        gvLogList.DataBind();

        pageLog.PageSize = PageBase.DefaultPageSize;
        // PageSize and RecordCount are set before PageCount is read, because the paging text uses
        // the page count derived from them.
        pageLog.CurrentPageIndex = pageIndex;
        pageLog.RecordCount = totalCount;
        pageLog.CustomInfoText = string.Format(GetMutillanguage("COMMON_GridView_Paging_Text"), pageLog.RecordCount, pageLog.PageCount);
    }

    /// <summary>
    /// 数据绑定
    /// </summary>
    /// <param name="src"></param>
    /// <param name="e"></param>
    protected void pageLog_PageChanged(object src, ValraLix.PageChangedEventArgs e)
    {
        pageLog.CurrentPageIndex = e.NewPageIndex;
        BindGrid(pageLog.CurrentPageIndex);
    }

    protected void btnDeleteLog_Click(object sender, EventArgs e)
    {
        BindGrid(1);
    }

    #region 列排序
    /// <summary>
    /// GRIDVIEW排序方法
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void gvLogList_Sorting(object sender, GridViewSortEventArgs e)
    {
        // The bold header moves from the previously sorted column to the newly clicked one.
        foreach (DataControlField field in gvLogList.Columns)
        {
            if (field.SortExpression == hfSortField.Value)
            {
                field.HeaderStyle.Font.Bold = false;
            }
            if (field.SortExpression == e.SortExpression)
            {
                field.HeaderStyle.Font.Bold = true;
            }
        }
        // Clicking the same column again flips the direction between "0" (ascending) and "1"
        // (descending). A different column always starts at "0".
        if (hfSortField.Value == e.SortExpression)
        {
            hfSortDirection.Value = ((hfSortDirection.Value == "0") ? "1" : "0");
        }
        else
        {
            hfSortField.Value = e.SortExpression;
            hfSortDirection.Value = "0";
        }
        string strSortType = "";
        if (hfSortDirection.Value == "1")
        {
            strSortType = " DESC ";
        }
        string sortColumn = GetSortColunm(hfSortField.Value);
        // If the expression maps to no column, the sort string is empty and GetLogList gets no
        // ORDER BY column.
        string strsort = sortColumn.Length > 0 ? sortColumn + strSortType : "";
        ViewState["sortStr"] = strsort;
        string joinstr = GetSortjoinstr(hfSortField.Value);
        ViewState["sortjoinstr"] = joinstr;
        BindGrid(1);
    }

    /// <summary>
    /// 清空排序状态
    /// </summary>
    private void ResetSort()
    {
        // Only the first header matching the old sort field is unbolded before the hidden fields
        // and both ViewState sort entries are cleared.
        foreach (DataControlField field in gvLogList.Columns)
        {
            if (field.SortExpression == hfSortField.Value)
            {
                field.HeaderStyle.Font.Bold = false;
                break;
            }
        }
        hfSortField.Value = "";
        hfSortDirection.Value = "0";
        ViewState["sortStr"] = "";
        ViewState["sortjoinstr"] = "";
    }

    
    /// <summary>
    /// 获取排序的字符
    /// </summary>
    /// <param name="val"></param>
    /// <returns></returns>
    private string GetSortjoinstr( string val) {
        string joinClause = string.Empty;
        // Each join adds the alias that GetSortColunm uses for the same key. Any other key gets no
        // join.
        switch (val.Trim().ToUpper())
        {
            case "LOG_CLASS_SORT":
                joinClause = " LEFT JOIN CODE_DESCR C ON BL.LOG_CLASS_ID = C.CDE_CODE AND C.CDE_INT_TYP_CD = 'LOG_CLASS_CD' ";
                break;
            case "OPERATE_TYPE_SORT":
                joinClause = " LEFT JOIN CODE_DESCR D ON BL.LOG_OPERATE_TYPE = D.CDE_CODE AND D.CDE_INT_TYP_CD = N'OPER_CLASS_CD' ";
                break;
            case"EMP_NAME":
                joinClause = " LEFT JOIN EMPLOYEE E ON BL.LOG_EMP_NO=E.EMP_EMP_NO ";
                break;
            default:
               
                break;
        }
        return joinClause;
    }


    private string GetSortColunm(string val)
    {
        string sortColumn = string.Empty;
        switch (val.Trim().ToUpper())
        {
            case "LOG_CLASS_SORT":
                sortColumn = "C.CDE_CODE_NUM";
                break;
            case "OPERATE_TYPE_SORT":
                sortColumn = "D.CDE_CODE_NUM";
                break;

            case "EMP_NAME":
                sortColumn = "E.EMP_NAME";
                break;

            default:
                // An unmapped value is used as the sort column only if it equals some grid
                // column's SortExpression. Otherwise the sort is empty, so arbitrary text from the
                // hidden field never reaches the ORDER BY.
                sortColumn = IsGridSortExpression(val) ? val : string.Empty;
                break;
        }
        return sortColumn;
    }

    private bool IsGridSortExpression(string val)
    {
        foreach (DataControlField field in gvLogList.Columns)
        {
            if (!string.IsNullOrEmpty(field.SortExpression) && field.SortExpression == val)
                return true;
        }
        return false;
    }
    #endregion
}
