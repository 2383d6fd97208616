/*
 * Runs a per-employee sales analysis for a date range through ReportLogic.GetSalesEmployeeAnalyse.
 * On the first request Page_Load sets default dates, wires btnAdd to an employee-selection dialog
 * and stores an empty employee table in ViewState. btnAdd_Click merges employees from
 * SessionState["employees"] into that table, and btnDelete_Click removes checked rows.
 * GetReportData sends the dates exactly as typed, with no period snapping or span cap. It also
 * clears the shared error message.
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

public partial class SalesBehavior_Usercontrols_UC_Query_SalesEmployeeAnalyse : UserControlBase, IReportData
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!Page.IsPostBack)
        {
            txtStartDate.Value = DateTimeEx.GetFirstofMonthDate(DateTime.Today).ToShortDateString();
            txtEndDate.Value = DateTimeEx.GetEndofMonthDate(DateTime.Today).ToShortDateString();
            PageBase.ShowModalDialog2(btnAdd, "选择销售人员", "SystemSetting/EmployeeSelect.aspx?Sales=true&returnTable=true", 700, 600, true);

            DataTable dt = new DataTable();
            // btnAdd_Click matches rows on employeeKey and merges by these columns, so the names
            // must agree with the table the dialog leaves in SessionState.
            dt.Columns.Add("employeeKey", typeof(string));
            dt.Columns.Add("employeeName", typeof(string));
            ViewState["employees"] = dt;
        }
    }

    ReportLogic report = new ReportLogic();
    #region IReportData 成员

    public System.Data.DataTable GetReportData()
    {
        string strEmployeeKey = "";
        strEmployeeKey = GetEmployeeKey();
        // The raw text dates go to SessionState, and the notice is always empty, because nothing
        // adjusts the range here.
        SessionState["StartDate"] = this.txtStartDate.Value;
        SessionState["EndDate"] = this.txtEndDate.Value;
        SessionState["ErrorMessage"] = "";
        return report.GetSalesEmployeeAnalyse(strEmployeeKey,this.txtStartDate.Value, this.txtEndDate.Value);

    }

    /// <summary>
    /// This control has no alternate layout, so the argument is ignored.
    /// </summary>
    public void CustomSetting(object obj)
    {

    }

    public string Validate()
    {
        if (this.txtStartDate.Value == "" || this.txtEndDate.Value == "")
        {
            return "请选择时间";
        }
        // GetEmployeeKey has no empty case of its own, so this check keeps the query from running
        // without employees.
        if (this.gvEmployee.Rows.Count == 0)
        {
            return "请指定员工";
        }
        return "";
    }

    public string[] ReturnDataHead()
    {

        string[] str = new string[3];
        str[0] = "员工姓名,employeeName,{0}";
        str[1] = "接触客户,trackCust,{0}";
        str[2] = "实际客户,factCust,{0}";
        return str;
    }
    #endregion

    protected void btnAdd_Click(object sender, EventArgs e)
    {
        DataTable dt = ViewState["employees"] as DataTable;
        DataTable addDt = SessionState["employees"] as DataTable;

        if (addDt != null)
        {
            // Runs backwards so that RemoveAt on the incoming table does not shift rows still to
            // be checked. An employee already in dt is dropped from the session table itself
            // before the merge.
            for (int i = addDt.Rows.Count - 1; i >= 0; i--)
            {
                foreach (DataRow row in dt.Rows)
                {
                    if (addDt.Rows[i]["employeeKey"].ToString() == row["employeeKey"].ToString())
                    {
                        addDt.Rows.RemoveAt(i);
                        break;
                    }
                }
            }

            // The table has no primary key, so Merge appends the remaining rows. The deduplication
            // above is what keeps keys unique.
            dt.Merge(addDt);
            gvEmployee.DataSource = dt;
            gvEmployee.DataBind();
        }
    }

    protected void btnDelete_Click(object sender, EventArgs e)
    {
        DataTable dt = ViewState["employees"] as DataTable;
        // Goes from the last row down so earlier indices stay valid. The grid is bound from this
        // table, so grid row i matches table row i.
        for (int i = gvEmployee.Rows.Count - 1; i >= 0; i--)
        {
            CheckBox chk = gvEmployee.Rows[i].Cells[0].FindControl("chkSingle") as CheckBox;
            if (chk.Checked)
            {
                dt.Rows.RemoveAt(i);
            }
        }
        this.gvEmployee.DataSource = dt;
        this.gvEmployee.DataBind();
    }

    /// <summary>
    /// Joins the second-cell text of every row, each followed by a comma. The trailing comma is
    /// kept, so keys 4 and 6 give "4,6,".
    /// </summary>
    private string GetEmployeeKey()
    {
        string key = "";
        foreach (GridViewRow row in gvEmployee.Rows)
        {
            key += row.Cells[1].Text + ",";
        }
        return key;
    }
}
