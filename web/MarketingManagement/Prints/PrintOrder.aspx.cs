/*
 * Shows a printable sales order and can send it as an Excel download. On the first request, if an
 * "orderNumber" value exists, Page_Load stores it in ORDERNUMBER. RequestDataFill then fills the
 * company header, the order fields and the item grid through the shared OrderBLL instance. The
 * export handler renders the page to HTML, strips the stylesheet link, buttons and view-state
 * field by exact text match, and sends the result with an Excel content type.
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


public partial class MarketingManagement_Prints_PrintOrder : System.Web.UI.Page
{
    /// <summary>
    /// Set in Page_Load and read by both lookups in FillOrderInfo. As a plain field it is empty
    /// again on a postback.
    /// </summary>
    protected string ORDERNUMBER;
    OrderBLL order = new OrderBLL();    

    protected void Page_Load(object sender, EventArgs e)
    {
        // The response counts as already expired, so browsers fetch the page again instead of
        // reusing a cached copy.
        Response.Expires = -1;

        // Request[...] searches the query string, form, cookies and server variables, so the
        // number can come from any of them.
        if (!this.Page.IsPostBack && Request[("orderNumber")] != null)
        {
            ORDERNUMBER = Request["orderNumber"].ToString();
            RequestDataFill();
        }
    }

    private void RequestDataFill()
    {
        FillCompanyInfo();

        FillOrderInfo();
    }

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

    private void FillOrderInfo()                      //写入订单信息
    {
        DataTable dt = order.getOrder(ORDERNUMBER);

        // All fields come from row 0, so the order lookup must return at least one row.
        tdOrderNo.InnerText = dt.Rows[0]["ODMT_NO"].ToString();
        tdOrderEmpNo.InnerText = dt.Rows[0]["EMP_NAME"].ToString();
        tdOrderDate.InnerText = Convert.ToDateTime(dt.Rows[0]["ODMT_CREATE_DT"]).ToString("yyyy-MM-dd");
        tdQuotNo.InnerText = dt.Rows[0]["ODMT_QUOT_NO"].ToString();
        tdCustName.InnerText = dt.Rows[0]["ODMT_CUST_NAME"].ToString();
        tdOrderStatus.InnerText = dt.Rows[0]["CDE_CODE_DESCR"].ToString();
        tdRefNo.InnerText = dt.Rows[0]["ODMT_REF_NO"].ToString();
        // State, city and address are joined with no separator.
        tdCustAddr.InnerText = dt.Rows[0]["ODMT_STATE"].ToString() + dt.Rows[0]["ODMT_CITY"].ToString() + dt.Rows[0]["ODMT_ADDR"].ToString();
        tdCustZip.InnerText = dt.Rows[0]["ODMT_ZIP"].ToString();
        tdPayTerm.InnerText = dt.Rows[0]["payTerm"].ToString();
        tdPay.InnerText = dt.Rows[0]["payMode"].ToString();

        // View state keeps these values across postbacks, when the fields are not looked up again.
        this.ViewState["CustKey"] = dt.Rows[0]["ODMT_CUST_KEY"].ToString();
        this.ViewState["RefNo"] = dt.Rows[0]["ODMT_REF_NO"].ToString();
        this.ViewState["Checked"] = dt.Rows[0]["ODMT_CHECKED"].ToString();

        // An empty total, and a database null since it prints as empty, shows "合计：0.00".
        // Otherwise, e.g., 1234.5 shows "合计：1,234.50".
        tdTotalAmt.InnerText = dt.Rows[0]["ODMT_TOTAL"].ToString() == "" ? "合计：0.00" : "合计：" + Convert.ToDecimal(dt.Rows[0]["ODMT_TOTAL"].ToString()).ToString("#,##0.00");

        DataTable itemdt = order.getOrderItem(ORDERNUMBER);
        gvOrderItem.DataSource = itemdt;
        gvOrderItem.DataBind();
    }

    //下载到Excel
    protected void btnToExcel_Click(object sender, EventArgs e)
    {
        Page.Response.Clear();
        Page.Response.Buffer = true;
        // The page HTML goes out under a fixed file name with an Excel content type.
        Page.Response.AddHeader("Content-Disposition", "attachment; filename=Order.xls");
        Page.Response.ContentType = "application/vnd.ms-excel";
        Page.Response.ContentEncoding = System.Text.Encoding.UTF8;
        Page.Response.Charset = "";
        Page.EnableViewState = false;

        using (System.IO.StringWriter sw = new System.IO.StringWriter())
        {
            HtmlTextWriter hw = new HtmlTextWriter(sw);
            Page.RenderControl(hw);
            hw.RenderBeginTag(HtmlTextWriterTag.Body);
            hw.RenderEndTag();
            hw.Flush();

            string strHTML = sw.ToString().Replace("<link href=\"../../App_Themes/BlueTheme/Default.css\" type=\"text/css\" rel=\"stylesheet\" />", "");
            strHTML = strHTML.Replace("<input type=\"submit\" name=\"btnToExcel\" value=\"导出EXCEL\" id=\"btnToExcel\" class=\"Button\" style=\"color:Black;border-width:1px;border-style:solid;\" />", "");                                                    
            // With the next line this removes the print button in two pieces, matched exactly as
            // rendered.
            strHTML = strHTML.Replace("<input class=\"input_button\" id=\"btnprint\" onclick=\"javascript:window.print()\" style=\"height: 20px\"", "");
            strHTML = strHTML.Replace("type=\"button\" value=\" 打 印 \">", "");
            strHTML = strHTML.Replace("<input type=\"hidden\" name=\"__VIEWSTATE\" id=\"", "");
            strHTML = strHTML.Replace("__VIEWSTATE\" value=\"\" />", "");
            // The leading &nbsp; keeps the order-number cell from being treated as a number by
            // Excel.
            strHTML = strHTML.Replace("<td id=\"tdOrderNo\" align=\"left\">", "<td id=\"tdOrderNo\" align=\"left\">&nbsp;");
            Page.Response.Write(strHTML);
            Page.Response.End();
        }
    }
  }
