/*
 * Builds a customer-loss report for a date range split into week, month, quarter or year cycles,
 * optionally limited to a list of customer groups. On first load it fills default dates and the
 * loss-period drop-down for the default cycle, and wires two modal dialogs to buttons.
 * btnQuery_Click shows the chart panel and calls RunReport, which first snaps the dates with
 * AdjustEndDate and then validates them with CheckConds. If they pass, it asks MIAReportsBA for a
 * DataTable, binds it to the report viewer and grid, and keeps it in Session. Cycle changes and
 * date edits call AdjustStartDate or AdjustEndDate, which keep the range on cycle boundaries and
 * within a maximum length.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Data;
using Lorrolio.CRMS.BLL.MarketAnalysis.CustomerGroup;
using Lorrolio.CRMS.BLL.MarketAnalysis.Reports;
using Lorrolio.CRMS.BLL;
using Lorrolio.CRMS.Entities.CustomerGroupData;
using Microsoft.Reporting.WebForms;
using Lorrolio.CRMS.Common;

public partial class MarketAnalysis_Usercontrols_RptCustLost : UserControlBase
{
    /// <summary>
    /// One report service instance per control instance, used only by RunReport.
    /// </summary>
    private MIAReportsBA bal = new MIAReportsBA();
    protected void Page_Load(object sender, EventArgs e)
    {
        // Defaults are set only on the first request, so postbacks keep the user's dates, cycle
        // and loss-period choice.
        if (!IsPostBack)
        {
            // The date boxes are read-only in the browser and get their values through the
            // calendar() script call, so server code still validates them with IsDate.
            this.txtStartDate.Attributes.Add("onclick", "calendar()");
            this.txtStartDate.Attributes.Add("readonly", "readOnly");
            this.txtEndDate.Attributes.Add("onclick", "calendar()");
            this.txtEndDate.Attributes.Add("readonly", "readOnly");
            // The default range runs from January 1 of the current year to the last day of the
            // current month; for example, a visit in mid-May gives January 1 to May 31.
            this.txtStartDate.Text = DateTime.Today.Year.ToString() + "-01-01";
            this.lblCompany.Text = CompanyName;
            this.txtEndDate.Text = DateTimeEx.GetEndofMonthDate(DateTime.Today).ToShortDateString();
            // The drop-down must be filled for the default cycle before any query, because
            // RunReport derives the loss period from its SelectedIndex.
            ddlLostDefBind(this.radlCyc.SelectedValue);
            PageBase.ShowModalDialog((WebControl)this.btnAdd, "选择客户群", "MarketAnalysis/CustomerGroup/SelectCustomerGroup.aspx", 800, 600, true);
            PageBase.ShowModalDialog((WebControl)this.btnShowData, "报表数据", "MarketAnalysis/Reports/ReportData.aspx?ReportName=CustLost", 420, 600, true);
            // Clears report data left in the session by an earlier use of the control.
            Session["CurrentReportData"] = null;
            // The preview panel stays up until a query; RunReport does nothing unless pnlChart is
            // visible.
            this.pnlChart.Visible = false;
            this.pnlPreview.Visible = true;
        }

    }
    #region 功能函数
    /// <summary>
    /// Resets the control to its pre-query state by hiding the data and print buttons and swapping
    /// the chart panel back to the preview.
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
        // Only runs after btnQuery_Click has made the chart panel visible.
        if (!pnlChart.Visible) return;
        // The dates are snapped before validation so CheckConds sees aligned values; for example,
        // a byMonth start on the 15th is moved to the 1st before the month-start check runs.
        this.AdjustEndDate();
        string sMessage = CheckConds();
        // On any validation message the control returns to the preview state, with no data or
        // print buttons.
        if (!string.IsNullOrEmpty(sMessage))
        {
            DisplayClientMessage(sMessage);
            pnlChart.Visible = false;
            btnShowData.Visible = false;
             btnPrint.Visible = false; 
            pnlPreview.Visible = true;
            return;
        }

        // Parsing relies on the IsDate checks already done in CheckConds.
        DateTime dStartDate = Convert.ToDateTime(this.txtStartDate.Text);
        DateTime dEndDate = Convert.ToDateTime(this.txtEndDate.Text);
        DateInterval dtDEnd = DateInterval.Month;
        double lostType = 1;
        // The loss period in cycles is the 1-based position of the selected drop-down item, so the
        // third month entry means 3 months.
        lostType = this.ddlLostDef.SelectedIndex + 1;

        switch (this.radlCyc.SelectedValue)
        {
            // The week list has 12 entries, and the last two stand for twenty and thirty weeks, so
            // positions 11 and 12 are remapped. For example, choosing the 11th item gives 11,
            // which becomes 20.
            case "byWeek":
                dtDEnd = DateInterval.WeekOfYear;
                //20周
                if (lostType == 11)
                {
                    lostType = 20;
                }
                //30周
                if (lostType == 12)
                {
                    lostType = 30;
                }
                break;
            case "byMonth":
                dtDEnd = DateInterval.Month;
                break;
            case "byQuarter":
                dtDEnd = DateInterval.Quarter;
                break;
            case "byYear":
                dtDEnd = DateInterval.Year;
                break;
        }
        // Builds a comma-joined list of customer group keys; keys 5 and 9 give "5,9", and an empty
        // list gives an empty string.
        string sCustGrp = string.Empty;
        foreach (ListItem li in this.lstCustGroup.Items)
        {
            sCustGrp += li.Value.ToString() + ",";
        }
        // Drops the trailing comma. With no items the string stays empty, and that empty string is
        // what gets passed on.
        if (sCustGrp.Length > 1) sCustGrp = sCustGrp.Substring(0, sCustGrp.Length - 1);
        DataTable data = bal.GetRptCustLost(dStartDate, dEndDate, dtDEnd, lostType, sCustGrp);
       
        // The data source name must match the dataset name in the local report definition.
        ReportDataSource rds = new ReportDataSource("DataSet_DataTable", data);
        // Clearing first stops repeated queries from stacking data sources on the viewer.
        this.rvMain.LocalReport.DataSources.Clear();
        this.rvMain.LocalReport.DataSources.Add(rds);
        this.rvMain.LocalReport.Refresh();
        this.gvResult.DataSource = data;
        this.gvResult.DataBind();
        // The raw data grid follows the checkbox, as chkShowData_CheckedChanged also does.
        this.pnlData.Visible = this.chkShowData.Checked;
       
        // The table is kept in the session under the same key that Page_Load clears.
        Session["CurrentReportData"] = data;
        this.btnShowData.Visible = true;
        this.btnPrint.Visible = true; 
    }
    protected void radlCyc_SelectedIndexChanged(object sender, EventArgs e)
    {
        // Rebuilding the drop-down resets the loss period to its first entry. The end date is
        // snapped from the start first, then the start is snapped from the possibly moved end.
        ddlLostDefBind(this.radlCyc.SelectedValue);
        this.AdjustEndDate();
        this.AdjustStartDate();
    }
    /// <summary>
    /// Fills the loss-period items for the given cycle; an unrecognised cycle leaves the list
    /// empty.
    /// </summary>
    private void ddlLostDefBind(string cycType)
    {
        this.ddlLostDef.Items.Clear();
        switch (cycType)
        {
            case "byWeek":
                this.ddlLostDef.Items.Add("一周");
                this.ddlLostDef.Items.Add("二周");
                this.ddlLostDef.Items.Add("三周");
                this.ddlLostDef.Items.Add("四周");
                this.ddlLostDef.Items.Add("五周");
                this.ddlLostDef.Items.Add("六周");
                this.ddlLostDef.Items.Add("七周");
                this.ddlLostDef.Items.Add("八周");
                this.ddlLostDef.Items.Add("九周");
                this.ddlLostDef.Items.Add("十周");
                this.ddlLostDef.Items.Add("二十周");
                this.ddlLostDef.Items.Add("三十周");
                return;
            case "byMonth":
                this.ddlLostDef.Items.Add("一个月");
                this.ddlLostDef.Items.Add("二个月");
                this.ddlLostDef.Items.Add("三个月");
                this.ddlLostDef.Items.Add("四个月");
                this.ddlLostDef.Items.Add("五个月");
                this.ddlLostDef.Items.Add("六个月");
                this.ddlLostDef.Items.Add("七个月");
                this.ddlLostDef.Items.Add("八个月");
                this.ddlLostDef.Items.Add("九个月");
                this.ddlLostDef.Items.Add("十个月");
                this.ddlLostDef.Items.Add("十一个月");
                this.ddlLostDef.Items.Add("十二个月");
                return;
            case "byQuarter":
                this.ddlLostDef.Items.Add("一季度");
                this.ddlLostDef.Items.Add("二季度");
                this.ddlLostDef.Items.Add("三季度");
                this.ddlLostDef.Items.Add("四季度");
                return;
            case "byYear":
                this.ddlLostDef.Items.Add("一年");
                this.ddlLostDef.Items.Add("二年");
                this.ddlLostDef.Items.Add("三年");
                this.ddlLostDef.Items.Add("四年");
                return;
        }
    }

    protected void btnQuery_Click(object sender, EventArgs e)
    {
        this.pnlPreview.Visible = false;
        this.pnlChart.Visible = true;
        RunReport();
    }    
    /// <summary>
    /// Counts whole cycles in the range. One day is added to the end date so the end is treated as
    /// inclusive; for example, January 1 to January 31 byMonth is measured up to February 1. An
    /// unrecognised cycle returns 0.
    /// </summary>
    private long GetCycCnt(DateTime StartDate, DateTime EndDate, string CycType)
    {
        long cycles=0;
        // A same-day or reversed range gives 0, which CheckConds reports as shorter than one
        // cycle.
        if (DateTimeEx.DateDiff(DateInterval.Day, StartDate, EndDate) <= 0) return 0;
        switch (CycType )
        {
            case "byWeek":
                cycles = DateTimeEx.DateDiff(DateInterval.WeekOfYear, StartDate, EndDate.AddDays(1));                
                break;

            case "byMonth":
                cycles = DateTimeEx.DateDiff(DateInterval.Month, StartDate, EndDate.AddDays(1));
                break;

            case "byQuarter":
                cycles = DateTimeEx.DateDiff(DateInterval.Quarter, StartDate, EndDate.AddDays(1));
                break;

            case "byYear":
                cycles = DateTimeEx.DateDiff(DateInterval.Year, StartDate, EndDate.AddDays(1));
                break;
        }
        return cycles;
    }
   
    /// <summary>
    /// 检查参数
    /// </summary>
    /// <returns></returns>
    private string CheckConds()
    {
        // Returns the first failing message in check order, or an empty string when all checks
        // pass. Type "1" means the report is limited to groups, so at least one group is required.
        if (this.radlType.SelectedValue=="1" && this.lstCustGroup.Items.Count == 0)
        {
            return "请添加客户群！";
        }
        if (!DateTimeEx.IsDate(this.txtStartDate.Text))
        {
            return "开始日期格式错误！";
        }
        if (!DateTimeEx.IsDate(this.txtEndDate.Text))
        {
            return "结束日期格式错误！";
        }
        DateTime dStartDate = Convert.ToDateTime(this.txtStartDate.Text);
        DateTime dEndDate = Convert.ToDateTime(this.txtEndDate.Text);
        if (GetCycCnt(dStartDate, dEndDate, this.radlCyc.SelectedValue) <= 0)
        {
            return "你所设定的报表日期区间还不足一个报表周期（" + this.radlCyc.SelectedItem.Text + "），请选择合理的日期区间或周期！";
        }
        if (DateTimeEx.DateDiff(DateInterval.Day, dStartDate, dEndDate) < 0)
        {
            return "结束日期不能小于开始日期！";
        }
        // These are the boundary rules for each cycle. Weeks have none here because AdjustEndDate
        // has already moved the start back to a Sunday.
        switch (this.radlCyc.SelectedValue)
        {
            case "byWeek":
                break;

            case "byMonth":
                if (dStartDate.Day != 1)
                {
                    return "提示：选定的报表周期为“月”，报表的开始日期应为月初日期！";
                }
                if (DateTimeEx.DateDiff(DateInterval.Day, dEndDate, DateTimeEx.GetEndofMonthDate(dEndDate)) != 0)
                {
                    return "提示：选定的报表周期为“月”，报表的结束日期应为月末日期！";
                }
                break;

            case "byQuarter":
                // A quarter must start on day 1 of month 1, 4, 7 or 10 (Month % 3 == 1) and end on
                // the last day of month 3, 6, 9 or 12.
                if (((dStartDate.Month % 3) != 1) || (dStartDate.Day != 1))
                {
                    return "提示：选定的报表周期为“季度”，报表的开始日期应为季度初日期！";
                }
                if (((dEndDate.Month % 3) != 0) || (DateTimeEx.DateDiff(DateInterval.Day, dEndDate, DateTimeEx.GetEndofMonthDate(dEndDate)) != 0))
                {
                    return "提示：选定的报表周期为“季度”，报表的结束日期应为季度末日期！";
                }
                break;

            case "byYear":
                if ((dStartDate.Month != 1) || (dStartDate.Day != 1))
                {
                    return "提示：选定的报表周期为“年度”，报表的开始时间应为年度初日期(1月1日)！";
                }
                // 0x1f is 31, so the year must end on December 31.
                if ((dEndDate.Month != 12) || (dEndDate.Day != 0x1f))
                {
                    return "提示：选定的报表周期为“年度”，报表的结束日期应为年度末日期(12月31日)！";
                }
                break;
        }
        return string.Empty;
    }
    /// <summary>
    /// 根据结束日期调整开始日期
    /// </summary>
    private void AdjustStartDate()
    {
        // Snaps the end date forward to the end of its cycle, then pulls the start date forward if
        // the span reaches the limit, and rewrites both boxes. Any parse failure leaves both boxes
        // unchanged.
        try
        {
            DateTime dSDate = Convert.ToDateTime(this.txtStartDate.Text);
            DateTime dEDate = Convert.ToDateTime(this.txtEndDate.Text);
            switch (this.radlCyc.SelectedValue)
            {
                case "byWeek":
                    // DayOfWeek counts Sunday as 0, so adding 6 minus it lands on Saturday; a
                    // Wednesday (3) moves 3 days ahead.
                    dEDate = dEDate.AddDays(6 - (double)dEDate.DayOfWeek);
                    // 0xa8 is 168 days, or 24 weeks. The new start is 167 days before the
                    // Saturday, which is the Sunday that makes exactly 24 inclusive weeks.
                    if (DateTimeEx.DateDiff(DateInterval.DayOfYear, dSDate, dEDate) >= 0xa8L)
                    {
                        dSDate = dEDate.AddDays(-167);
                    }
                    break;

                case "byMonth":
                    dEDate = DateTimeEx.GetEndofMonthDate(dEDate);
                    if (DateTimeEx.DateDiff(DateInterval.Month, dSDate, dEDate) >= 12L)
                    {
                        // Keeps exactly 12 months ending at dEDate; for example, an end of
                        // December 31 gives a start of January 1 of the same year.
                        dSDate = dEDate.AddMonths(-12).AddDays(1);
                    }
                    break;

                case "byQuarter":
                    {
                        // Moves the end to the last day of the quarter's final month; a quarter
                        // number of 2 builds month 6 and then takes June's last day.
                        dEDate = DateTimeEx.GetEndofMonthDate(Convert.ToDateTime(dEDate.Year.ToString() + "-" + Convert.ToString(DateTimeEx.Quarter(dEDate) * 3) + "-1"));
                        if (DateTimeEx.DateDiff(DateInterval.Quarter, dSDate, dEDate) >= 12L)
                        {
                            // The limit of 12 quarters is 36 months.
                            dSDate = dEDate.AddMonths(-36).AddDays(1);
                        }
                        break;
                    }
                    
                case "byYear":
                    dEDate = Convert.ToDateTime(dEDate.Year.ToString() + "-12-31");
                    if (DateTimeEx.DateDiff(DateInterval.Year, dSDate, dEDate) >= 10L)
                    {
                        // The limit is 10 years ending at December 31.
                        dSDate = dEDate.AddYears(-10).AddDays(1);
                    }
                    break;
            }
            this.txtStartDate.Text = dSDate.ToShortDateString();
            this.txtEndDate.Text = dEDate.ToShortDateString();
        }
        catch
        {
        }
    }
    /// <summary>
    /// 根据开始日期调整结束日期
    /// </summary>
    private void AdjustEndDate()
    {
        // Mirrors AdjustStartDate. It snaps the start back to the beginning of its cycle, then
        // pulls the end back if the span reaches the limit. Any parse failure leaves both boxes
        // unchanged.
        try
        {
            DateTime dSDate = Convert.ToDateTime(this.txtStartDate.Text);
            DateTime dEDate = Convert.ToDateTime(this.txtEndDate.Text);
            switch (this.radlCyc.SelectedValue)
            {
                case "byWeek":
                    // Subtracting DayOfWeek moves the start back to Sunday; a Wednesday (3) goes
                    // back 3 days.
                    dSDate = dSDate.AddDays((double)dSDate.DayOfWeek * -1.0);
                    if (DateTimeEx.DateDiff(DateInterval.DayOfYear, dSDate, dEDate) >= 0xa8L)
                    {
                        // The end becomes the Saturday 167 days later, which is 24 inclusive
                        // weeks.
                        dEDate = dSDate.AddDays(167);
                    }
                    break;

                case "byMonth":
                    {
                        dSDate = Convert.ToDateTime(dSDate.Year.ToString() + "-" + dSDate.Month.ToString() + "-01");
                        if (DateTimeEx.DateDiff(DateInterval.Month, dSDate, dEDate) >= 12L)
                        {
                            dEDate = dSDate.AddMonths(12).AddDays(-1);
                        }
                        break;
                    }
                    
                case "byQuarter":
                    {
                        // Quarter times 3 minus 2 gives the first month of the quarter; quarter 3
                        // gives month 7.
                        dSDate = Convert.ToDateTime(dSDate.Year.ToString() + "-" + Convert.ToString(DateTimeEx.Quarter(dSDate) * 3 - 2) + "-01");
                        if (DateTimeEx.DateDiff(DateInterval.Quarter, dSDate, dEDate) >= 12L)
                        {
                            dEDate = dSDate.AddMonths(36).AddDays(-1);
                        }
                        break;
                    }


                case "byYear":
                    dSDate = Convert.ToDateTime(dSDate.Year.ToString() + "-01-01");
                    if (DateTimeEx.DateDiff(DateInterval.Year, dSDate, dEDate) >= 10L)
                    {
                        dEDate = dSDate.AddYears(10).AddDays(-1);
                    }
                    break;
            }
            this.txtStartDate.Text = dSDate.ToShortDateString();
            this.txtEndDate.Text = dEDate.ToShortDateString();
        }
        catch
        {
        }
    }

    /// <summary>
    /// Editing the start adjusts the end, and editing the end adjusts the start, so the box the
    /// user just set stays as the anchor apart from its own snapping.
    /// </summary>
    protected void txtStartDate_TextChanged(object sender, EventArgs e)
    {
        this.AdjustEndDate();
    }
    protected void txtEndDate_TextChanged(object sender, EventArgs e)
    {
        this.AdjustStartDate();
    }
    #endregion

    #region 客户群操作
    /// <summary>
    /// 添加客户群
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnAdd_Click(object sender, EventArgs e)
    {
        lstCustGroupBind();
    }
    /// <summary>
    /// Merges the groups stored in Session into the list box, skipping any whose key is already
    /// listed. It then enables btnRemove only when the list has items.
    /// </summary>
    private void lstCustGroupBind()
    {
        // With no selection stored in the session, the list is left as it is.
        if (Session["SelectedCustGroups"] == null)
        {
            return;
        }
        colCustGroup sGrps = (colCustGroup)Session["SelectedCustGroups"];
        bool isExist = false;
        foreach (CustomerGroupData cg in sGrps)
        {
            isExist = false;
            foreach (ListItem li in this.lstCustGroup.Items)
            {
                if (cg.CgCustGrpKey.ToString().Equals(li.Value))
                {
                    isExist = true;
                    break;
                }
            }
            if (!isExist)
            {
                ListItem li = new ListItem();
                li.Value = cg.CgCustGrpKey.ToString();
                li.Text = cg.CgGrpDesc;
                this.lstCustGroup.Items.Add(li);
            }
        }
        if (this.lstCustGroup.Items.Count > 0)
            this.btnRemove.Enabled = true;
        else
            this.btnRemove.Enabled = false;
    }
    /// <summary>
    /// 移除已选择的客户群
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnRemove_Click(object sender, EventArgs e)
    {
        try
        {
            int iCount = this.lstCustGroup.Items.Count;
            int iMoved = 0;

            // iMoved offsets the index for items already removed. For A, B, C with A and B
            // selected: i=0 removes A; i=1 reads index 0 and removes B; i=2 reads index 0, which
            // is C, and keeps it.
            for (int i = 0; i < iCount; i++)
            {
                if (this.lstCustGroup.Items[i - iMoved].Selected)
                {
                    this.lstCustGroup.Items.Remove(this.lstCustGroup.Items[i - iMoved]);
                    iMoved = iMoved + 1;
                }
            }
            // If nothing was selected, the user is asked to pick items, and the list is not
            // changed.
            if (iMoved == 0)
            {
                DisplayClientMessage("请选择要移除的项!");
            }
            if (this.lstCustGroup.Items.Count == 0)
            {
                this.btnRemove.Enabled = false;
            }
        }
        catch (Exception ex)
        {
            DisplayClientMessage(ex.Message);
        }
    }
    #endregion

    #region 页面事件
    protected void chkShowData_CheckedChanged(object sender, EventArgs e)
    {
        this.pnlData.Visible = this.chkShowData.Checked;
    }
    protected void radlType_SelectedIndexChanged(object sender, EventArgs e)
    {
        // Choosing type "0" empties the group list and disables both buttons. Choosing "1"
        // re-enables Add, and enables Remove only if groups are listed.
        if (this.radlType.SelectedValue == "0")
        {
            this.lstCustGroup.Items.Clear();
            this.btnAdd.Enabled = false;
            this.btnRemove.Enabled = false;
        }
        else if (this.radlType.SelectedValue == "1")
        {
            this.btnAdd.Enabled = true;
            if (this.lstCustGroup.Items.Count > 0)
                this.btnRemove.Enabled = true;
            else
                this.btnRemove.Enabled = false;
        }
    }
    #endregion
}
