/*
 * Renders a promotion report: on first load it takes the promotion id, customer group key and date
 * range from the request, shows the dates and company name, and binds the Promotion query result
 * to the local report viewer.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Microsoft.Reporting.WebForms;
using Lorrolio.CRMS.Common;
using System.Resources;
using Lorrolio.CRMS.BLL.MarketAnalysis.Promotion;

public partial class MarketAnalysis_Promotion_Default : PageBase
{
   

    Lorrolio.CRMS.BLL.MarketAnalysis.Promotion.Promotion promo = new Lorrolio.CRMS.BLL.MarketAnalysis.Promotion.Promotion();
    protected void Page_Load(object sender, EventArgs e)
    {
        // Expires the page immediately so the browser fetches the report again rather than reusing
        // a cached copy.
        Response.Expires = -1;
        if (!IsPostBack)
        {
            DateTime  StartDT = Convert.ToDateTime(Request["StartDT"]);
            DateTime  EndDT = Convert.ToDateTime(Request["EndDT"]);
            lblStartDT.Text = StartDT.ToShortDateString()+"   ";
            lblEndDT.Text = EndDT.ToShortDateString();
            string PromoId = Request["PromoId"].ToString();
            string CustGroupKey = Request["CustGroupKey"].ToString();
            Report(PromoId, CustGroupKey, StartDT, EndDT);
            lblCompany.Text = CompanyName;
        }
    }

    private void Report(string PromoId, string CustGroupKey, DateTime StartDT, DateTime EndDT)
    {
        DataTable dt = promo.PromoReport(PromoId, StartDT, EndDT, CustGroupKey);
        ReportDataSource rd = new ReportDataSource("ReportDataSet_SalesAnalyse", dt);
        // Clearing first leaves only this source, whose name must match the dataset in the report
        // definition.
        rvMain.LocalReport.DataSources.Clear();
        rvMain.LocalReport.DataSources.Add(rd);
        rvMain.LocalReport.Refresh();

    }
}
