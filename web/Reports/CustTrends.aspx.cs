/*
 * Builds a customer trend chart from the table that custBl.GetCustTrend returns for an owner,
 * province, city and time interval. On first load Page_Load sets up the employee picker, the two
 * autocompletes and the interval list. It then calls BindGrid, which turns the hidden-field values
 * into two SQL filter fragments, fetches the table and feeds it with localized captions into the
 * local report rptResult. btnSearch_Click reruns BindGrid with the current inputs.
 */
using System;
using System.Data;
using System.Web.UI.WebControls;
using Lorrolio.CRMS.BLL.CRMSetting;
using Lorrolio.CRMS.BLL.CustomerResource;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Common.Controls;
using Lorrolio.CRMS.Entities;
using Microsoft.Reporting.WebForms;

public partial class CustTrends : PageBase
{
    private CustBLL custBl = new CustBLL();

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            AuthorizationReview(ConstantEnum.UserControl.CustTrends);
            // The export buttons appear only when the user holds the Export right for this page.
            rptResult.ShowExportControls = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.CustTrends, ConstantEnum.Operate.Export);
            // The box is read-only, so the owner is set only through the employee dialog below.
            // That dialog writes the chosen number into hdnEscOwner and the name into txtEscOwner,
            // and BindGrid reads only hdnEscOwner.
            txtEscOwner.Attributes["readOnly"] = "readOnly";
            ShowModalDialogClientReturn(btnSearchEmp, "COMMON_LABEL_EMP_SELECT", "SystemSetting/SelectEmployee_sub.aspx?SearchType=single", 800, 650, "hdnEscOwner|txtEscOwner");
            string strIDClient = "'hdnProvince','txtProvince'";
            // Each autocomplete stores the picked id in its hidden field (hdnProvince, hdnCity),
            // which BindGrid reads. An empty or "0" value there means no filter.
            AutoCompleteAsyn.SetAttribute(txtProvince, "hdnProvince", "''", "Province", "GetProvincesByName", "checkprovince", strIDClient, "{type:\"CityObj\",value:\"\"}");
            strIDClient = "'hdnCity','txtCity'";
            AutoCompleteAsyn.SetAttribute(txtCity, "hdnCity", "''", "", "GetCitiesByName", "checkcity", strIDClient, "{type:\"ProvinceObj\",value:\"\"}");
            // BindDrp must run before BindGrid, because BindGrid reads the interval list's
            // selected value and selected item text.
            BindDrp();
            BindGrid();
        }
    }

    private void BindGrid()
    {
        // custWhere filters the customer query and soWhere filters the sales order query, and
        // GetCustTrend receives both. Every clause begins with " AND ", so an empty builder means
        // no extra filter.
        var custWhere = new System.Text.StringBuilder();
        var soWhere = new System.Text.StringBuilder();
        if (!string.IsNullOrEmpty(hdnEscOwner.Value))
        {
            // The owner is matched through CUST_EMP_REL for customers but directly on SO_EMP_NO
            // for orders.
            custWhere.AppendFormat(" AND C.CUST_KEY IN (SELECT CER_CUST_KEY FROM CUST_EMP_REL WHERE CER_EMP_NO = N'{0}') ", Method.FilterSql(hdnEscOwner.Value));
            soWhere.AppendFormat(" AND SO.SO_EMP_NO = N'{0}' ", Method.FilterSql(hdnEscOwner.Value));
        }
        // The same province and city clauses go into both fragments, with the id passed through
        // Method.FixToInt. An empty or "0" hidden value adds nothing.
        custWhere.Append(string.IsNullOrEmpty(hdnProvince.Value) || hdnProvince.Value == "0" ? "" : " AND C.CUS_ADDR_STATE_ID=" + Method.FixToInt(hdnProvince.Value));
        soWhere.Append(string.IsNullOrEmpty(hdnProvince.Value) || hdnProvince.Value == "0" ? "" : " AND C.CUS_ADDR_STATE_ID=" + Method.FixToInt(hdnProvince.Value));
        custWhere.Append(string.IsNullOrEmpty(hdnCity.Value) || hdnCity.Value == "0" ? "" : " AND C.CUS_ADDR_CITY_ID=" + Method.FixToInt(hdnCity.Value));
        soWhere.Append(string.IsNullOrEmpty(hdnCity.Value) || hdnCity.Value == "0" ? "" : " AND C.CUS_ADDR_CITY_ID=" + Method.FixToInt(hdnCity.Value));

        DataTable dt = custBl.GetCustTrend(custWhere.ToString(), soWhere.ToString(), Method.FixToInt(drpTimeInteval.SelectedValue));
        // With no rows the viewer is hidden instead of showing an empty chart.
        if (dt.Rows.Count > 0)
        {
            rptResult.Visible = true;
            // The title joins the localized menu text and the chosen interval's text with "-".
            ReportParameter[] parameters = new ReportParameter[]
                                               {
                                                   new ReportParameter("title", GetMutillanguage("SMENUFUNC_MENUTEXT_10008_9")
                                                                                + "-" + drpTimeInteval.SelectedItem.Text),
                                                   new ReportParameter("s1", GetMutillanguage("Report_NewCust")),
                                                   new ReportParameter("s2", GetMutillanguage("Report_DealDoneCust")),
                                                   new ReportParameter("s3", GetMutillanguage("Report_CloseCust")),
                                                   new ReportParameter("YearMonthCaption", GetMutillanguage("COMMON_MONTH_CAPTION"))
                                               };
            rptResult.LocalReport.SetParameters(parameters);
            //设置数据集
            ReportDataSource ds = new ReportDataSource("rptDS_dtTrends", dt);
            // Clearing first keeps a single rptDS_dtTrends source instead of adding another on
            // every search.
            rptResult.LocalReport.DataSources.Clear();
            rptResult.LocalReport.DataSources.Add(ds);

            rptResult.LocalReport.Refresh();
        }
        else
        {
            rptResult.Visible = false;
        }
    }
    private void BindDrp()
    {
        UIHelper.BindCodesToDdl(drpTimeInteval, "Report_DateInterval_CD", false);
    }
    protected void btnSearch_Click(object sender, EventArgs e)
    {
        BindGrid();
    }
}
