/*
 * Shows a printable quotation for the "QuotNo" query value. Page_Load fills the quotation header,
 * binds the item grid with a computed total and fills the company header on every request,
 * postbacks included.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using Lorrolio.CRMS.BLL.SystemSetting;
using Lorrolio.CRMS.BLL.MarketingManagement;
using Lorrolio.CRMS.Entities.MarketingManagement;
using Lorrolio.CRMS.Common;

public partial class MarketingManagement_Prints_PrintQuot : System.Web.UI.Page
{

    private void FillCompanyInfo()                    //写入公司信息
    {
        CompanyBA companyBA = new CompanyBA();
        DataTable companyDT = companyBA.GetCompanyInfo();

        if (companyDT.Rows.Count != 0)
        {
            tdCompany.InnerText = companyDT.Rows[0][0].ToString();
            tdCompanyAddr.InnerText = companyDT.Rows[0][1].ToString();
            tdCompanyPhone.InnerText = companyDT.Rows[0][2].ToString();

        }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        Response.Expires = -1;

        // Only an absent QuotNo skips everything. An empty value still reaches both Init methods:
        // the header one returns early, but the item lookup runs.
        if(!object.Equals(Request.QueryString["QuotNo"],null))
        {
            InitQuotMastData(Request.QueryString["QuotNo"].ToString());
            InitQuotItemData(Request.QueryString["QuotNo"].ToString());
            FillCompanyInfo();
        }
    }

    private void InitQuotMastData(string quotNo)//初始化报价主信息。
    {
        if (string.IsNullOrEmpty(quotNo))
        {
            return;
        }

        QuotmastData d = Quotation.GetQuotmastDataByQuotNo(quotNo);
        this.tdQuotNo.InnerText = quotNo;
        this.tdQuotDate.InnerText = d.QuotCreateDt.ToShortDateString();
        this.tdEmpName.InnerText = d.QuotCreateBy;
        this.tdCustKey.InnerText = d.QuotCustKey;
        this.tdCustName.InnerText = d.QuotCustName;
        this.tdCustPhone.InnerText = d.QuotPhone;
        this.tdCustZip.InnerText = d.QuotZip;
        this.tdCustAddr.InnerText = d.QuotState + d.QuotCity + d.QuotAddr;
        // This replaces the tdEmpName text set above with the name looked up from the creator ID,
        // so only this value is shown.
        this.tdEmpName.InnerText = Method.GetEmpNameByID(d.QuotCreateBy);
    }

    private void InitQuotItemData(string quotNo)//初始化报价单的项目。
    {
        QuotitemData d = Quotation.GetProductByID(quotNo);
        this.gv_Producets .DataSource =d;
        this.gv_Producets.DataBind();

        // Null subtotals count as zero, so rows of 100, null and 25.5 give "合计：125.50".
        decimal total = 0;
        foreach (DataRow dr in d.Tables[0].Rows)
        {
            total += dr["QUIT_STOT"] == DBNull.Value ? 0 : Convert.ToDecimal(dr["QUIT_STOT"]);
        }
        this.tdTotalAmt.InnerText = "合计：" + total.ToString("#,##0.00");
    }
}
