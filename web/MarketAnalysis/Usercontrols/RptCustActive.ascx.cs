/*
 * Builds a customer-activity report for the chosen customer groups over a date range split into
 * week, month, quarter or year cycles, and shows it in a ReportViewer with an optional GridView of
 * the same rows. The date boxes are kept aligned to the chosen cycle. Changing a date or the cycle
 * runs AdjustEndDate and/or AdjustStartDate, which snap one end of the range to a cycle boundary
 * and cap the span. The query button makes the chart panel visible and calls RunReport, which
 * snaps the dates again, validates them through CheckConds and GetCycCnt, fetches a DataTable from
 * the business layer and binds it. The result is also kept in session, and the group list is
 * filled from a session collection when the add button posts back.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using Lorrolio.CRMS.BLL.MarketAnalysis.Reports;
using Lorrolio.CRMS.BLL.MarketAnalysis.CustomerGroup;
using Microsoft.Reporting.WebForms;
using Lorrolio.CRMS.Common;

public partial class MarketAnalysis_Usercontrols_RptCustActive : UserControlBase
{
    protected TextBox txtStartDate;
    protected TextBox txtEndDate;
    protected RadioButtonList radlCyc;
    protected CheckBox chkShowData;
    protected RadioButtonList radlType;
    protected ListBox lstSearchIn;
    protected Button btnAdd;
    protected Button btnRemove;
    protected Button btnShowData;
    protected Button btnPrint;
    protected Button btnQuery;
    protected Panel pnlCond1;
    protected Label lblDesc;
    protected Panel pnlPreview;
    protected Label lblCompany;
    protected ReportViewer rvMain;
    protected GridView gvResult;
    protected Panel pnlData;
    protected Panel pnlChart;

    /// <summary>
    /// Business-layer object created for each control instance; RunReport uses it to fetch the
    /// report rows.
    /// </summary>
    MIAReportsBA bal = new MIAReportsBA();
    protected void Page_Load(object sender, EventArgs e)
    {
        // Setup runs on first load only, so later postbacks keep the edited dates, the chosen
        // groups and the panel state.
        if (!IsPostBack)
        {
            // The date boxes are read-only in the browser and get a client click handler that
            // calls calendar(), so dates are picked there rather than typed.
            this.txtStartDate.Attributes.Add("onclick", "calendar()");
            this.txtStartDate.Attributes.Add("readonly", "readOnly");
            this.txtEndDate.Attributes.Add("onclick", "calendar()");
            this.txtEndDate.Attributes.Add("readonly", "readOnly");
            // The default range runs from January 1 of the current year to the end of the current
            // month, so it already passes the month-cycle boundary checks in CheckConds.
            this.txtStartDate.Text = DateTime.Today.Year.ToString() + "-01-01";
            this.txtEndDate.Text = DateTimeEx.GetEndofMonthDate(DateTime.Today).ToShortDateString();
            this.lblCompany.Text = this.CompanyName;
            // Binds the add and show-data buttons to modal dialog pages; btnAdd_Click later reads
            // the selected groups from session.
            PageBase.ShowModalDialog(this.btnAdd, "选择客户群", "MarketAnalysis/CustomerGroup/SelectCustomerGroup.aspx",800, 600, true);
            PageBase.ShowModalDialog(this.btnShowData, "报表数据", "MarketAnalysis/Reports/ReportData.aspx?ReportName=CustActive",420, 600, true);
            // Clears report data left in session by an earlier report, and starts in the preview
            // state with the chart hidden.
            Session["CurrentReportData"] = null;
            this.pnlChart.Visible = false;
            this.pnlPreview.Visible = true;
        }
    }

    /// <summary>
    /// Returns the control to the preview state, with the chart hidden and the show-data and print
    /// buttons hidden until a report runs.
    /// </summary>
    public void HiddenShowDataButton()
    {
        this.btnShowData.Visible = false;
        this.btnPrint.Visible = false;
        this.pnlChart.Visible = false;
        this.pnlPreview.Visible = true;
    }

    protected void RunReport()
    {
        // Runs only while the chart panel is shown, which btnQuery_Click sets right before calling
        // this.
        if (!this.pnlChart.Visible)
            return;

        // Snaps the start to the beginning of its cycle and caps the end before validation, so
        // under the month cycle a start on the 15th becomes the 1st.
        this.AdjustEndDate();
        string strCheckConds = this.CheckConds();
        // Any validation message is shown on the client, and the control falls back to the preview
        // state with the report buttons hidden.
        if (!string.IsNullOrEmpty(strCheckConds))
        {
            this.DisplayClientMessage(strCheckConds);
            this.pnlChart.Visible = false;
            this.btnShowData.Visible = false;
            this.btnPrint.Visible = false;
            this.pnlPreview.Visible = true;
            return;
        }

        DateTime StartDate = Convert.ToDateTime(this.txtStartDate.Text);
        DateTime EndDate = Convert.ToDateTime(this.txtEndDate.Text);
        // Unrecognised cycle values keep the month default.
        DateInterval Cyc = DateInterval.Month;
        switch (this.radlCyc.SelectedValue)
        {
            case "byWeek":
                Cyc = DateInterval.WeekOfYear;
                break;
            case "byMonth":
                Cyc = DateInterval.Month;
                break;
            case "byQuarter":
                Cyc = DateInterval.Quarter;
                break;
            case "byYear":
                Cyc = DateInterval.Year;
                break;
            default:
                break;
        }

        // Joins the group keys with commas, so keys 3 and 7 give "3,7". An empty list leaves an
        // empty string, which CheckConds allows only when radlType is not "1".
        string strCustGroups = string.Empty;
        foreach (ListItem li in lstSearchIn.Items)
        {
            strCustGroups += li.Value.ToString() + ",";
        }
        // Drops the trailing comma. Any non-empty result is at least two characters long ("5,"),
        // so a single key becomes "5".
        if (strCustGroups.Length > 1)
            strCustGroups = strCustGroups.Substring(0, strCustGroups.Length - 1);

        DataTable dt = this.bal.GetRptCustActive(StartDate, EndDate, Cyc, "CustGroup", strCustGroups);

        // The data source name has to match the dataset name in the report definition. Existing
        // sources are cleared first so that repeated queries do not pile up sources.
        ReportDataSource rds = new ReportDataSource("DataSet_DataTable", dt);      //数据集对应
        this.rvMain.LocalReport.DataSources.Clear();
        this.rvMain.LocalReport.DataSources.Add(rds);
        this.rvMain.LocalReport.Refresh();

        this.gvResult.DataSource = dt;
        this.gvResult.DataBind();
        // The grid is always bound but shown only when the show-data box is ticked.
        // chkShowData_CheckedChanged later toggles the same panel without rerunning the query.
        this.pnlData.Visible = this.chkShowData.Checked;

        // Keeps the table in session for later requests, under the key that is cleared on first
        // load.
        this.Session["CurrentReportData"] = dt;

        this.btnShowData.Visible = true;
        this.btnPrint.Visible = true;
    }

    /// <summary>
    /// Changing the cycle first snaps the start and caps the end, then snaps the end and caps the
    /// start, so both boxes land on boundaries of the new cycle.
    /// </summary>
    protected void radlCyc_SelectedIndexChanged(object sender, EventArgs e)
    {
        this.AdjustEndDate();
        this.AdjustStartDate();
    }

    protected void btnQuery_Click(object sender, EventArgs e)
    {
        this.pnlPreview.Visible = false;
        this.pnlChart.Visible = true;
        this.RunReport();
    }

    /// <summary>
    /// Counts the cycles in the range. It returns 0 when the end is not after the start or the
    /// cycle value is unknown, and CheckConds treats 0 as a range that is too short.
    /// </summary>
    private long GetCycCnt(DateTime StartDate, DateTime EndDate, string CycType)
    {
        long lngCycCnt = 0;
        if (DateTimeEx.DateDiff(DateInterval.Day, StartDate, EndDate) <= 0)
            return 0;
        switch (CycType)
        {
            case "byWeek":
                // The end is moved one day later so that a range ending on a period's last day is
                // measured up to the next period's first day. For the month cycle, 2024-01-01 to
                // 2024-01-31 is measured to 2024-02-01.
                lngCycCnt = DateTimeEx.DateDiff(DateInterval.WeekOfYear, StartDate, EndDate.AddDays(1));
                break;
            case "byMonth":
                lngCycCnt = DateTimeEx.DateDiff(DateInterval.Month, StartDate, EndDate.AddDays(1));
                break;
            case "byQuarter":
                lngCycCnt = DateTimeEx.DateDiff(DateInterval.Quarter, StartDate, EndDate.AddDays(1));
                break;
            case "byYear":
                lngCycCnt = DateTimeEx.DateDiff(DateInterval.Year, StartDate, EndDate.AddDays(1));
                break;
            default:
                break;
        }
        return lngCycCnt;
    }

    /// <summary>
    /// Returns the first rule that fails as a user message, or an empty string when all pass. The
    /// checks run in this order: group selection, date format, cycle count, date order, then cycle
    /// boundaries.
    /// </summary>
    private string CheckConds()
    {
        if (this.radlType.SelectedValue == "1" && this.lstSearchIn.Items.Count == 0)
            return "请添加客户群！";

        if (!DateTimeEx.IsDate(this.txtStartDate.Text))
            return "开始日期格式错误！";

        if (!DateTimeEx.IsDate(this.txtEndDate.Text))
            return "结束日期格式错误！";

        // Converted only after both IsDate checks have passed.
        DateTime StartDate = Convert.ToDateTime(this.txtStartDate.Text);
        DateTime EndDate = Convert.ToDateTime(this.txtEndDate.Text);

        if (this.GetCycCnt(StartDate, EndDate, this.radlCyc.SelectedValue) <= 0)
        {
            return "你所设定的报表日期区间还不足一个报表周期（" + this.radlCyc.SelectedItem.Text + "），请选择合理的日期区间或周期！";
        }

        if (DateTimeEx.DateDiff(DateInterval.Day, StartDate, EndDate) < 0)
            return "结束日期不能小于开始日期！";



        switch (this.radlCyc.SelectedValue)
        {
            case "byWeek":
                break;
            case "byMonth":
                // The month cycle needs the start on day 1 and the end on the last day of its
                // month, as in 2024-02-01 to 2024-04-30.
                if (StartDate.Day != 1)
                    return "提示：选定的报表周期为“月”，报表的开始日期应为月初日期！";
                else
                {
                    if (DateTimeEx.DateDiff(DateInterval.Day, EndDate, DateTimeEx.GetEndofMonthDate(EndDate)) != 0)
                        return "提示：选定的报表周期为“月”，报表的结束日期应为月末日期！";
                }
                break;
            case "byQuarter":
                // A quarter start must fall on day 1 of month 1, 4, 7 or 10 (month % 3 == 1). A
                // quarter end must fall on the last day of month 3, 6, 9 or 12.
                if (StartDate.Month % 3 != 1 || StartDate.Day != 1)
                    return "提示：选定的报表周期为“季度”，报表的开始日期应为季度初日期！";
                else
                {
                    if (EndDate.Month % 3 != 0 ||
                    DateTimeEx.DateDiff(DateInterval.Day, EndDate, DateTimeEx.GetEndofMonthDate(EndDate)) != 0)
                        return "提示：选定的报表周期为“季度”，报表的结束日期应为季度末日期！";
                }
                break;
            case "byYear":
                // The year cycle needs the range to run from January 1 to December 31.
                if (((StartDate.Month != 1) || (StartDate.Day != 1)))
                    return "提示：选定的报表周期为“年度”，报表的开始时间应为年度初日期(1月1日)！";
                else
                {
                    if ((EndDate.Month != 12) || (EndDate.Day != 31))
                        return "提示：选定的报表周期为“年度”，报表的结束日期应为年度末日期(12月31日)！";
                }
                break;
            default:
                break;
        }
        return string.Empty;
    }
    /// <summary>
    /// 调整报表开始日期
    /// </summary>
    private void AdjustStartDate()
    {
        // Any parse failure goes to the empty catch, which leaves both boxes as they were.
        try
        {
            DateTime StartDate = Convert.ToDateTime(this.txtStartDate.Text);
            DateTime EndDate = Convert.ToDateTime(this.txtEndDate.Text);
            switch (this.radlCyc.SelectedValue)
            {
                case "byWeek":
                    // Moves the end forward to Saturday. DayOfWeek counts Sunday as 0, so a
                    // Wednesday (3) gains 6 - 3 = 3 days.
                    EndDate = EndDate.AddDays(Convert.ToDouble(6 - (int)EndDate.DayOfWeek));
                    // When the span reaches 168 weeks, the start is pulled to 167 days before the
                    // snapped end.
                    if (DateTimeEx.DateDiff(DateInterval.Week, StartDate, EndDate) >= 168)
                        StartDate = EndDate.AddDays(-167);
                    break;
                case "byMonth":
                    EndDate = DateTimeEx.GetEndofMonthDate(EndDate);
                    if (DateTimeEx.DateDiff(DateInterval.Month, StartDate, EndDate) >= 12)
                        StartDate = EndDate.AddMonths(-12).AddDays(1);
                    break;
                case "byQuarter":
                    // Rebuilds the end as month 3q of its year, where q is the quarter number,
                    // then takes that month's last day; q = 2 gives June 30.
                    EndDate = DateTimeEx.GetEndofMonthDate(Convert.ToDateTime(EndDate.Year.ToString() + "-" + Convert.ToString(DateTimeEx.Quarter(EndDate) * 3) + "-1"));
                    if (DateTimeEx.DateDiff(DateInterval.Quarter, StartDate, EndDate) >= 12)
                        StartDate = EndDate.AddMonths(-36).AddDays(1);
                    break;
                case "byYear":
                    // The year cycle snaps the end to December 31, and spans of ten or more years
                    // are cut to the ten years ending there.
                    EndDate = Convert.ToDateTime(EndDate.Year.ToString() + "-12-31");
                    if (DateTimeEx.DateDiff(DateInterval.Year, StartDate, EndDate) >= 10)
                        StartDate = EndDate.AddYears(-10).AddDays(1);
                    break;
                default:
                    break;
            }
            // Written back with ToShortDateString, so the text follows the current thread
            // culture's date format.
            this.txtStartDate.Text = StartDate.ToShortDateString();
            this.txtEndDate.Text = EndDate.ToShortDateString();
        }
        catch
        { }
    }
    /// <summary>
    /// 调整报表结束日期
    /// </summary>
    private void AdjustEndDate()
    {
        try
        {
            DateTime StartDate = Convert.ToDateTime(this.txtStartDate.Text);
            DateTime EndDate = Convert.ToDateTime(this.txtEndDate.Text);
            switch (this.radlCyc.SelectedValue)
            {
                case "byWeek":
                    // Moves the start back to Sunday, so a Wednesday (3) loses 3 days.
                    StartDate = StartDate.AddDays(Convert.ToDouble(StartDate.DayOfWeek) * -1);
                    // When the span reaches 168 weeks, the end becomes 167 days after the snapped
                    // start.
                    if (DateTimeEx.DateDiff(DateInterval.Week, StartDate, EndDate) >= 168)
                        EndDate = StartDate.AddDays(167);
                    break;
                case "byMonth":
                    // Snaps the start to the 1st of its month. A span of twelve or more months is
                    // cut so that the end is one day before the same date a year later; 2024-03-01
                    // gives 2025-02-28.
                    StartDate = Convert.ToDateTime(StartDate.Year.ToString() + "-" + StartDate.Month.ToString() + "-01");
                    if (DateTimeEx.DateDiff(DateInterval.Month, StartDate, EndDate) >= 12)
                        EndDate = StartDate.AddMonths(12).AddDays(-1);
                    break;
                case "byQuarter":
                    // Month 3q - 2 is the first month of quarter q, so q = 3 gives July 1. Spans
                    // of twelve or more quarters end 36 months later minus one day.
                    StartDate = Convert.ToDateTime(StartDate.Year.ToString() + "-" + Convert.ToString(DateTimeEx.Quarter(StartDate) * 3 - 2) + "-01");
                    if (DateTimeEx.DateDiff(DateInterval.Quarter, StartDate, EndDate) >= 12)
                        EndDate = StartDate.AddMonths(36).AddDays(-1);
                    break;
                case "byYear":
                    // The year cycle snaps the start to January 1 and caps the span at ten years.
                    StartDate = Convert.ToDateTime(StartDate.Year.ToString() + "-01-01");
                    if (DateTimeEx.DateDiff(DateInterval.Year, StartDate, EndDate) >= 10)
                        EndDate = StartDate.AddYears(10).AddDays(-1);
                    break;
                default:
                    break;
            }
            this.txtStartDate.Text = StartDate.ToShortDateString();
            this.txtEndDate.Text = EndDate.ToShortDateString();
        }
        catch
        { }
    }
    /// <summary>
    /// Editing the start snaps the start and caps the end; editing the end snaps the end and caps
    /// the start.
    /// </summary>
    protected void txtStartDate_TextChanged(object sender, EventArgs e)
    {
        this.AdjustEndDate();
    }
    protected void txtEndDate_TextChanged(object sender, EventArgs e)
    {
        this.AdjustStartDate();
    }

    protected void btnAdd_Click(object sender, EventArgs e)
    {
        this.lstSearchInBind();
    }

    /// <summary>
    /// 把客户群搜索页面选定的客户群添加进已选择列表
    /// </summary>
    private void lstSearchInBind()
    {
        // Nothing is added when no group selection is stored in session.
        if (Session["SelectedCustGroups"] == null)
            return;
        colCustGroup custgroups = (colCustGroup)Session["SelectedCustGroups"];
        bool blnFind = false;
        foreach (Lorrolio.CRMS.Entities.CustomerGroupData.CustomerGroupData custgroup in custgroups)
        {
            // Reset for each group. The inner loop compares the group key, as a string, with each
            // listed value, so groups already listed are not added again.
            blnFind = false;
            foreach (ListItem li in this.lstSearchIn.Items)
            {
                if (custgroup.CgCustGrpKey.ToString() == li.Value)
                {
                    blnFind = true; break;
                }
            }
            if (!blnFind)
            {
                ListItem li = new ListItem();
                li.Value = custgroup.CgCustGrpKey.ToString();
                li.Text = custgroup.CgGrpDesc;
                this.lstSearchIn.Items.Add(li);
            }
        }
        // The remove button is enabled only while the list has items.
        if (lstSearchIn.Items.Count > 0)
            this.btnRemove.Enabled = true;
        else
            this.btnRemove.Enabled = false;
    }

    protected void btnRemove_Click(object sender, EventArgs e)
    {
        try
        {
            // The count is taken before the loop. Each removal shifts later items down by one, so
            // i - removeCnt points at the original i-th item. With A, B and C listed and A and B
            // selected, index 0 is removed twice and C is then checked at index 0.
            int count = this.lstSearchIn.Items.Count;
            int removeCnt = 0;
            for (int i = 0; i < count; i++)
            {
                if (this.lstSearchIn.Items[i - removeCnt].Selected)
                {
                    this.lstSearchIn.Items.Remove(this.lstSearchIn.Items[i - removeCnt]);
                    removeCnt++;
                }
            }
            // A prompt is shown when nothing was selected.
            if (removeCnt == 0)
                this.DisplayClientMessage("请选择要移除的项!");
            if (this.lstSearchIn.Items.Count == 0)
                this.btnRemove.Enabled = false;
        }
        catch (Exception ex)
        {
            this.DisplayClientMessage(ex.Message);
        }
        
    }
    protected void chkShowData_CheckedChanged(object sender, EventArgs e)
    {
        this.pnlData.Visible = this.chkShowData.Checked;
    }
    protected void radlType_SelectedIndexChanged(object sender, EventArgs e)
    {
        // Value "0" clears the group list and disables both buttons, so RunReport passes an empty
        // group list. Value "1" enables adding, and enables removing only when items remain.
        if (this.radlType.SelectedValue == "0")
        {
            lstSearchIn.Items.Clear();
            this.btnAdd.Enabled = false;
            this.btnRemove.Enabled = false;
        }
        else if (this.radlType.SelectedValue == "1")
        {
            this.btnAdd.Enabled = true;
            if (lstSearchIn.Items.Count > 0)
                this.btnRemove.Enabled = true;
            else
                this.btnRemove.Enabled = false;
        }
    }
}
