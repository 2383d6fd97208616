/*
 * Builds a product sales report for a date range over up to 12 chosen products. First load sets
 * default dates and wires the product search and report-data dialogs to buttons. btnQuery_Click
 * shows the chart panel and calls RunReport, which validates with CheckConds and asks MIAReportsBA
 * for a DataTable using a quoted list of product codes. It then binds the table to the report
 * viewer and keeps it in Session. Products are merged into the list from a ProductSelect object in
 * Session when btnAdd is clicked, and removed with btnRemove.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Xml.Linq;
using System.Collections.Generic;
using Lorrolio.CRMS.BLL.MarketAnalysis.Reports;

using Lorrolio.CRMS.Entities.MarketAnalysis;
using Microsoft.Reporting.WebForms;
using Lorrolio.CRMS.Common;

public partial class MarketAnalysis_Usercontrols_RptProductSaleroom : UserControlBase
{
    private MIAReportsBA bal = new MIAReportsBA();
    

    #region 页面加载

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            this.txtStartDate.Attributes.Add("onclick", "calendar()");
            this.txtStartDate.Attributes.Add("readonly", "readOnly");
            this.txtEndDate.Attributes.Add("onclick", "calendar()");
            this.txtEndDate.Attributes.Add("readonly", "readOnly");
            this.txtStartDate.Text = DateTime.Today.Year.ToString() + "-01-01";
            // The default range runs from January 1 of the current year to today, not to the end
            // of the month.
            this.txtEndDate.Text = DateTime.Today.ToShortDateString();
            this.lblCompany.Text = CompanyName;
            PageBase.ShowModalDialog(btnAdd, "选择产品", "MarketAnalysis/Product/ProductSearch.aspx?SearchType=SearchMult", 800, 600, true);
            PageBase.ShowModalDialog(btnShowData, "报表数据", "MarketAnalysis/Reports/ReportData.aspx?ReportName=ProductSalesQuantity", 250, 600, true);
            Session["CurrentReportData"] = null;
            this.pnlChart.Visible = false;
            this.pnlPreview.Visible = true;
        }

    }
    #endregion

    #region 功能函数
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
        RunReport();
    }
    protected void RunReport()
    {
        // Runs only after btnQuery_Click has made the chart panel visible.
        if (!pnlChart.Visible) return;
        // There is no date snapping or cycle check here; only the product count and the date
        // formats are validated.
        string sMessage = CheckConds();
        if (!string.IsNullOrEmpty(sMessage))
        {
            DisplayClientMessage(sMessage);
            this.pnlChart.Visible = false;
            this.btnShowData.Visible = false;
            this.btnPrint.Visible = false;
            this.pnlPreview.Visible = true;
            return;
        }

        DateTime dStartDate = Convert.ToDateTime(this.txtStartDate.Text);
        DateTime dEndDate = Convert.ToDateTime(this.txtEndDate.Text);
        
        string sProducts = string.Empty;
        foreach (ListItem li in this.lstSearchIn.Items)
        {
            // Each code is wrapped in single quotes with any embedded quote doubled, so codes P1
            // and A'1 give 'P1','A''1'.
            sProducts += "'" + li.Value.ToString().Replace("'", "''") + "',";
        }
        // Drops the trailing comma; CheckConds guarantees at least one product here.
        if (sProducts.Length > 1) sProducts = sProducts.Substring(0, sProducts.Length - 1);

        DataTable data = bal.GetRptProductSaleroom(dStartDate, dEndDate, sProducts);
       
        // The data source name must match the dataset name in the local report definition, and
        // clearing first stops repeated queries from stacking sources.
        ReportDataSource rds = new ReportDataSource("DataSet_DataTable", data);        
        this.rvMain.LocalReport.DataSources.Clear();
        this.rvMain.LocalReport.DataSources.Add(rds);
        this.rvMain.LocalReport.Refresh();

        Session["CurrentReportData"] = data;
        this.btnShowData.Visible = true;
        this.btnPrint.Visible = true;

    }
    /// <summary>
    /// 检查参数
    /// </summary>
    /// <returns></returns>
    private string CheckConds()
    {
        // Returns the first failing message, or an empty string when all checks pass.
        if (this.lstSearchIn.Items.Count == 0)
        {
            return "请添加产品！";
        }
        if (!DateTimeEx.IsDate(this.txtStartDate.Text))
        {
            return "开始日期格式错误！";
        }
        if (!DateTimeEx.IsDate(this.txtEndDate.Text))
        {
            return "结束日期格式错误！";
        }
        return string.Empty;
    }
    /// <summary>
    /// 添加销量品，选择销量品对话框(Search模式)
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnAdd_Click(object sender, EventArgs e)
    {
        lstSearchInBind();
    }
    private void lstSearchInBind()
    {
        // With no selection stored in the session, the list is left as it is.
        if (Session["PRODUCT"] == null)
        {
            return;
        }
        ProductSelect sProduct = (ProductSelect)Session["PRODUCT"];
        bool isExist = false;
        // PROD_PROD_CD is the key used to spot duplicates, and PROD_SHORT_DESC is the displayed
        // text.
        foreach (DataRow row in sProduct.Tables["PRODUCT"].Rows)
        {
            isExist = false;
            foreach (ListItem li in this.lstSearchIn.Items)
            {
                if (row["PROD_PROD_CD"].ToString() == li.Value)
                {
                    isExist = true; break;
                }
            }
            if (!isExist)
            {
                // The cap of 12 is checked only for new codes. Once it is reached, one message is
                // shown and all remaining rows are skipped.
                if (this.lstSearchIn.Items.Count >= 12)
                {
                    DisplayClientMessage("分析产品数量最大为12,选择的其他产品将被忽略!");
                    break;
                }
                ListItem li = new ListItem();
                li.Value = row["PROD_PROD_CD"].ToString();
                li.Text = row["PROD_SHORT_DESC"].ToString();
                this.lstSearchIn.Items.Add(li);
            }
           
        }
        if (this.lstSearchIn.Items.Count > 0)
            this.btnRemove.Enabled = true;
        else
            this.btnRemove.Enabled = false;
    }
    /// <summary>
    /// 移除已选择的项
    /// </summary>

    protected void btnRemove_Click(object sender, EventArgs e)
    {
        try
        {
            int iCount = this.lstSearchIn.Items.Count;
            int iMoved = 0;
            // iMoved offsets the index for items already removed, so each item is checked exactly
            // once as the list shrinks.
            for (int i = 0; i < iCount; i++)
            {
                if (this.lstSearchIn.Items[i - iMoved].Selected)
                {
                    this.lstSearchIn.Items.Remove(this.lstSearchIn.Items[i - iMoved]);
                    iMoved = iMoved + 1;
                }
            }
            if (iMoved == 0)
            {
                DisplayClientMessage("请选择要移除的项!");
            }
            if (this.lstSearchIn.Items.Count == 0)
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

}
