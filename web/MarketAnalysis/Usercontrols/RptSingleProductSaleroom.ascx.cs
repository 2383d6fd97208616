/*
 * Lets the user pick one product, a date range and a period type (week, month, quarter or year),
 * and keeps both dates on period boundaries as either date or the period changes. It then shows
 * the rows from MIAReportsBA.GetRptSingleProductSaleroom in a local ReportViewer report. The query
 * button makes the chart panel visible and then calls RunReport, which normalises the dates with
 * AdjustEndDate, validates them with CheckConds, and only then fetches data. The product comes
 * from the "PRODUCT" session entry, and the fetched table is kept in session under
 * "CurrentReportData".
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
/// 描述：产品销售额统计-单产品
/// 创建日期：2010-4-13
/// </summary>
public class MarketAnalysis_Usercontrols_RptSingleProductSaleroom : UserControlBase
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
    /// Business-layer object created with each control instance; RunReport uses it to fetch the
    /// report table.
    /// </summary>
    MIAReportsBA bal = new MIAReportsBA();
    #endregion

    #region 事件处理
    protected void Page_Load(object sender, EventArgs e)
    {
        // Defaults apply on the first load only, so postbacks keep the dates and product the user
        // has chosen.
        if (!IsPostBack)
        {
            this.txtStartDate.Attributes.Add("onclick", "calendar()");
            // With readonly set, the browser blocks typing, so dates come in through the
            // calendar() script bound to onclick.
            this.txtStartDate.Attributes.Add("readonly", "readOnly");
            this.txtEndDate.Attributes.Add("onclick", "calendar()");
            this.txtEndDate.Attributes.Add("readonly", "readOnly");

            // The default range runs from January 1 of this year to the month end of the current
            // month, so it already fits the month checks in CheckConds.
            this.txtStartDate.Text = DateTime.Today.Year.ToString() + "-01-01";
            this.txtEndDate.Text = DateTimeEx.GetEndofMonthDate(DateTime.Today).ToShortDateString();

            lblCompany.Text = CompanyName;
            PageBase.ShowModalDialog(btnShowData, "报表数据", "MarketAnalysis/Reports/ReportData.aspx?ReportName=SingleProductSalesQuantity",
               420, 600, true);
             PageBase.ShowModalDialog(imgSelectProduct, "选择产品", "MarketAnalysis/Product/ProductSearch.aspx?SearchType=SearchSingle ",
              800, 600, true);

            // Clears any table an earlier report left in session.
            this.Session.Contents["CurrentReportData"] = null;
            this.pnlChart.Visible = false;
            this.pnlPreview.Visible = true;
        }
    }

    public void HiddenShowDataButton()
    {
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
        // The report runs only after btnQuery_Click has made the chart panel visible; a call while
        // the panel is hidden does nothing.
        if (!pnlChart.Visible)
            return;

        // Normalising before validation means CheckConds sees the snapped start and capped end,
        // and the boxes show the range that is actually queried.
        this.AdjustEndDate();
        /*
         * 输入条件有效性检查
         * 
         */
        string retstr = this.CheckConds();
        // A non-empty string is the first failed check; it is shown to the user, and the chart,
        // data and print buttons are hidden again.
        if (!String.IsNullOrEmpty(retstr))
        {
            this.DisplayClientMessage(retstr);
            this.pnlChart.Visible = false;
            btnShowData.Visible = false;
            btnPrint.Visible = false;
            this.pnlPreview.Visible = true;
            return;
        }


        DateTime dStartDate = Convert.ToDateTime(txtStartDate.Text);
        DateTime dEndDate = Convert.ToDateTime(txtEndDate.Text);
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
        DataTable dtReport = this.bal.GetRptSingleProductSaleroom(dStartDate, dEndDate, cycType, strProductList);

        // The data source name has to match the dataset name in the local report definition for
        // the viewer to bind the table.
        ReportDataSource rds = new ReportDataSource("DataSet_DataTable", dtReport);

        rvMain.LocalReport.DataSources.Clear();
        rvMain.LocalReport.DataSources.Add(rds);
        rvMain.LocalReport.Refresh();

        this.Session.Contents["CurrentReportData"] = dtReport;

        btnShowData.Visible = true;
        btnPrint.Visible = true;
    }

    /// <summary>
    /// AdjustEndDate first snaps the start to the new period and caps the end; AdjustStartDate then
    /// snaps the end and caps the start.
    /// </summary>
    protected void radlCyc_SelectedIndexChanged(object sender, EventArgs e)
    {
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
        // Returns 0 when the end is not later than the start, or when CycType is none of the four
        // values.
        long cnt = 0;
        if (DateTimeEx.DateDiff(DateInterval.Second, StartDate, EndDate) <= 0)
            return 0;

        switch (CycType)
        {
            case "byWeek":
                // Measuring to the day after the end makes the end day inclusive, so a range
                // ending on a period's last day reaches into the next period and that period is
                // counted.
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
        // Checks run in order and the first failing one returns its message; an empty string means
        // every check passed.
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
        // GetCycCnt gives 0 for a range shorter than one period or with the end not after the
        // start, so such ranges stop here.
        if (GetCycCnt(dStartDate, dEndDate, radlCyc.SelectedValue) <= 0)
        {
            return "你所设定的报表日期区间还不足一个报表周期（" + radlCyc.SelectedItem.Text + "），请选择合理的日期区间或周期！";
        }
        if (DateTimeEx.DateDiff(DateInterval.Second, dStartDate, dEndDate)<0)
        {
            return "结束日期不能小于开始日期！";
        }

        // Weeks need no boundary check; the other periods need the start on a period's first day
        // and the end on its last day.
        switch (radlCyc.SelectedValue)
        {
            case "byWeek":
                break;
            case "byMonth":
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
                // Quarter starts are months with Month % 3 == 1 (1, 4, 7, 10); ends need Month % 3
                // == 0 (3, 6, 9, 12) and must fall on the month end.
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
        // If either box fails to parse, the exception is caught and both boxes stay as they were,
        // since they are written only after the switch.
        try
        {
            DateTime StartDate = Convert.ToDateTime(this.txtStartDate.Text);
            DateTime EndDate = Convert.ToDateTime(this.txtEndDate.Text);
            switch (radlCyc.SelectedValue)
            {
                case "byWeek":
                    // DayOfWeek counts Sunday as 0, so adding 6 minus it moves the end forward to
                    // that week's Saturday; e.g. a Wednesday (3) moves 3 days.
                    EndDate = EndDate.AddDays(Convert.ToDouble(6 - (int)EndDate.DayOfWeek));
                    // 168 days is 24 weeks; at that span the start becomes the Sunday 167 days
                    // before the Saturday end.
                    if (DateTimeEx.DateDiff(DateInterval.Day, StartDate, EndDate) >= 168)
                    {
                        StartDate = EndDate.AddDays(-167);
                    }
                    break;
                case "byMonth":
                    EndDate = DateTimeEx.GetEndofMonthDate(EndDate);
                    if (DateTimeEx.DateDiff(DateInterval.Month, StartDate, EndDate) >= 12)
                    {
                        // The start becomes the day after the same date 12 months back, e.g. an
                        // end of June 30 gives a start of July 1 the year before.
                        StartDate = EndDate.AddMonths(-12).AddDays(1);
                    }
                    break;
                case "byQuarter":
                    // Quarter number times 3 is the quarter's last month, e.g. quarter 3 gives
                    // month 9, whose month end becomes the end date.
                    int year = EndDate.Year;
                    EndDate = DateTimeEx.GetEndofMonthDate(Convert.ToDateTime(year.ToString() + "-" +
                              Convert.ToString(DateTimeEx.Quarter(EndDate) * 3) + "-1"));

                    if (DateTimeEx.DateDiff(DateInterval.Quarter, StartDate, EndDate) >= 12)
                    {
                        StartDate = EndDate.AddMonths(-36).AddDays(1);
                    }
                    break;
                case "byYear":
                    // The end moves to December 31; the 10-year cap puts the start on January 1
                    // nine years earlier.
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
                    // Subtracting DayOfWeek moves the start back to its week's Sunday; 167 days
                    // after that Sunday is a Saturday, so a capped range is 24 whole weeks.
                    StartDate = StartDate.AddDays((Convert.ToDouble(StartDate.DayOfWeek) * (-1)));
                    if (DateTimeEx.DateDiff(DateInterval.Day, StartDate, EndDate) >= 168)
                    {
                        EndDate = StartDate.AddDays(167);
                    }
                    break;
                case "byMonth":
                    int year = StartDate.Year;
                    // The start becomes the 1st of its month; the cap ends the range the day
                    // before the same date a year on, e.g. a March 1 start ends on the last day of
                    // the next February.
                    StartDate = Convert.ToDateTime(year.ToString() + "-" +
                                StartDate.Month.ToString() + "-01");
                    if (DateTimeEx.DateDiff(DateInterval.Month, StartDate, EndDate) >= 12)
                    {
                        EndDate = StartDate.AddMonths(12).AddDays(-1);
                    }
                    break;
                case "byQuarter":
                    year = StartDate.Year;
                    // Quarter number times 3 minus 2 is the quarter's first month, e.g. quarter 2
                    // gives 4; the cap ends the range the day before 36 months later.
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
        this.AdjustEndDate();
    }
    /// <summary>
    /// 重新选择结束日期
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void txtEndDate_TextChanged(object sender, EventArgs e)
    {
        AdjustStartDate();
    }


    protected void imgSelectProduct_Click(object sender, ImageClickEventArgs e)
    {
        // A ProductSelect left in session under PRODUCT fills the description and the hidden code
        // and is then removed, so a later click without one clears both fields and CheckConds
        // rejects the empty code.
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
