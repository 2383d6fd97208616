/*
 * Lets the user choose one product, a date range and a week, month, quarter or year period, and
 * shows the rows from MIAReportsBA.GetRptSingleProductSalesQuantity in a local ReportViewer
 * report. The date boxes are re-snapped to period boundaries and capped in length whenever either
 * date or the period changes. btnQuery_Click shows the chart panel and calls RunReport, which
 * normalises, validates through CheckConds, fetches the table, binds it and stores it in session
 * under "CurrentReportData".
 */
using System;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities.MarketAnalysis;
using Microsoft.Reporting.WebForms;


using Lorrolio.CRMS.BLL.MarketAnalysis.Reports;

/// <summary>
/// 描述：产品销量统计报表-单产品
/// 创建日期：2010-4-13
/// </summary>
public class MarketAnalysis_Usercontrols_RptSingleProductSalesQuantity : UserControlBase
{
    #region 控件定义
    protected TextBox txtStartDate;
    protected TextBox txtEndDate;
    protected TextBox txtProduct;
    protected ImageButton imgSelectProduct;
    protected HiddenField hfProductID;
    protected RadioButtonList radlCyc;
    protected Button btnShowData;
    protected Button btnPrint;
    protected Button btnQuery;
    protected Panel pnlCond1;
    protected Label lblDesc;
    protected Panel pnlPreview;
    protected Label lblCompany;
    protected ReportViewer rvMain;
    protected Panel pnlChart;
    #endregion

    #region 全局变量定义
    /// <summary>
    /// One business-layer object per control instance, used by RunReport for the data fetch.
    /// </summary>
    MIAReportsBA bal = new MIAReportsBA();
    #endregion

    #region 事件处理
    protected void Page_Load(object sender, EventArgs e)
    {
        // Setup runs on the first request only; on postbacks the user's dates and product are left
        // as posted.
        if (!IsPostBack)
        {
            this.txtStartDate.Attributes.Add("onclick", "calendar()");
            // The readonly attribute stops typing, so the calendar() script on click is the way
            // dates get entered.
            this.txtStartDate.Attributes.Add("readonly", "readOnly");
            this.txtEndDate.Attributes.Add("onclick", "calendar()");
            this.txtEndDate.Attributes.Add("readonly", "readOnly");

            // January 1 of this year through the end of the current month is the starting range;
            // it is month-aligned, so a month report passes validation as loaded.
            this.txtStartDate.Text = DateTime.Today.Year.ToString() + "-01-01";
            this.txtEndDate.Text = DateTimeEx.GetEndofMonthDate(DateTime.Today).ToShortDateString();

            lblCompany.Text = CompanyName;
            PageBase.ShowModalDialog(btnShowData, "报表数据", "MarketAnalysis/Reports/ReportData.aspx?ReportName=SingleProductSalesQuantity",
               420, 600, true);

            PageBase.ShowModalDialog(imgSelectProduct, "选择产品", "MarketAnalysis/Product/ProductSearch.aspx?SearchType=SearchSingle ",
              800, 600, true);

            // Nulls any table a previous report left in session, and the control opens in preview
            // state.
            this.Session.Contents["CurrentReportData"] = null;
            this.pnlChart.Visible = false;
            this.pnlPreview.Visible = true;
        }
    }

    public void HiddenShowDataButton()
    {
        // Resets to the preview state, the same one RunReport sets when validation fails.
        btnShowData.Visible = false;
        btnPrint.Visible = false;
        pnlChart.Visible = false;
        pnlPreview.Visible = true;
    }

    /// <summary>
    /// 设置报表参数并运行报表
    /// </summary>
    protected void RunReport()
    {
        // Guarded on chart visibility, which only btnQuery_Click sets before calling here.
        if (!pnlChart.Visible)
            return;

        // Snapping the start and capping the end first means validation and the query both use the
        // adjusted range shown in the boxes.
        this.AdjustEndDate();
        /*
         * 输入条件有效性检查
         * 
         */
        string retstr = this.CheckConds();
        if (!String.IsNullOrEmpty(retstr))
        {
            this.DisplayClientMessage(retstr);
            this.pnlChart.Visible = false;
            btnShowData.Visible = false;
            btnPrint.Visible = false;
            this.pnlPreview.Visible = true;
            return;
        }


        // Both texts were accepted by DateTimeEx.IsDate in CheckConds before they are parsed here.
        DateTime dStartDate = Convert.ToDateTime(txtStartDate.Text);
        DateTime dEndDate = Convert.ToDateTime(txtEndDate.Text);
        // Month remains the period if the radio value is none of the four handled values.
        DateInterval cycType = DateInterval.Month;

        switch (radlCyc.SelectedValue)
        {
            case "byWeek":
                cycType = DateInterval.WeekOfYear;
                break;
            case "byMonth":
                cycType = DateInterval.Month;
                break;
            case "byQuarter":
                cycType = DateInterval.Quarter;
                break;
            case "byYear":
                cycType = DateInterval.Year;
                break;
        }

        //运行报表
        string strProductList = "'" + hfProductID.Value.Replace("'", "''") + "'";
        DataTable dtReport = this.bal.GetRptSingleProductSalesQuantity(dStartDate, dEndDate, cycType, strProductList);

        ReportDataSource rds = new ReportDataSource("DataSet_DataTable", dtReport);

        // Clearing before adding keeps one data source even when the query runs repeatedly.
        rvMain.LocalReport.DataSources.Clear();
        rvMain.LocalReport.DataSources.Add(rds);
        rvMain.LocalReport.Refresh();

        // The rendered table replaces whatever was stored under this key.
        this.Session.Contents["CurrentReportData"] = dtReport;

        btnShowData.Visible = true;
        btnPrint.Visible = true;
    }

    protected void radlCyc_SelectedIndexChanged(object sender, EventArgs e)
    {
        // The order matters: the start is snapped and the end capped first, then the end is
        // snapped and the start capped.
        AdjustEndDate();
        this.AdjustStartDate();
    }

    protected void btnQuery_Click(object sender, EventArgs e)
    {
        this.pnlPreview.Visible = false;
        this.pnlChart.Visible = true;

        this.RunReport();
    }
    #endregion

    #region 方法

    /// <summary>
    /// 计算日期区间内的周期数量
    /// </summary>
    /// <param name="StartDate">起始日期</param>
    /// <param name="EndDate">结束日期</param>
    /// <param name="CycType">时间周期类型
    /// <para>byWeek-按周</para>
    /// <para>byMonth-按月</para>
    /// <para>byQuarter-按季度</para>
    /// <para>byYear-按年</para>
    /// </param>
    /// <returns></returns>
    private long GetCycCnt(DateTime StartDate, DateTime EndDate, string CycType)
    {
        long cnt = 0;
        // A range whose end is not after its start counts as zero periods, and so does an unknown
        // CycType.
        if (DateTimeEx.DateDiff(DateInterval.Second, StartDate, EndDate) <= 0)
            return 0;

        switch (CycType)
        {
            case "byWeek":
                // The day after the end is used so that the end day itself is included; a range
                // that closes on a period's last day then reaches the next boundary and the period
                // counts.
                cnt = DateTimeEx.DateDiff(DateInterval.WeekOfYear, StartDate, EndDate.AddDays(1));
                break;
            case "byMonth":
                cnt = DateTimeEx.DateDiff(DateInterval.Month, StartDate, EndDate.AddDays(1));
                break;
            case "byQuarter":
                cnt = DateTimeEx.DateDiff(DateInterval.Quarter, StartDate, EndDate.AddDays(1));
                break;
            case "byYear":
                cnt = DateTimeEx.DateDiff(DateInterval.Year, StartDate, EndDate.AddDays(1));
                break;
        }
        return cnt;
    }

    /// <summary>
    /// 检查查询条件
    /// </summary>
    /// <returns></returns>
    private string CheckConds()
    {
        // The first failing check wins and its message is returned; passing all checks returns an
        // empty string.
        if (string.IsNullOrEmpty(hfProductID.Value))
        {
            return "请选择一个产品！";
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
        // Zero periods covers both a range shorter than one period and an end not after the start.
        if (GetCycCnt(dStartDate, dEndDate, radlCyc.SelectedValue) <= 0)
        {
            return "你所设定的报表日期区间还不足一个报表周期（" + radlCyc.SelectedItem.Text + "），请选择合理的日期区间或周期！";
        }
        if (DateTimeEx.DateDiff(DateInterval.Second, dStartDate, dEndDate)<0)
        {
            return "结束日期不能小于开始日期！";
        }

        switch (radlCyc.SelectedValue)
        {
            case "byWeek":
                break;
            case "byMonth":
                // For a month period the start day must be 1, and the end must equal the month end
                // that DateTimeEx.GetEndofMonthDate gives for it, to the second.
                if (dStartDate.Day != 1)
                {
                    return "提示：选定的报表周期为“月”，报表的开始日期应为月初日期！";
                }
                else if (DateTimeEx.DateDiff(DateInterval.Second, dEndDate, DateTimeEx.GetEndofMonthDate(dEndDate)) != 0)
                {
                    return "提示：选定的报表周期为“月”，报表的结束日期应为月末日期！";
                }
                break;
            case "byQuarter":
                // Months 1, 4, 7 and 10 leave remainder 1 when divided by 3; quarter ends need
                // remainder 0 plus a month-end day.
                if ((dStartDate.Month % 3 != 1)||(dStartDate.Day!=1))
                {
                    return "提示：选定的报表周期为“季度”，报表的开始日期应为季度初日期！";
                }
                else if (((dEndDate.Month % 3 != 0) || (DateTimeEx.DateDiff(DateInterval.Second, dEndDate, DateTimeEx.GetEndofMonthDate(dEndDate)) != 0)))
                {
                    return "提示：选定的报表周期为“季度”，报表的结束日期应为季度末日期！";
                }
                break;
            case "byYear":
                // For a year period the range must run from January 1 to December 31.
                if ((dStartDate.Month != 1) || (dStartDate.Day != 1))
                {
                    return "提示：选定的报表周期为“年度”，报表的开始时间应为年度初日期(1月1日)！";
                }
                else if ((dEndDate.Month != 12) || (dEndDate.Day != 31))
                {
                    return "提示：选定的报表周期为“年度”，报表的结束日期应为年度末日期(12月31日)！";
                }
                break;
        }
        return string.Empty;
    }


    /// <summary>
    /// 调整报表周期与日期对应区间一致
    /// </summary>
    private void AdjustStartDate()
    {
        // A parse failure is caught and nothing is written back, since the boxes change only after
        // the switch completes.
        try
        {
            DateTime StartDate = Convert.ToDateTime(this.txtStartDate.Text);
            DateTime EndDate = Convert.ToDateTime(this.txtEndDate.Text);
            switch (radlCyc.SelectedValue)
            {
                case "byWeek":
                    // Sunday is 0 in DayOfWeek, so this adds days up to Saturday, e.g. a Thursday
                    // (4) gains 2.
                    EndDate = EndDate.AddDays(Convert.ToDouble(6 - (int)EndDate.DayOfWeek));
                    if (DateTimeEx.DateDiff(DateInterval.Day, StartDate, EndDate) >= 168)
                    {
                        // A span of 168 days or more (24 weeks) is cut to the 24
                        // Sunday-to-Saturday weeks ending at the snapped Saturday.
                        StartDate = EndDate.AddDays(-167);
                    }
                    break;
                case "byMonth":
                    EndDate = DateTimeEx.GetEndofMonthDate(EndDate);
                    if (DateTimeEx.DateDiff(DateInterval.Month, StartDate, EndDate) >= 12)
                    {
                        // A 12-month cap starts the day after the same date a year back, e.g. an
                        // end of April 30 gives a start of May 1 the previous year.
                        StartDate = EndDate.AddMonths(-12).AddDays(1);
                    }
                    break;
                case "byQuarter":
                    int year = EndDate.Year;
                    // Quarter times 3 is the quarter's last month; e.g. quarter 2 gives month 6,
                    // and its month end becomes the end.
                    EndDate = DateTimeEx.GetEndofMonthDate(Convert.ToDateTime(year.ToString() + "-" +
                              Convert.ToString(DateTimeEx.Quarter(EndDate) * 3) + "-1"));

                    if (DateTimeEx.DateDiff(DateInterval.Quarter, StartDate, EndDate) >= 12)
                    {
                        StartDate = EndDate.AddMonths(-36).AddDays(1);
                    }
                    break;
                case "byYear":
                    // With 10 or more years, the start moves to January 1 nine years before the
                    // end's year.
                    EndDate = Convert.ToDateTime(EndDate.Year.ToString() + "-12-31");
                    if (DateTimeEx.DateDiff(DateInterval.Year, StartDate, EndDate) >= 10)
                    {
                        StartDate = EndDate.AddYears(-10).AddDays(1);
                    }
                    break;
            }
            txtStartDate.Text = StartDate.ToShortDateString();
            txtEndDate.Text = EndDate.ToShortDateString();
        }
        catch
        {
        }
    }

    /// <summary>
    /// 调整报表周期与日期对应区间一致
    /// </summary>
    private void AdjustEndDate()
    {
        try
        {
            DateTime StartDate = Convert.ToDateTime(this.txtStartDate.Text);
            DateTime EndDate = Convert.ToDateTime(this.txtEndDate.Text);
            switch (radlCyc.SelectedValue)
            {
                case "byWeek":
                    // The start steps back DayOfWeek days to the Sunday of its week, e.g. a Friday
                    // (5) steps back 5.
                    StartDate = StartDate.AddDays((Convert.ToDouble(StartDate.DayOfWeek) * (-1)));
                    if (DateTimeEx.DateDiff(DateInterval.Day, StartDate, EndDate) >= 168)
                    {
                        EndDate = StartDate.AddDays(167);
                    }
                    break;
                case "byMonth":
                    int year = StartDate.Year;
                    // The start snaps to the 1st of its month; with 12 or more months, the end
                    // becomes the day before the same date a year later.
                    StartDate = Convert.ToDateTime(year.ToString() + "-" +
                                StartDate.Month.ToString() + "-01");
                    if (DateTimeEx.DateDiff(DateInterval.Month, StartDate, EndDate) >= 12)
                    {
                        EndDate = StartDate.AddMonths(12).AddDays(-1);
                    }
                    break;
                case "byQuarter":
                    year = StartDate.Year;
                    // Quarter times 3 minus 2 is the quarter's first month, e.g. quarter 4 gives
                    // 10; a 12-quarter cap ends 36 months later minus one day.
                    StartDate = Convert.ToDateTime(year.ToString() + "-" +
                                Convert.ToString(DateTimeEx.Quarter(StartDate) * 3 - 2) + "-01");

                    if (DateTimeEx.DateDiff(DateInterval.Quarter, StartDate, EndDate) >= 12)
                    {
                        EndDate = StartDate.AddMonths(36).AddDays(-1);
                    }
                    break;
                case "byYear":
                    StartDate = Convert.ToDateTime(StartDate.Year.ToString() + "-01-01");
                    if (DateTimeEx.DateDiff(DateInterval.Year, StartDate, EndDate) >= 10)
                    {
                        EndDate = StartDate.AddYears(10).AddDays(-1);
                    }
                    break;
            }
            txtStartDate.Text = StartDate.ToShortDateString();
            txtEndDate.Text = EndDate.ToShortDateString();
        }
        catch
        {
        }
    }

    /// <summary>
    /// 重新选择开始日期
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void txtStartDate_TextChanged(object sender, EventArgs e)
    {
        // AdjustEndDate snaps the start as well, so a mid-period start is corrected on this
        // postback.
        this.AdjustEndDate();
    }
    /// <summary>
    /// 重新选择结束日期
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void txtEndDate_TextChanged(object sender, EventArgs e)
    {
        // The edited end date is snapped forward and may pull the start along if the span is over
        // the cap.
        AdjustStartDate();
    }


    protected void imgSelectProduct_Click(object sender, ImageClickEventArgs e)
    {
        // The ProductSelect in session under PRODUCT is copied into the boxes and then removed;
        // without one, both boxes are cleared, and CheckConds then asks for a product.
        if (this.Session["PRODUCT"] != null)
        {
            ProductSelect entProduct = (ProductSelect)this.Session["PRODUCT"];
            this.txtProduct.Text = entProduct.ProdShortDesc;
            this.hfProductID.Value = entProduct.ProdProdCd;
            this.Session.Remove("PRODUCT");
        }
        else
        {
            this.txtProduct.Text = String.Empty;
            this.hfProductID.Value = String.Empty;
        }
    }
    #endregion
}
