/*
 * Builds and renders a customer-count report, filtered by creation date, related employee,
 * province and city. Page_Load runs once on first load: it checks access, wires the employee
 * picker and the province and city autocompletes, then calls BindDrp and BindGrid. The search
 * button calls BindGrid again. BindGrid turns the filter controls into a SQL condition string,
 * loads the rows from CustBLL.GetReportData, and either shows the local report or shows the empty
 * label.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;
using Lorrolio.CRMS.Common;
using Microsoft.Reporting.WebForms;
using Lorrolio.CRMS.BLL.CustomerResource;
using Lorrolio.CRMS.BLL.CRMSetting;
using Lorrolio.CRMS.Entities;
public partial class CustFromList : PageBase
{
    CustBLL custBl = new CustBLL();
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // Runs only on the first request; postbacks keep the control settings from view state,
            // so the dialog and autocomplete wiring is not repeated.
            base.AuthorizationReview(ConstantEnum.UserControl.Report_CustValue);
            report_cust_value.ShowExportControls=Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.Report_CustValue,ConstantEnum.Operate.EXPORT);
            // The selector writes the chosen employee into hfd_emp and the display name into
            // txtEscOwner; BindGrid filters on hfd_emp, not on the textbox.
            PageBase.ShowModalDialogClientReturn(this.btnSearchEmp, "COMMON_LABEL_EMP_SELECT", "SystemSetting/SelectEmployee_sub.aspx?SearchType=single", 800, 650, "hfd_emp|txtEscOwner");
            string hidden = "'hdnProvince','txtProvince'";
            // The autocomplete stores the picked province id in hdnProvince, which BindGrid parses
            // as an integer.
            AutoCompleteAsyn.SetAttribute(txtProvince, "hdnProvince", "''", "Province", "GetProvincesByName", "checkprovince", hidden, "{type:\"CityObj\",value:\"\"}");
            string hidden1 = "'hdnCity','txtCity'";
            AutoCompleteAsyn.SetAttribute(txtCity, "hdnCity", "''", "", "GetCitiesByName", "checkcity", hidden1, "{type:\"ProvinceObj\",value:\"\"}");
            txtEscOwner.Attributes["readOnly"] = "readOnly";
            // BindDrp must run before BindGrid, because BindGrid only fills the report when
            // ddlReportDR's selected value is "1".
            BindDrp();
            BindGrid();
        }
    }
    /// <summary>
    /// 绑定分布样式
    /// </summary>

    private void BindDrp()
    {
        // Loads the codes with no blank entry, so FindByValue("1") relies on a code with value "1"
        // existing.
        UIHelper.BindCodesToDdl(ddlReportDR, "Report_DistributionPattern_CD", false);
        ddlReportDR.Items.FindByValue("1").Selected = true;
    }


    /// <summary>
    /// 数据绑定
    /// </summary>
    protected void BindGrid()
    {
        // Each condition starts with " AND ", so GetReportData receives a string of fragments that
        // it appends to its own WHERE clause.
        StringBuilder whereStr=new StringBuilder();
        if (this.txtStartDT.Text.Trim() != "")
        {
            whereStr.AppendFormat(" AND CUS_CREATE_DT>=N'{0}' ", this.txtStartDT.Text.Trim().Replace("'", "''"));
        }
        if (this.txtEndDT.Text.Trim() != "")
        {
            // The end date is moved forward one day and compared with a strict "<", so records
            // created at any time on the end day are included.
            whereStr.AppendFormat(" AND CUS_CREATE_DT<N'{0}' ", Convert.ToDateTime(this.txtEndDT.Text.Trim()).AddDays(1).ToShortDateString());
        }
        if (!string.IsNullOrEmpty(hfd_emp.Value))
        {
            whereStr.AppendFormat(" AND CUST_KEY IN (SELECT CER_CUST_KEY FROM CUST_EMP_REL WHERE CER_EMP_NO = N'{0}') ", hfd_emp.Value.Replace("'", "''"));
        }
        int provinceId;
        int cityId;
        // A non-numeric or zero hidden value adds no filter, so a blank province or city box
        // leaves that dimension open.
        whereStr.Append(!int.TryParse(hdnProvince.Value, out provinceId) || provinceId == 0 ? "" : " AND CUS_ADDR_STATE_ID=" + provinceId);
        whereStr.Append(!int.TryParse(hdnCity.Value, out cityId) || cityId == 0 ? "" : " AND CUS_ADDR_CITY_ID=" + cityId);
        DataTable dataSource = custBl.GetReportData(whereStr.ToString());
        // Sums the Total column over all returned rows; an empty table gives no positive total and
        // takes the else branch.
        int total = Method.FixToInt(dataSource.Compute("Sum(Total)", ""));
        if (total > 0)
        {
            // For any other pattern value the report keeps whatever visibility and data it had
            // before, but lblEmpty is still hidden.
            if (ddlReportDR.SelectedValue == "1")
            {
                ReportParameter[] reportParameters = new ReportParameter[] {
                    new ReportParameter("reportTitle",GetMutillanguage("Report_CustValueTitle")),
                    new ReportParameter("Allcount",total.ToString()),
                   new ReportParameter("CustomerResource_CustValue",ddlReportDR.SelectedItem.Text),
                    new ReportParameter("Report_CustCount",GetMutillanguage("Report_CustCount")),
                    new ReportParameter("Report_Ratio",GetMutillanguage("Report_Ratio")),
                    new ReportParameter("SalesBehavior_total", base.GetMutillanguage("SalesBehavior_total"))
                };
                report_cust_value.LocalReport.SetParameters(reportParameters);
                ReportDataSource reportData = new ReportDataSource("custValue_DataTable1", dataSource);
                // Clears the sources before adding, so repeated searches do not leave two sources
                // bound to the same dataset name.
                this.report_cust_value.LocalReport.DataSources.Clear();
                this.report_cust_value.LocalReport.DataSources.Add(reportData);
                this.report_cust_value.LocalReport.Refresh();
                report_cust_value.ShowDocumentMapButton = false;
                report_cust_value.Visible = true;
            }
            lblEmpty.Visible = false;
        }
        else
        {
            report_cust_value.Visible = false;
            lblEmpty.Visible = true;
        }
    }

    protected void btnSearch_Click(object sender, EventArgs e)
    {
        BindGrid();
    }
}
