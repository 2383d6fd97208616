/*
 * Lists log records of class 0, showing operator, login and logout times and IP address, filtered
 * by operator name and date range, paged and sortable. The filter text is built once from the
 * inputs and cached in ViewState["strWhere"]. Paging and sorting reuse it, and only btSearch_Click
 * removes it so the inputs are read again. Sorting keeps the column and direction in hidden fields
 * and stores the resulting join and ORDER BY text in ViewState for BindGrid. Deleting opens a
 * separate dialog page, and its postback only rebinds page 1.
 */
using System;
using System.Data;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Drawing;
using Lorrolio.CRMS.Entities;
using ConstantEnum = Lorrolio.CRMS.Entities.ConstantEnum;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.BLL.SystemSetting;
using Lorrolio.CRMS.Common.Controls;

public partial class SystemSetting_SysActionLog : PageBase
{
    /// <summary>
    /// Business object that returns paged log rows.
    /// </summary>
    BusinessLogBL logBl = new BusinessLogBL();

    protected void Page_Load(object sender, EventArgs e)
    {
        Response.Expires = -1;
        // On first load: checks permissions, sets headers, fills the date range from DateTimeEx
        // for the current date and shows the delete button only with the Remove right. It then
        // wires the employee picker and delete dialog and binds page 1.
        if (!this.Page.IsPostBack)
        {
            AuthorizationReview(ConstantEnum.UserControl.SysActionLog);
            InitMutilLanguage();
            this.txtStartDT.Text = DateTimeEx.GetFristDateOfWeek(System.DateTime.Now).ToShortDateString();
            this.txtEndDT.Text = DateTimeEx.GetLastDateOfWeek(System.DateTime.Now).ToShortDateString();
            btnDeleteLog.Visible = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.SysActionLog, ConstantEnum.Operate.Remove);
            ShowModalDialogClientReturn(btnSearchEmp, "COMMON_LABEL_EMP_SELECT", "SystemSetting/SelectEmployee_sub.aspx?SearchType=single", 863, 650, "hfEmpNo|txtOperEmp");
            ShowModalDialog2(btnDeleteLog, "COMMON_Button_DeleteLog", "SystemSetting/DeleteLog.aspx?op=2", 430, 350, true);
            AutoCompleteAsyn.SetAttribute(txtOperEmp, "''", "''", "", "GetEmpName", "", "");
            BindGrid(1);
        }
    }


    /// <summary>
    /// 多语言处理
    /// </summary>
    private void InitMutilLanguage()
    {
        this.gvLogList.Columns[0].HeaderText = GetMutillanguage("SystemSetting_OperEmp");
        this.gvLogList.Columns[1].HeaderText = GetMutillanguage("SystemSetting_LoginIn");
        this.gvLogList.Columns[2].HeaderText = GetMutillanguage("SystemSetting_LoginOut");
        this.gvLogList.Columns[3].HeaderText = GetMutillanguage("SystemSetting_IPAddress");
    }

    /// <summary>
    /// 绑定数据源
    /// </summary>
    private void BindGrid(int pageIndex)
    {
        int totalRecord = 0;
        StringBuilder sbWhere = new StringBuilder();
        // Every query is limited to LOG_CLASS_ID 0.
        sbWhere.AppendFormat(" AND BL.LOG_CLASS_ID ={0}  ", 0);
        // When a cached filter exists it is used, so text typed into the inputs after a search has
        // no effect until the search button clears it.
        if (ViewState["strWhere"] != null)
        {
            sbWhere.Append(this.ViewState["strWhere"].ToString());
        }
        else
        {
            // Empty operator text adds no clause; otherwise rows are limited to employees whose
            // name contains the text, matched with LIKE.
            sbWhere.Append(string.IsNullOrEmpty(this.txtOperEmp.Text.Trim()) ? " " : " AND LOG_EMP_NO IN(SELECT EMP_EMP_NO FROM EMPLOYEE WHERE EMP_NAME LIKE N'%" + FilterSql(this.txtOperEmp.Text) + "%')");
            //登陆时间
            if (this.txtStartDT.Text.Trim() != "")
            {
                sbWhere.AppendFormat(" AND BL.LOG_OPERATE_DT>=N'{0}' ", FilterSql(this.txtStartDT.Text.Trim()));
            }
            if (this.txtEndDT.Text.Trim() != "")
            {
                // Extends the end date to 23:59:59 so entries from the whole last day are
                // included; an end date D becomes "D 23:59:59".
                sbWhere.AppendFormat(" AND BL.LOG_OPERATE_DT<=N'{0} 23:59:59' ", FilterSql(this.txtEndDT.Text.Trim()));
            }
            this.ViewState["strWhere"] = sbWhere.ToString();
        }
        DataTable dsDT = new DataTable();
        string vwSort = "";
        // The sort join and column text come from gvLogList_Sorting; both are empty until a column
        // is sorted, and again after ResetSort.
        if (ViewState["sortStr"] != null)
        {
            vwSort = ViewState["sortStr"].ToString();
        }
        string vwSortjoinstr = "";
        if (ViewState["sortjoinstr"] != null)
        {
            vwSortjoinstr = ViewState["sortjoinstr"].ToString();
        }
        dsDT = logBl.GetLogList(DefaultPageSize, pageIndex, out totalRecord, sbWhere.ToString(), vwSortjoinstr, vwSort);
        // Enables the delete button only when this page has rows.
        if (dsDT.Rows.Count > 0)
        {
            btnDeleteLog.Enabled = true;
        }
        this.gvLogList.DataSource = dsDT;
        this.gvLogList.DataBind();
        this.pageLog.PageSize = DefaultPageSize;
        this.pageLog.CurrentPageIndex = pageIndex;
        this.pageLog.RecordCount = totalRecord;
        pageLog.CustomInfoText = string.Format(this.GetMutillanguage("COMMON_GridView_Paging_Text"), pageLog.RecordCount, pageLog.PageCount);
    }

    protected void btSearch_Click(object sender, EventArgs e)
    {
        this.ResetSort();
        // Removing the cached filter makes BindGrid read the operator and date inputs again; the
        // sort is reset as well.
        this.ViewState.Remove("strWhere");
        BindGrid(1);
    }
    /// <summary>
    /// Postback after the delete-log dialog; reloads page 1.
    /// </summary>
    protected void btnDeleteLog_Click(object sender, EventArgs e)
    {
        BindGrid(1);
    }

    /// <summary>
    /// 设置字段排序
    /// </summary>
    protected void gvLogList_Sorting(object sender, GridViewSortEventArgs e)
    {
        if (!IsColumnSortExpression(e.SortExpression))
        {
            return;
        }
        // Unbolds the previously sorted header, then bolds the clicked one.
        foreach (DataControlField column in gvLogList.Columns)
        {
            if (column.SortExpression == hfSortField.Value)
            {
                column.HeaderStyle.Font.Bold = false;
            }
            if (column.SortExpression == e.SortExpression)
            {
                column.HeaderStyle.Font.Bold = true;
            }
        }

        // Clicking the same column toggles hfSortDirection between "0" and "1"; a new column
        // starts at "0", which is ascending.
        if (hfSortField.Value == e.SortExpression)
        {
            hfSortDirection.Value = hfSortDirection.Value == "0" ? "1" : "0";
        }
        else
        {
            hfSortField.Value = e.SortExpression;
            hfSortDirection.Value = "0";
        }

        string vwStrDirection = "";
        if (hfSortDirection.Value == "1")//1-数据库的倒序  
        {
            vwStrDirection = " DESC ";
        }
        // Example: a first click on EMP_NAME gives the join " LEFT JOIN EMPLOYEE E ..." and the
        // sort "E.EMP_NAME"; a second click gives "E.EMP_NAME DESC ".
        string vwSortjoinstr = GetSortjoinstr(hfSortField.Value);
        string vwSort = GetSortColunm(hfSortField.Value) + vwStrDirection;
        ViewState["sortStr"] = vwSort;
        ViewState["sortjoinstr"] = vwSortjoinstr;
        BindGrid(1);
    }
    protected void pageLog_PageChanged(object src, ValraLix.PageChangedEventArgs e)
    {
        pageLog.CurrentPageIndex = e.NewPageIndex;
        BindGrid(pageLog.CurrentPageIndex);
    }


    private bool IsColumnSortExpression(string expression)
    {
        foreach (DataControlField column in gvLogList.Columns)
        {
            if (!string.IsNullOrEmpty(column.SortExpression) && column.SortExpression == expression)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Returns the extra join a sort column needs; only OPERATE_TYPE_SORT and EMP_NAME get one, and
    /// every other key gets an empty string.
    /// </summary>
    private string GetSortjoinstr(string val)
    {
        string vReturn = string.Empty;
        switch (val.Trim().ToUpper())
        {
            case "OPERATE_TYPE_SORT":
                vReturn = " LEFT JOIN CODE_DESCR D ON BL.LOG_OPERATE_TYPE = D.CDE_CODE AND D.CDE_INT_TYP_CD = N'OPER_ACTION_CD' ";
                break;
            case "EMP_NAME":
                vReturn = " LEFT JOIN EMPLOYEE E ON BL.LOG_EMP_NO=E.EMP_EMP_NO ";
                break;
            default:
                break;
        }
        return vReturn;
    }
    /// <summary>
    /// Maps sort keys to the ORDER BY column; keys with no mapping are used as they are, so such a
    /// column's SortExpression must itself name a queryable column.
    /// </summary>
    private string GetSortColunm(string val)
    {
        string vReturn = string.Empty;
        switch (val.Trim().ToUpper())
        {
            case "LOG_CLASS_SORT":
                vReturn = "C.CDE_CODE_NUM";
                break;
            case "OPERATE_TYPE_SORT":
                vReturn = "D.CDE_CODE_NUM";
                break;
            case "EMP_NAME":
                vReturn = "E.EMP_NAME";
                break;
            default:
                vReturn = val;
                break;
        }
        return vReturn;
    }

    /// <summary>
    /// Clears the sort state to empty strings rather than null, so BindGrid passes empty join and
    /// sort text.
    /// </summary>
    private void ResetSort()
    {
        foreach (DataControlField columns in gvLogList.Columns)
        {
            if (columns.SortExpression == hfSortField.Value)
            {
                columns.HeaderStyle.Font.Bold = false;
                break;
            }
        }
        hfSortField.Value = "";
        hfSortDirection.Value = "0";
        ViewState["sortStr"] = "";
        ViewState["sortjoinstr"] = "";
    }
   
}
