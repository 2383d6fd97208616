/*
 * Shows a report's data rows in a grid: on first load it copies the report name from the query
 * string and the table held in session under CurrentReportData into view state, then builds grid
 * columns whose headers come from title fields of the first row, with the column set chosen by
 * report name.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

public partial class MarketAnalysis_Reports_ReportData : System.Web.UI.Page
{
    
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            this.ViewState["ReportName"] = Request.QueryString["ReportName"];
            this.ViewState["ReportData"] = Session["CurrentReportData"];
            
            InitgvResult();
        }
    }

    private void InitgvResult()
    {
        // With no table in session the grid is not bound at all.
        if (this.ViewState["ReportData"] == null)
            return;

        DataTable dtTempData = (DataTable)this.ViewState["ReportData"];
        // Headers are read from the title fields of the first row only.
        DataRow row = dtTempData.Rows[0];
        // Clearing removes columns declared in markup or from a previous build before the set for
        // this report is added.
        gvResult.Columns.Clear();

        #region N種組合設定欄位顯示
        BoundField bfCond1 = new BoundField();
        BoundField bfCond2 = new BoundField();
        BoundField bfXTitle = new BoundField();
        BoundField bfYTitle = new BoundField();
        switch (this.ViewState["ReportName"].ToString())
        {
            case "CustLost"://流失客戶統計
            case "CustActive":
            case "SingleProductSalesQuantity":
            case "SingleProductSaleroom":
                #region Cond1 Cond2 XValue YValue
                bfCond1.HeaderText = row["Cond1Title"].ToString();
                bfCond1.DataField = "Cond1";
                bfCond2.HeaderText = row["Cond2Title"].ToString();
                bfCond2.DataField = "Cond2";
                bfXTitle.HeaderText = row["XTitle"].ToString();
                bfXTitle.DataField = "XValue";
                bfYTitle.HeaderText = row["YTitle"].ToString();
                bfYTitle.DataField = "YValue";
                bfYTitle.ItemStyle.HorizontalAlign = HorizontalAlign.Right;
                
                gvResult.Columns.Add(bfCond1);
                gvResult.Columns.Add(bfCond2);
                gvResult.Columns.Add(bfXTitle);
                gvResult.Columns.Add(bfYTitle);
                #endregion
                break;
            case "ProductSalesQuantity"://商品銷售統計
                #region XValue YValue
                bfXTitle.HeaderText = row["XTitle"].ToString();
                bfXTitle.DataField = "XValue";
                bfYTitle.HeaderText = row["YTitle"].ToString();
                bfYTitle.DataField = "YValue";
                bfYTitle.ItemStyle.HorizontalAlign = HorizontalAlign.Right;
                
                gvResult.Columns.Add(bfXTitle);
                gvResult.Columns.Add(bfYTitle);
                #endregion
                break;
            
            
            // Any other report name adds no bound columns before the table is bound.
            default:
                break;
        }
        #endregion

        gvResult.DataSource = dtTempData;
        gvResult.DataBind();
    }
}
