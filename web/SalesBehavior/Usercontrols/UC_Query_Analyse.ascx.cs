/*
 * Collects a date range, a period granularity and, optionally, a set of customer groups, and turns
 * them into a year-over-year sales query through ReportLogic.GetSalesAnalyseData. On the first
 * request Page_Load sets default dates and stores an empty group table in ViewState. btnAdd_Click
 * and btnDelete_Click edit that table and rebind gvCustGroup, whose fifth cell carries each group
 * key. The host should call Validate before GetReportData, because GetReportData parses the dates
 * and builds the key list without checks of its own. ValidataDateInterval snaps the range to whole
 * periods, caps its span and publishes the adjusted dates through SessionState.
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

public partial class SalesBehavior_Usercontrols_UC_Query_Analyse : UserControlBase, IReportData
{
    ReportLogic report = new ReportLogic();
    /// <summary>
    /// These hold the dates actually sent to the query and any adjustment notice. They start empty
    /// on each request, because the control is created anew, and only GetReportData fills them.
    /// </summary>
    string _factStartDate = "", _factEndDate = "", _errorMessage = "";
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!Page.IsPostBack)
        {
            // The default range is the whole current month: any day in a month gives that month's
            // first and last day.
            txtStartDate.Value = DateTimeEx.GetFirstofMonthDate(DateTime.Today).ToShortDateString();
            txtEndDate.Value = DateTimeEx.GetEndofMonthDate(DateTime.Today).ToShortDateString();
            PageBase.ShowModalDialog2(btnAdd, "添加客户群", "MarketAnalysis/CustomerGroup/SelectCustomerGroup.aspx", 800, 600, true);
            // The onclick returns ShowConfirm's result, so a false result cancels the button's
            // postback. The script receives the grid's ClientID.
            btnDelete.Attributes.Add("onclick", "return ShowConfirm('" + gvCustGroup.ClientID + "')");
            // btnAdd_Click writes these column names, so they must match. The table lives in
            // ViewState so that edits survive postbacks.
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
        // With the all-customers option the key list stays empty.
        if (this.radCustGroup.Checked)
        {
            strCustGroupKey = GetCustGroupKey();
        }
        // This fills _factStartDate and _factEndDate through out parameters, so FactStartDate and
        // FactEedDate only make sense after this call.
        ValidataDateInterval(this.txtStartDate.Value, this.txtEndDate.Value, out _factStartDate, out _factEndDate);
        return report.GetSalesAnalyseData(radInterval.SelectedValue, _factStartDate, _factEndDate, strCustGroupKey);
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
            // Text other than True or False (any case), or a null argument, falls into the empty
            // catch and leaves both rows as they were.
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
        if (this.txtStartDate.Value == "" || this.txtEndDate.Value == "")
        {
            return "请选择时间";
        }
        DateTime startDate = DateTime.Parse(this.txtStartDate.Value);
        // Both dates must fall in one calendar year, because the query also reaches one year back
        // for the comparison.
        if (startDate.Year != DateTime.Parse(this.txtEndDate.Value).Year)
        {
            return "同比分析时间不能跨年度";
        }
        if (this.radCustGroup.Checked && gvCustGroup.Rows.Count == 0)
        {
            return "请选择客户群";
        }
        return "";
    }
    public string[] ReturnDataHead()
    {
        string[] str = new string[3];
        // Each entry packs a caption, a data column name and a format string, separated by commas.
        // F2 shows the previous-year and current-year totals with two decimals.
        str[0] = "周期,Interval,{0}";
        str[1] = "上年度,PrecTotal,{0:F2}";
        str[2] = "本年度,SelfTotal,{0:F2}";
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
            // A group is added only if no grid row already shows its key in the fifth cell. Keys
            // repeated inside the list itself are not checked against rows added earlier in this
            // loop.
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

                // The table came from ViewState, so the new row changes the stored table itself
                // and persists to the next postback.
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
        // Walks backwards so that RemoveAt leaves the indices of rows not yet visited unchanged.
        // Grid row i is table row i because both handlers bind the grid from this table.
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
    /// Joins the fifth-cell key of every grid row with commas and cuts the trailing comma: keys 7
    /// and 9 give "7,9". At least one row is needed. Validate ensures this by rejecting the group
    /// option when the grid is empty.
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
        // Both dates are parsed and snapped to whole periods for the chosen interval, and the span
        // is capped. Any interval other than Month or Quarter keeps the parsed dates as they are.
        DateTime start = DateTime.Parse(startDate);
        DateTime end = DateTime.Parse(endDate);
        switch (radInterval.SelectedValue)
        {
            case "Month":
                start = DateTimeEx.GetFirstofMonthDate(start);
                end = DateTimeEx.GetEndofMonthDate(end);
                // Example: 2022-01-10 to 2023-03-05 becomes 2022-01-01 to 2023-03-31. If DateDiff
                // reports 12 or more months, the start becomes 2023-03-31 minus 12 months plus one
                // day, which is 2022-04-01.
                if (DateTimeEx.DateDiff(DateInterval.Month, start, end) >= 12)
                {
                    start = end.AddMonths(-12).AddDays(1.0);
                    _errorMessage = "超出了月的最大跨度，开始时间被调整到结束时间的前12月。";
                }
                break;
            case "Quarter":
                int currYear = start.Year;
                // The start moves to the first month of its quarter (quarter times 3 minus 2) and
                // the end to the last day of its quarter's last month (quarter times 3). If
                // Quarter gives 2 for May, a May start becomes April 1. The cap keeps 12 quarters:
                // an end of 2023-12-31 moves the start to 2021-01-01.
                start = DateTimeEx.GetFirstofMonthDate(Convert.ToDateTime(currYear.ToString() + "-" + Convert.ToString(DateTimeEx.Quarter(start) * 3 - 2) + "-1"));
                end = DateTimeEx.GetEndofMonthDate(Convert.ToDateTime(end.Year.ToString() + "-" + Convert.ToString(DateTimeEx.Quarter(end) * 3) + "-1"));
                if (DateTimeEx.DateDiff(DateInterval.Quarter, start, end) >= 12)
                {
                    start = end.AddMonths(-36).AddDays(1.0);
                    _errorMessage = "超出了季的最大跨度，开始时间被调整到结束时间的前12季。";
                }
                break;
        }

        // The query start moves back one year to cover the prior-year comparison, so 2023-03-01
        // becomes 2022-03-01. SessionState keeps the unshifted start.
        oStartDate = start.AddYears(-1).ToShortDateString();
        oEndDate = end.ToShortDateString();
        this.SessionState["StartDate"] = start.ToShortDateString();
        this.SessionState["EndDate"] = oEndDate;
        this.SessionState["ErrorMessage"] =  _errorMessage;
    }
}
