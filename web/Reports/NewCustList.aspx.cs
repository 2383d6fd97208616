/*
 * Shows the customers created in a date range in a ReportViewer control, filtered by owning
 * employee and creator, and offers print and Excel output of the same rows. On first load,
 * Page_Load fills default filters and calls BindGrid. BindGrid copies the filter boxes into
 * ViewState as filterValues and filterList, and GetWhere turns those values into a SQL condition.
 * Later binds and both exports reuse that stored copy rather than the current text boxes. Only
 * btnSearch_Click clears the copy, so it is the only way edited filters take effect.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Web.UI.WebControls;
using Lorrolio.CRMS.BLL.CustomerResource;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.Common.Controls;
using Microsoft.Reporting.WebForms;

/// <summary>
/// 新客户清单(报表)
/// </summary>
public partial class NewCustList : PageBase
{
    /// <summary>
    /// BindGrid and GetExportList both use this object to call GetNewCustList with the same
    /// condition and sort, so the on-screen report and the exports hold the same rows.
    /// </summary>
    CustBLL custBl = new CustBLL();

    /// <summary>
    /// Page Load Event
    /// </summary>
    /// <param name="sender">sender</param>
    /// <param name="e">Event Arguments</param>
    protected void Page_Load(object sender, EventArgs e)
    {
        // A negative expiry marks the response as already expired, so the browser fetches the page
        // again instead of showing a cached report.
        Response.Expires = -1;
        if (!IsPostBack)
        {
            AuthorizationReview(ConstantEnum.UserControl.Monitor_NewCustList);
            // The export buttons in the viewer toolbar appear only for users who hold the Export
            // right on this report.
            rptResult.ShowExportControls = Authorization.Validate(
                UserInfo.USER_ID,
                ConstantEnum.UserControl.Monitor_NewCustList,
                ConstantEnum.Operate.Export);
            // By default the range runs from the first day of the current month through today, and
            // the owner filter starts as the signed-in employee's name.
            this.txtStartDT.Text = DateTimeEx.GetFirstofMonthDate(
                System.DateTime.Now).ToShortDateString();
            this.txtEndDT.Text = System.DateTime.Now.ToShortDateString();
            this.txtEscOwner.Text = UserInfo.EMP_NAME;
            BindGrid();
        }
    }

    /// <summary>
    /// Bind Grid
    /// </summary>
    private void BindGrid()
    {
        string sortStr = "";
        // The sort is kept in ViewState across postbacks. ResetSort sets it to an empty string,
        // which passes no sort to the query.
        if (this.ViewState["sortStr"] != null)
        {
            sortStr = this.ViewState["sortStr"].ToString();
        }

        // Filters are captured only when no stored copy exists. A postback that rebinds without a
        // search therefore keeps the values from the last search, not whatever was typed since.
        if (this.ViewState["filterValues"] == null)
        {
            //打印表头信息
            Dictionary<string, object> filterList = new Dictionary<string, object>();
            string strDT = "";

            if (this.txtStartDT.Text.Trim() != "")
            {
                strDT = this.txtStartDT.Text.Trim() + " -- ";
            }
            if (this.txtEndDT.Text.Trim() != "")
            {
                // This builds the range label for the printed header. Both dates give "start --
                // end", only a start gives "start -- ", and only an end gives " -- end".
                if (strDT != "")
                {
                    strDT += this.txtEndDT.Text.Trim();
                }
                else
                {
                    strDT = strDT + " -- " + this.txtEndDT.Text.Trim();
                }
            }
            if (strDT != "")
            {
                filterList.Add("Report_CreatedDate", strDT);
            }

            if (!string.IsNullOrEmpty(this.txtEscOwner.Text.Trim()))
            {
                filterList.Add("Report_EscOwer", this.txtEscOwner.Text.Trim());
            }

            if (!string.IsNullOrEmpty(this.txtCreatedBy.Text.Trim()))
            {
                filterList.Add("Report_CreatedBy", this.txtCreatedBy.Text.Trim());
            }

            // The order of this array is what GetWhere relies on: start date, end date, owner,
            // creator, and the hfLoad flag at index 4. Owner and creator are stored untrimmed, and
            // GetWhere trims them only to test whether they are empty.
            this.ViewState["filterValues"] = new string[]
            {
                this.txtStartDT.Text.Trim(),
                this.txtEndDT.Text.Trim(),
                this.txtEscOwner.Text,
                this.txtCreatedBy.Text,
                this.hfLoad.Value
            };
            // filterList is keyed by resource names and is read only by btnPrint_Click, which
            // passes it to the print view as the header filters.
            this.ViewState["filterList"] = filterList;
        }

        // The cast assumes the stored copy exists, which the block above guarantees at this point.
        string strWhere = this.GetWhere((string[])this.ViewState["filterValues"]);

        DataTable dtData = new DataTable();
        dtData = custBl.GetNewCustList(strWhere,sortStr);

        //显示统计
        if (dtData.Rows.Count > 0)
        {
            // The row count is formatted through the paging text resource to build the total
            // label.
            this.KYlbl_totals.Text = this.getPartMullanague(dtData.Rows.Count.ToString());
            this.KYlbl_totals.Visible = true;
        }
        else
        {
            this.KYlbl_totals.Visible = false;
        }
        this.rptResult.Visible = true;
        // These names must match the parameters declared in the local report definition, or
        // SetParameters fails. The header labels come from the multilingual resources.
        ReportParameter[] parameterList =
        {
                new ReportParameter("Title", this.GetMutillanguage("SMENUFUNC_MENUTEXT_10008_1")),
                new ReportParameter("Header_No", this.GetMutillanguage("SalesBehavior_Item")),
                new ReportParameter("Header_CustName", this.GetMutillanguage("CustomerResource_CustName")),
                new ReportParameter("Header_CustStatus", this.GetMutillanguage("CustomerResource_CustStatus")),
                new ReportParameter("Header_EscOwner", this.GetMutillanguage("Report_EscOwer")),
                new ReportParameter("Header_CreateBy", this.GetMutillanguage("Report_CreatedBy")),
                new ReportParameter("Header_CreateDT", this.GetMutillanguage("Report_CreatedDate")),
                new ReportParameter("DateTimeFormat", UIHelper.CurrentDateFormat)
        };
        this.rptResult.LocalReport.SetParameters(parameterList);
        // The data source name must match the dataset name the report expects. Clearing first
        // keeps a rebind on postback from leaving an older table attached.
        ReportDataSource reportDataSource = new ReportDataSource("NewCust_DT_List", dtData);
        this.rptResult.LocalReport.DataSources.Clear();
        this.rptResult.LocalReport.DataSources.Add(reportDataSource);
        this.rptResult.LocalReport.Refresh();
    }

    /// <summary>
    /// Get Export list
    /// </summary>
    /// <returns>Export list</returns>
    private DataTable GetExportList()
    {
        string sortStr = "";
        if (this.ViewState["sortStr"] != null)
        {
            sortStr = this.ViewState["sortStr"].ToString();
        }

        // This reads the copy stored by BindGrid, so exports reflect the last search. The cast
        // needs BindGrid to have run, which Page_Load ensures on first load.
        string strWhere = this.GetWhere((string[])this.ViewState["filterValues"]);
        DataTable dtData = new DataTable();
        dtData = custBl.GetNewCustList(strWhere, sortStr);
        // Captions are assigned by position. This depends on GetNewCustList returning name,
        // status, owner, creator and created date as its first five columns, in that order.
        dtData.Columns[0].Caption = this.GetMutillanguage("CustomerResource_CustName");
        dtData.Columns[1].Caption = this.GetMutillanguage("CustomerResource_CustStatus");
        dtData.Columns[2].Caption = this.GetMutillanguage("Report_EscOwer");
        dtData.Columns[3].Caption = this.GetMutillanguage("Report_CreatedBy");
        dtData.Columns[4].Caption = this.GetMutillanguage("Report_CreatedDate");

        return dtData;
    }

    #region rpt button event
    /// <summary>
    /// Search Button Click Event
    /// </summary>
    /// <param name="sender">sender</param>
    /// <param name="e">Event Arguments</param>
    protected void btnSearch_Click(object sender, EventArgs e)
    {
        // Setting the flag to "1" stops GetWhere from adding the clause it adds when the flag is
        // "0".
        this.hfLoad.Value = "1";
        this.ResetSort();
        // Removing the stored copy forces BindGrid to read the current text boxes again.
        this.ViewState.Remove("filterValues");
        this.ViewState.Remove("filterList");
        this.BindGrid();
    }

    /// <summary>
    ///Print Button Click Event
    /// </summary>
    /// <param name="sender">sender</param>
    /// <param name="e">e</param>
    protected void btnPrint_Click(object sender, EventArgs e)
    {
        ReportPrint exportPrint = new ReportPrint();
        exportPrint.Title = this.GetMutillanguage("SMENUFUNC_MENUTEXT_10008_1");
        // The header filters come from the last search. If the entry is missing, FilterList is
        // null.
        exportPrint.FilterList = this.ViewState["filterList"] == null ? null : this.ViewState["filterList"] as Dictionary<string, object>;
        exportPrint.SrcDataTable = this.GetExportList();
        if (exportPrint.SrcDataTable.Rows.Count > 0)
        {
            exportPrint.FooterInfo = this.getPartMullanague(exportPrint.SrcDataTable.Rows.Count.ToString());
        }
        else
        {
            exportPrint.FooterInfo = "";
        }
        exportPrint.PrintToHtml();
        // After PrintToHtml runs, a startup script opens ../Print.aspx in a 600 by 650 pixel modal
        // dialog over this window.
        this.Page.RegisterStartupScript("s", "<script>window.showModalDialog('../Print.aspx',window,'dialogWidth:600px;dialogHeight:650px;');</script>");
    }

    /// <summary>
    /// Export to Excel Button Click Event
    /// </summary>
    /// <param name="sender">sender</param>
    /// <param name="e">Event Arguments</param>
    protected void btnExportToExcel_Click(object sender, EventArgs e)
    {
        ExportToExcel exportExcel = new ExportToExcel();
        exportExcel.Title = this.GetMutillanguage("SMENUFUNC_MENUTEXT_10008_1");
        DataTable dtSourceData = this.GetExportList();
        if (dtSourceData.Rows.Count > 0)
        {
            exportExcel.FooterInfo = this.getPartMullanague(dtSourceData.Rows.Count.ToString());
        }
        else
        {
            exportExcel.FooterInfo = "";
        }
        // The footer carries the same row-count text as the on-screen total.
        exportExcel.Export(dtSourceData, "NewCustList");
    }
    #endregion

    /// <summary>
    /// 排序事件
    /// </summary>
    /// <param name="sender">sender</param>
    /// <param name="e">参数</param>
    protected void gvCustList_Sorting(object sender, GridViewSortEventArgs e)
    {
    }

    /// <summary>
    /// This clears the hidden sort field and direction and empties the stored sort, so the next
    /// bind sends no sort string.
    /// </summary>
    private void ResetSort()
    {
        this.hfSortField.Value = "";
        this.hfSortDirection.Value = "0";
        this.ViewState["sortStr"] = "";
    }

    private string GetWhere(string[] filterValues)
    {
        StringBuilder strWhere = new StringBuilder();
        // Each fragment starts with AND and is appended to the builder. Empty filters add nothing,
        // and with no filters and the view-all right the result is an empty string.
        if (filterValues[0] != "")
        {
            // Single quotes are doubled so the text stays inside the N'...' literal.
            strWhere.AppendFormat(" AND C.CUS_CREATE_DT>=N'{0}' ", filterValues[0].Replace("'", "''"));
        }
        if (filterValues[1] != "")
        {
            // The end bound is exclusive and moved one day later, so the whole end day is
            // included: an end date of the 15th becomes CUS_CREATE_DT < the 16th. Text that is not
            // a date makes Convert.ToDateTime throw.
            strWhere.AppendFormat(" AND C.CUS_CREATE_DT<N'{0}' ", Convert.ToDateTime(filterValues[1]).AddDays(1).ToShortDateString());
        }
        if (!string.IsNullOrEmpty(filterValues[2].Trim()))
        {
            // A customer matches when any employee linked to it in CUST_EMP_REL has a name
            // containing the owner text.
            strWhere.Append(" AND EXISTS (SELECT 1 FROM CUST_EMP_REL LEFT JOIN EMPLOYEE E ON CER_EMP_NO = E.EMP_EMP_NO WHERE CER_CUST_KEY = C.CUST_KEY AND E.EMP_NAME LIKE N'%" + this.FilterSql(filterValues[2]) + "%')");
        }
        if (!string.IsNullOrEmpty(filterValues[3].Trim()))
        {
            strWhere.Append(" AND EMP2.EMP_NAME LIKE N'%" + this.FilterSql(filterValues[3]) + "%' ");
        }
        // With the flag at "0", only customers for which GetCustEmpRel returns 1 for the current
        // employee are listed.
        if (filterValues[4] == "0")
        {
            strWhere.AppendFormat(" AND dbo.GetCustEmpRel(C.CUST_KEY,N'{0}') = 1 ", UserInfo.EMP_EMP_NO);
        }
        // Users without the view-all-data right are limited to customers where GetCustEmpRel is
        // positive for their employee number. This clause is added on every call, whatever the
        // other filters are.
        if (!Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.AllData, ConstantEnum.Operate.View))
        {
            strWhere.AppendFormat(" AND dbo.GetCustEmpRel(C.CUST_KEY,N'{0}') > 0 ", UserInfo.EMP_EMP_NO);
        }
        return strWhere.ToString();
    }

    /// <summary>
    /// 获取第几个部分的多国语
    /// </summary>
    /// <param name="val">数字</param>
    /// <returns>第几个部分的多国语</returns>
    private string getPartMullanague(string val)
    {
        // The paging resource is split at '/', and the text before the first slash is used as a
        // format string with the count as {0}. For example, a resource of "Total {0} / Page {1}"
        // and 12 rows give "Total 12 ". Without a slash, the whole text is used.
        string MullanagueInfo = this.GetMutillanguage("COMMON_GridView_Paging_Text");
        string MullanagueInfoFirstPart = MullanagueInfo.Split('/')[0];

        return string.Format(MullanagueInfoFirstPart, val);
    }
}
