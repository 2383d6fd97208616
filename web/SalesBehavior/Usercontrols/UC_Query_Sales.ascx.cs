/*
 * Collects a date range, a period granularity and, optionally, a set of customer groups, and turns
 * them into a sales-total query through ReportLogic.GetSalesTotalData. On the first request
 * Page_Load sets default dates and stores an empty group table in ViewState. btnAdd_Click and
 * btnDelete_Click edit that table and rebind gvCustGroup, whose fifth cell carries each group key.
 * Validate should run before GetReportData, because GetReportData parses dates and joins keys
 * unchecked. ValidataDateInterval snaps the range to whole weeks, months, quarters or years, caps
 * the span for each, and puts the adjusted dates and any notice into SessionState.
 */
using System;

using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.BLL.SalesBehavior;
using Lorrolio.CRMS.Entities.CustomerGroupData;

public partial class UC_Query_Sales : UserControlBase, IReportData
{
    ReportLogic report = new ReportLogic();
    /// <summary>
    /// These hold the dates sent to the query and any adjustment notice. They start empty on each
    /// request, and only GetReportData fills them.
    /// </summary>
    string _factStartDate = "", _factEndDate = "", _errorMessage = "";
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!Page.IsPostBack)
        {
            // The default range runs from the first to the last day of the current month.
            txtStartDate.Value = DateTimeEx.GetFirstofMonthDate(DateTime.Today).ToShortDateString();
            txtEndDate.Value = DateTimeEx.GetEndofMonthDate(DateTime.Today).ToShortDateString();
            PageBase.ShowModalDialog2(btnAdd, "添加客户群", "MarketAnalysis/CustomerGroup/SelectCustomerGroup.aspx", 800, 600, true);
            // A false result from ShowConfirm cancels the delete postback. The script gets the
            // grid's ClientID.
            btnDelete.Attributes.Add("onclick", "return ShowConfirm('" + gvCustGroup.ClientID + "')");
            // These column names must match what btnAdd_Click writes. Keeping the table in
            // ViewState carries the selected groups across postbacks.
            DataTable dt = new DataTable();
            dt.Columns.Add("custGroupName", typeof(string));
            dt.Columns.Add("count", typeof(int));
            dt.Columns.Add("createDate", typeof(string));
            dt.Columns.Add("custGroupKey", typeof(string));
            ViewState["CustGroups"] = dt;
        }
    }

    #region IReportData 成员

    public DataTable GetReportData()
    {
        string strCustGroupKey = "";
        // With the all-customers option the key list stays empty, which the query receives as an
        // empty string.
        if (this.radCustGroup.Checked)
        {
            strCustGroupKey = GetCustGroupKey();
        }
        // The out parameters fill the fields read by FactStartDate and FactEedDate, so those
        // properties are only set after this call.
        ValidataDateInterval(this.txtStartDate.Value, this.txtEndDate.Value, out _factStartDate, out _factEndDate);
        return report.GetSalesTotalData(radInterval.SelectedValue, _factStartDate, _factEndDate, strCustGroupKey);
    }

    public string FactStartDate
    {
        get { return _factStartDate; }
    }

    public string FactEedDate
    {
        get { return _factEndDate ; }
    }

    public string ErrorMessage
    {
        get { return _errorMessage; }
    }

    public void CustomSetting(object obj)
    {
        try
        {
            // Unparseable text or a null argument ends in the empty catch, and the row visibility
            // stays as it was.
            bool r = bool.Parse(obj.ToString());
            if (r)
            {
                trCustAll.Style.Add("display", "");
                trCustGroup.Style.Add("display", "none");
            }
            else
            {
                trCustAll.Style.Add("display", "none");
                trCustGroup.Style.Add("display", "");
            }
        }
        catch
        { }
    }
    public string Validate()
    {
        // The range may span years here. A long span is shortened later by ValidataDateInterval,
        // not rejected.
        if (this.txtStartDate.Value == "" || this.txtEndDate.Value == "")
        {
            return "请选择时间";
        }
        if (this.radCustGroup.Checked && gvCustGroup.Rows.Count == 0)
        {
            return "请选择客户群";
        }
        return "";
    }
    public string[] ReturnDataHead()
    {
        string[] str = new string[2];
        
        str[0] = "周期,Interval,{0}";
        // Each entry is a caption, a column name and a format string joined by commas. F2 shows
        // the total with two decimals.
        str[1] = "总计金额,total,{0:F2}";

        return str;
    }
    #endregion

    protected void btnAdd_Click(object sender, EventArgs e)
    {
        if (Session["SelectedCustGroups"] == null)
        {
            return;
        }
        Lorrolio.CRMS.BLL.MarketAnalysis.CustomerGroup.colCustGroup list = (Lorrolio.CRMS.BLL.MarketAnalysis.CustomerGroup.colCustGroup)Session["SelectedCustGroups"];
        bool flag = false;
        DataTable dt = ViewState["CustGroups"] as DataTable;
        foreach (CustomerGroupData dataInfo in list)
        {//查看是否已添加到数据表中
            // A group is skipped only when a grid row already shows its key in the fifth cell.
            // Repeats inside the list are not compared with rows added earlier in this loop.
            flag = false;
            foreach (GridViewRow row in gvCustGroup.Rows)
            {
                if (dataInfo.CgCustGrpKey.ToString() == row.Cells[4].Text)
                {
                    flag = true;
                    break;
                }
            }
            if (!flag)
            {//添加
                DataRow dr = dt.NewRow();
                dr["custGroupName"] = dataInfo.CgGrpDesc;
                dr["count"] = dataInfo.CgCustGrpCnt;
                dr["createDate"] = dataInfo.CgCreateDt;
                dr["custGroupKey"] = dataInfo.CgCustGrpKey;

                // Adding to the ViewState table changes the stored table, so the selection
                // persists to later postbacks.
                dt.Rows.Add(dr);
            }
        }
        //绑定表格
        this.gvCustGroup.DataSource = dt;
        this.gvCustGroup.DataBind();
        //显示隐藏
        trCustAll.Style.Add("display", "none");
        trCustGroup.Style.Add("display", "");
    }

    protected void btnDelete_Click(object sender, EventArgs e)
    {
        DataTable dt = ViewState["CustGroups"] as DataTable;
        // Walking from the last row down keeps the remaining indices valid after each RemoveAt.
        // Grid row i is table row i because both handlers bind the grid straight from this table.
        for (int i = gvCustGroup.Rows.Count - 1; i >= 0; i--)
        {
            CheckBox chk = gvCustGroup.Rows[i].Cells[0].FindControl("chkSingle") as CheckBox;
            if (chk.Checked)
            {
                dt.Rows.RemoveAt(i);
            }
        }
        this.gvCustGroup.DataSource = dt;
        this.gvCustGroup.DataBind();
        //显示隐藏
        trCustAll.Style.Add("display", "none");
        trCustGroup.Style.Add("display", "");
    }

    /// <summary>
    /// Joins each row's fifth-cell key with commas and drops the trailing comma: keys 3, 5 and 8
    /// give "3,5,8". An empty grid would leave nothing to cut, so Validate must reject the group
    /// option with no rows first.
    /// </summary>
    private string GetCustGroupKey()
    {
        string key = "";
        foreach (GridViewRow row in gvCustGroup.Rows)
        {
            key += row.Cells[4].Text + ",";
        }
        key = key.Substring(0, key.Length - 1);
        return key;
    }

    /// <summary>
    /// 验证日期间隔
    /// </summary>
    private void ValidataDateInterval(string startDate, string endDate, out string oStartDate, out string oEndDate)
    {
        // Parses both dates and widens them to whole periods of the selected interval, then caps
        // the span. An unknown interval keeps the parsed dates.
        DateTime start = DateTime.Parse(startDate);
        DateTime end = DateTime.Parse(endDate);
        switch (radInterval.SelectedValue)
        {
            case "Week":
                start = DateTimeEx.GetFristDateOfWeek(start);
                end = DateTimeEx.GetLastDateOfWeek(end);
                // If DateDiff reports 168 days or more, the start becomes 167 days before the end.
                // That gives 168 days counted inclusively, or 24 weeks of seven days.
                if (DateTimeEx.DateDiff(DateInterval.Day, start, end) >= 168)
                {
                    start = end.AddDays(-167.0);
                    _errorMessage = "超出了周的最大跨度，开始时间被调整到结束时间的前24周。";
                }
                break;
            case "Month":
                start = DateTimeEx.GetFirstofMonthDate(start);
                end = DateTimeEx.GetEndofMonthDate(end);
                // Example: 2022-01-10 to 2023-03-05 becomes 2022-01-01 to 2023-03-31. A reported
                // difference of 12 or more months then resets the start to 2022-04-01, twelve
                // months ending 2023-03-31.
                if (DateTimeEx.DateDiff(DateInterval.Month, start, end) >= 12)
                {
                    start = end.AddMonths(-12).AddDays(1.0);
                    _errorMessage = "超出了月的最大跨度，开始时间被调整到结束时间的前12月。";
                }
                break;
            case "Quarter":
                int currYear = start.Year;
                // Quarter times 3 minus 2 gives the quarter's first month for the start. Quarter
                // times 3 gives its last month, which is then taken to month end. If the end is
                // 2023-12-31 and the span reaches 12 quarters, the start becomes 2021-01-01.
                start = DateTimeEx.GetFirstofMonthDate(Convert.ToDateTime(currYear.ToString() + "-" + Convert.ToString(DateTimeEx.Quarter(start) * 3 - 2) + "-1"));
                end = DateTimeEx.GetEndofMonthDate(Convert.ToDateTime(end.Year.ToString() + "-" + Convert.ToString(DateTimeEx.Quarter(end) * 3) + "-1"));
                if (DateTimeEx.DateDiff(DateInterval.Quarter, start, end) >= 12)
                {
                    start = end.AddMonths(-36).AddDays(1.0);
                    _errorMessage = "超出了季的最大跨度，开始时间被调整到结束时间的前12季。";
                }
                break;
            case "Year":
                start = DateTimeEx.GetFirstDateOfYear(start);
                end = DateTimeEx.GetEndDateOfYear(end);
                // With an end of 2023-12-31 and ten or more reported years, the start becomes
                // 2013-12-31 plus one day, which is 2014-01-01: ten whole years.
                if (DateTimeEx.DateDiff(DateInterval.Year, start, end) >= 10)
                {
                    start = end.AddYears(-10).AddDays(1.0);
                    _errorMessage = "超出了年的最大跨度，开始时间被调整到结束时间的前10年。";
                }
                break;
        }

        // Unlike the year-over-year variant, the start is not shifted back a year, so the query
        // and SessionState get the same dates.
        oStartDate = start.ToShortDateString();
        oEndDate = end.ToShortDateString();
        this.SessionState["StartDate"] = oStartDate;
        this.SessionState["EndDate"] = oEndDate;
        this.SessionState["ErrorMessage"] =  _errorMessage;
    }
}
