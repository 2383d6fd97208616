/*
 * Shows a printable contract and can send it as a Word download. On the first request, Page_Load
 * fills the company header. GridViewDataBing then looks up the contract by the "No" query value,
 * writes its fields into cells, binds the order items and builds the payment table as raw HTML.
 * The export handler renders the whole page to a string, strips pieces of it by exact text match
 * and writes the rest as an attachment.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
using Lorrolio.CRMS.BLL.MarketingManagement;
using Lorrolio.CRMS.BLL.SystemSetting;
using System.Text;

public partial class MarketingManagement_Prints_PrintContract : System.Web.UI.Page
{

    protected void Page_Load(object sender, EventArgs e)
    {
        // Cells are filled only on the first request. On the export postback the page renders them
        // as it restored them.
        if (!IsPostBack)
        {
            FillCompanyInfo();
            GridViewDataBing();
        }
    }

    private void FillCompanyInfo()                    //写入公司信息
    {
        CompanyBA companyBA = new CompanyBA();
        DataTable companyDT = companyBA.GetCompanyInfo();

        // Only row 0 is read, and its first three columns by position go to the company, address
        // and phone cells. An empty table leaves them as the markup has them.
        if (companyDT.Rows.Count != 0)
        {
            tdCompany.InnerText = companyDT.Rows[0][0].ToString();
            tdCompanyAddr.InnerText = companyDT.Rows[0][1].ToString();
            tdCompanyPhone.InnerText = companyDT.Rows[0][2].ToString();

        }
    }



    private void GridViewDataBing()
    {
        string contractNo = Request.QueryString["No"];
        // A missing or empty "No" leaves every contract cell, the order grid and the payment table
        // unfilled.
        if (string.IsNullOrEmpty(contractNo))
        {
            return;
        }
        DataTable dt = ContractBLL.GetContractDataByContractNo(contractNo);
        this.td_SC_NO.InnerText = contractNo;
        // Every field below comes from row 0, so the lookup must return at least one row.
        this.td_SC_CONT_NAME.InnerText = dt.Rows[0]["SC_CONT_NAME"].ToString();
        // If the signed date fails to convert, the effective date is skipped too. Both cells then
        // keep their markup text and the exception is discarded.
        try
        {
            this.td_SC_SIGNED_DT.InnerText = Convert.ToDateTime(dt.Rows[0]["SC_SIGNED_DT"]).ToShortDateString();
            this.td_SC_CONT_EFFE_DT.InnerText = Convert.ToDateTime(dt.Rows[0]["SC_CONT_EFFE_DT"]).ToShortDateString();
        }
        catch (Exception)
        {
        }
        this.td_SC_SIGNED_EMP_NAME.InnerText = dt.Rows[0]["emp_Name"].ToString();
        this.td_SC_SIGNED_AUTH_EMP_NAME.InnerText = dt.Rows[0]["SC_SIGNED_AUTH_EMP_NAME"].ToString();
        this.td_CUS_NM_LINE.InnerText = dt.Rows[0]["CUS_NM_LINE"].ToString();
        this.td_SC_SIGNED_ADDR.InnerText = dt.Rows[0]["SC_SIGNED_ADDR"].ToString();
        this.td_SRF_SUBJECT.InnerText = dt.Rows[0]["SRF_SUBJECT"].ToString();
        this.td_OrderNo.InnerText = dt.Rows[0]["SC_ORDER_NO"].ToString();
        // Thousands separators and two decimals, e.g. 12345.6 becomes "12,345.60".
        this.td_SC_TOTAL_AMT.InnerText = decimal.Parse(dt.Rows[0]["SC_TOTAL_AMT"].ToString()).ToString("#,##0.00");
        // Encoding runs before the CR replacement, so the inserted tags are not escaped. "a\r\nb"
        // becomes "a<br />b": CR turns into the tag and LF is dropped.
        this.td_SC_CONT_CONTENT.InnerHtml = HttpUtility.HtmlEncode(dt.Rows[0]["SC_CONT_CONTENT"].ToString()).Replace(Convert.ToChar(13).ToString(), "<br />").Replace(Convert.ToChar(10).ToString(), "");
        this.td_SC_CONT_CONTENT.Style.Add("word-break", "break-all");
        // The order number is read back from the cell just filled, so the items follow the
        // contract's SC_ORDER_NO.
        DataTable orderItems = ContractBLL.GetOrderDetailByNo(this.td_OrderNo.InnerText);
        this.gv_Order.DataSource = orderItems;
        this.gv_Order.DataBind();
        DataTable payments = null;
        payments = ContractBLL.GetContractPayMentDataByContractNo(contractNo);
        StringBuilder sb = new StringBuilder();
        sb.Append("<table width=\"100%\" border=\"1\" cellpadding=\"5\" cellspacing=\"0\" style=\"background-color:Transparent;border-color:Black;border-width:1px;border-style:solid;width:100%;border-collapse:collapse;\" >\n");

        sb.Append("<tr style=\"font-weight:bold;\"><td  align=center>序号</td> <td align=center>付款百分比</td><td colspan=\"2\" align=center> 付款金额 </td><td colspan=\"3\" align=center>付款时间 </td></tr>\n");
        // Text fields are HTML-encoded before going into the markup. The amount is converted to
        // decimal instead, so a non-numeric value there throws.
        foreach (DataRow row in payments.Rows)
        {
            sb.Append("<tr>\n");
            sb.AppendFormat("<td align=center>{0}</td>\n", HttpUtility.HtmlEncode(Convert.ToString(row["SCP_SEQ"])));
            sb.AppendFormat("<td align=center>{0}</td>\n", HttpUtility.HtmlEncode(Convert.ToString(row["SCP_PAY_PERC"])));
            sb.AppendFormat("<td align=center colspan=\"2\" >{0}</td>\n", Convert.ToDecimal(row["SCP_PAY_AMT"]).ToString("#,##0.00"));
            sb.AppendFormat("<td align=center colspan=\"3\" >{0}</td>\n", HttpUtility.HtmlEncode(Convert.ToString(row["SCP_PAY_DT"])));
            sb.Append("</tr>\n");
        }
        sb.Append("</table>\n");
        this.tdPayment.InnerHtml = sb.ToString();

    }

    //下载到Word
    protected void btnToExcel_Click(object sender, EventArgs e)
    {
        Page.Response.Clear();
        Page.Response.Buffer = true;
        Page.Response.AddHeader("Content-Disposition", "attachment; filename=Contract_" + td_SC_NO.InnerText + ".doc");
        Page.Response.ContentType = "application/vnd.ms-word";
        Page.Response.ContentEncoding = System.Text.Encoding.UTF8;
        Page.Response.Charset = "";
        Page.EnableViewState = false;

        using (System.IO.StringWriter sw = new System.IO.StringWriter())
        {
            HtmlTextWriter hw = new HtmlTextWriter(sw);
            // The whole page renders first, buttons included, and the replacements below cut
            // pieces out of it.
            Page.RenderControl(hw);
            hw.RenderBeginTag(HtmlTextWriterTag.Body);
            hw.RenderEndTag();
            hw.Flush();

            // Each Replace matches only markup identical character for character to what the page
            // renders. Any difference leaves that piece in the file.
            string strHTML = sw.ToString().Replace("<link href=\"../../App_Themes/BlueTheme/Default.css\" type=\"text/css\" rel=\"stylesheet\" />", "");
            strHTML = strHTML.Replace("<input type=\"submit\" name=\"btnToExcel\" value=\"导出Word\" id=\"btnToExcel\" class=\"Button\" style=\"color:Black;border-width:1px;border-style:solid;\" />", "");
            strHTML = strHTML.Replace("<input class=\"input_button\" id=\"btnprint\" onclick=\"javascript:window.print()\" style=\"height: 20px\"", "");
            strHTML = strHTML.Replace("type=\"button\" value=\" 打 印 \" />", "");
            // Together with the next line, this removes the hidden view-state field in two halves.
            // The halves cover the whole tag only when it renders with an empty value.
            strHTML = strHTML.Replace("<input type=\"hidden\" name=\"__VIEWSTATE\" id=\"", "");
            strHTML = strHTML.Replace("__VIEWSTATE\" value=\"\" />", "");
            // The &nbsp; prefix keeps the order-number cell text from being reinterpreted when
            // opened in Word.
            strHTML = strHTML.Replace("<td id=\"td_OrderNo\" align=\"left\">", "<td id=\"td_OrderNo\" align=\"left\">&nbsp;");

            Page.Response.Write(strHTML);
            Page.Response.End();
        }
    }
}
