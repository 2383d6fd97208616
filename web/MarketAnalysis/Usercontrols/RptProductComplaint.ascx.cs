/*
 * Builds a product-complaint report for up to twelve chosen products over a date range and shows
 * it in a ReportViewer. Products are added from a selection held in session by btnAdd_Click and
 * removed with btnRemove_Click. The query button makes the chart panel visible before RunReport
 * validates the inputs, joins the quoted product codes, fetches a DataTable from the business
 * layer and binds it. The table is also kept in session, and the show-data and print buttons
 * appear only after a successful run.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using Lorrolio.CRMS.Entities.MarketAnalysis;
using Lorrolio.CRMS.BLL.MarketAnalysis.Reports;
using Microsoft.Reporting.WebForms;
using Lorrolio.CRMS.Common;

public partial class MarketAnalysis_Usercontrols_RptProductComplaint : UserControlBase
{
    protected TextBox txtStartDate;
    protected TextBox txtEndDate;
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
    protected Panel pnlChart;

    MIAReportsBA bal = new MIAReportsBA();
    protected void Page_Load(object sender, EventArgs e)
    {
        // On first load only, the date boxes are made read-only with a client calendar() click
        // handler and given a default range from January 1 to today. The dialogs are bound to the
        // add and show-data buttons, and report data is cleared from session.
        if (!IsPostBack)
        {
            this.txtStartDate.Attributes.Add("onclick", "calendar()");
            this.txtStartDate.Attributes.Add("readonly", "readOnly");
            this.txtEndDate.Attributes.Add("onclick", "calendar()");
            this.txtEndDate.Attributes.Add("readonly", "readOnly");
            this.txtStartDate.Text = DateTime.Today.Year.ToString() + "-01-01";
            this.txtEndDate.Text = DateTime.Today.ToShortDateString();
            this.lblCompany.Text = this.CompanyName;
            PageBase.ShowModalDialog(this.btnAdd, "选择产品", "MarketAnalysis/Product/ProductSearch.aspx?SearchType=SearchMult", 800, 600, true);
            PageBase.ShowModalDialog(this.btnShowData, "报表数据", "MarketAnalysis/Reports/ReportData.aspx?ReportName=ProductSalesQuantity", 250, 600, true);
            Session["CurrentReportData"] = null;
            this.pnlChart.Visible = false;
            this.pnlPreview.Visible = true;
        }
    }

    /// <summary>
    /// Resets to the preview state, with the chart and report buttons hidden.
    /// </summary>
    public void HiddenShowDataButton()
    {
        this.btnShowData.Visible = false;
        this.btnPrint.Visible = false;
        this.pnlChart.Visible = false;
        this.pnlPreview.Visible = true;
    }

    protected void btnQuery_Click(object sender, EventArgs e)
    {
        this.pnlPreview.Visible = false;
        this.pnlChart.Visible = true;
        this.RunReport();
    }

    protected void RunReport()
    {
        // Proceeds only while the chart panel is visible, as set by btnQuery_Click.
        if (!this.pnlChart.Visible)
            return;

        string strCheckConds = this.CheckConds();
        // A validation failure shows its message and falls back to the preview state.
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

        string strProducts = string.Empty;
        foreach (ListItem li in this.lstSearchIn.Items)
        {
            // Each code is wrapped in single quotes with any embedded quote doubled. Codes A1 and
            // O'K give 'A1','O''K' once the trailing comma is dropped.
            strProducts += "'" + li.Value.ToString().Replace("'", "''") + "',";
        }
        if (strProducts.Length > 1)
            strProducts = strProducts.Substring(0, strProducts.Length - 1);

        DataTable dt = this.bal.GetRptProductComplaint(StartDate, EndDate, strProducts);

        // The source name has to match the report's dataset name. Clearing the sources first stops
        // repeated queries from stacking them.
        ReportDataSource rds = new ReportDataSource("DataSet_DataTable", dt);      //数据集对应
        this.rvMain.LocalReport.DataSources.Clear();
        this.rvMain.LocalReport.DataSources.Add(rds);
        this.rvMain.LocalReport.Refresh();

        // Keeps the table in session under the key that is cleared on first load.
        this.Session["CurrentReportData"] = dt;

        this.btnShowData.Visible = true;
        this.btnPrint.Visible = true;
    }

    /// <summary>
    /// Requires at least one product and two parseable dates. The date order is not checked.
    /// </summary>
    private string CheckConds()
    {
        if (this.lstSearchIn.Items.Count == 0)
            return "请添加产品！";

        if (!DateTimeEx.IsDate(this.txtStartDate.Text))
            return "开始日期格式错误！";

        if (!DateTimeEx.IsDate(this.txtEndDate.Text))
            return "结束日期格式错误！";
        return string.Empty;
    }

    protected void btnAdd_Click(object sender, EventArgs e)
    {
        this.lstSearchInBind();
    }

    /// <summary>
    /// 把产品搜索页面选定的产品添加进已选择列表
    /// </summary>
    private void lstSearchInBind()
    {
        // Nothing is added when no product selection is stored in session.
        if (Session["PRODUCT"] == null)
            return;
        ProductSelect prdSelect = (ProductSelect)Session["PRODUCT"];
        bool blnFind = false;
        // Rows come from the PRODUCT table. A row is skipped when its PROD_PROD_CD already matches
        // a listed value.
        foreach (DataRow prdrow in prdSelect.Tables["PRODUCT"].Rows)
        {
            blnFind = false;
            foreach (ListItem li in this.lstSearchIn.Items)
            {
                if (prdrow["PROD_PROD_CD"].ToString() == li.Value)
                {
                    blnFind = true; break;
                }
            }
            if (!blnFind)
            {
                // Once the list holds twelve items, a message is shown and the remaining selected
                // rows are not processed.
                if (this.lstSearchIn.Items.Count >= 12)
                {
                    this.DisplayClientMessage("分析产品数量最大为12,选择的其他产品将被忽略!");
                    break;
                }
                ListItem li = new ListItem();
                li.Value = prdrow["PROD_PROD_CD"].ToString();
                li.Text = prdrow["PROD_SHORT_DESC"].ToString();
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
            // The count is taken before the loop. Each removal shifts later items down, so i -
            // removeCnt still addresses the original i-th item.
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
}
