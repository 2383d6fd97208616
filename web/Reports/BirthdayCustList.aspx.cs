/*
 * Shows customers whose birthday month and day fall within a range typed as month/day text, in a
 * ReportViewer local report, with the current month as the default range. Page_Load checks access,
 * fills the default range and calls BindGrid. btnSearch_Click removes the cached filter and calls
 * BindGrid again. BindGrid turns both boxes into MMDD strings and builds an AND-prefixed SQL
 * filter, which it caches in ViewState under strWhere so later binds reuse it unchanged. It passes
 * that filter, with any ViewState sort text, to CustBLL.GetBirthdayCustList and loads the rows and
 * localized captions into the report.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities;
using Microsoft.Reporting.WebForms;
using Lorrolio.CRMS.BLL.CustomerResource;
using System.Threading;

public partial class Reports_BirthdayCustList : PageBase
{
    CustBLL custBl = new CustBLL();

    protected void Page_Load(object sender, EventArgs e)
    {
        // A value of -1 marks the response as already expired, so the browser asks for the page
        // again instead of showing a cached copy.
        Response.Expires = -1;
        if (!IsPostBack)
        {
            AuthorizationReview(ConstantEnum.UserControl._80030);

            //控制报表导出控件显示
            rptResult.ShowExportControls =
                Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl._80030, OperateEnumCollection.Export);

            // When the culture LCID is 2052 the defaults use "-" as the separator, and "/"
            // otherwise. BindGrid accepts both. For March the boxes get "3-1" and "3-31", or "3/1"
            // and "3/31", without zero padding.
            string culID = System.Threading.Thread.CurrentThread.CurrentCulture.LCID.ToString();
            DateTime startDate = DateTimeEx.GetFirstofMonthDate(DateTime.Now);
            DateTime endDate = DateTimeEx.GetEndofMonthDate(DateTime.Now);   
           
            if (culID == "2052")
            {
                txtStartDT.Text = startDate.Month.ToString() + "-" + startDate.Day.ToString();
                txtEndDT.Text = endDate.Month.ToString() + "-" + endDate.Day.ToString();
            }
            else
            {
                txtStartDT.Text = startDate.Month.ToString() + "/" + startDate.Day.ToString();
                txtEndDT.Text = endDate.Month.ToString() + "/" + endDate.Day.ToString();              
            }

            BindGrid();
        }
    }

    private void BindGrid()
    {
        // These defaults cover the whole year, so an empty box leaves that end of the range open.
        string sqlstartDT = "0101";
        string sqlEndDT = "1231";

        string cmdText = "";
        if (ViewState["sortStr"] != null)
            cmdText = ViewState["sortStr"].ToString();

        StringBuilder sb = new StringBuilder();
        // The filter is rebuilt only when strWhere is absent, on first load and after
        // btnSearch_Click removes it. Otherwise the cached text is reused, and edits to the boxes
        // take effect only through Search.
        if (ViewState["strWhere"] == null)
        {
            Dictionary<string, object> filterList = new Dictionary<string, object>();
            string filterListStr = "";

            string[] strDates = new string[2];

            if (!string.IsNullOrEmpty(txtStartDT.Text.Trim()))
            {
                if (txtStartDT.Text.Trim().IndexOf("/") > -1)
                {
                    // Only the first two parts are used, each padded to two digits: "3/5" gives
                    // "0305", "3/" gives "0300", and "1/2/3" gives "0102".
                    strDates = txtStartDT.Text.Trim().Split('/');
                    sqlstartDT = strDates[0].PadLeft(2, '0') + strDates[1].PadLeft(2, '0');
                }
                else
                {
                    // Text without "/" is split on "-". Text without either separator leaves one
                    // element, which is read as MMDD.
                    strDates = txtStartDT.Text.Trim().Split('-');
                    // "12-31" gives "1231", and a bare "315" is padded to "0315".
                    sqlstartDT = strDates.Length > 1 ? strDates[0].PadLeft(2, '0') + strDates[1].PadLeft(2, '0') : strDates[0].PadLeft(4, '0');
                }

                // The caption reads "start -- end", "start -- " when only the start is filled, or
                // " -- end" when only the end is filled.
                filterListStr = filterListStr + txtStartDT.Text.Trim() + " -- ";
            }
            if (!string.IsNullOrEmpty(txtEndDT.Text.Trim()))
            {
                if (txtEndDT.Text.Trim().IndexOf("/") > -1)
                {
                    strDates = txtEndDT.Text.Trim().Split('/');
                    sqlEndDT = strDates[0].PadLeft(2, '0') + strDates[1].PadLeft(2, '0');
                }
                else
                {
                    strDates = txtEndDT.Text.Trim().Split('-');
                    sqlEndDT = strDates.Length > 1 ? strDates[0].PadLeft(2, '0') + strDates[1].PadLeft(2, '0') : strDates[0].PadLeft(4, '0');
                }

                if (filterListStr!="")
                {
                    filterListStr = filterListStr + txtEndDT.Text.Trim();
                }
                else
                {
                    filterListStr = filterListStr + " -- " + txtEndDT.Text.Trim();
                }
            }

            // Non-digit parts such as "a/b" make Convert.ToInt32 throw a FormatException. The
            // integer comparison decides whether the range wraps past the year end.
            int _strDT = Convert.ToInt32(sqlstartDT);
            int _endDT = Convert.ToInt32(sqlEndDT);
            if (_endDT >= _strDT)
            {
                // Style 112 renders the birth date as yyyymmdd, so characters 5 to 8 are its MMDD.
                // In a plain range both bounds must hold.
                sb.AppendFormat(" AND substring(convert(varchar(8),CC.CCM_DOB,112),5,4)>={0} ", sqlstartDT);
                sb.AppendFormat(" AND substring(convert(varchar(8),CC.CCM_DOB,112),5,4)<={0} ", sqlEndDT);
            }
            else
            {
                // In a wrapped range such as start 1201 and end 0131 (1201 > 131), a birthday
                // matches either bound. The parentheses keep the OR from mixing with the other AND
                // clauses.
                sb.AppendFormat(" AND ( substring(convert(varchar(8),CC.CCM_DOB,112),5,4)>={0} ", sqlstartDT);
                sb.AppendFormat(" OR substring(convert(varchar(8),CC.CCM_DOB,112),5,4)<={0} ) ", sqlEndDT);
            }

            // While hfLoad holds "0", rows are limited to customers for whom GetCustEmpRel with
            // the current employee number returns 1. btnSearch_Click sets "1", which drops this
            // clause.
            if (hfLoad.Value == "0")
                sb.AppendFormat(" AND dbo.GetCustEmpRel(CC.CCM_CUST_KEY,N'{0}') = 1 ", UserInfo.EMP_EMP_NO);

            // Users without AccessAll on _10070 also get the relation > 0 clause, whatever hfLoad
            // holds.
            if (!Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl._10070, OperateEnumCollection.AccessAll))
                sb.AppendFormat(" AND dbo.GetCustEmpRel(CC.CCM_CUST_KEY,N'{0}') > 0 ", UserInfo.EMP_EMP_NO);

            if (filterListStr != "")
            {
                filterList.Add("Report_Birthday", filterListStr);
            }

            // The filter and the caption dictionary are cached together. The dictionary holds a
            // Report_Birthday entry only when at least one box was filled.
            ViewState["strWhere"] = sb.ToString();
            ViewState["filterList"] = filterList;
        }
        else
        {
            sb.Append(ViewState["strWhere"].ToString());
        }

        DataTable dt = new DataTable();
        dt = custBl.GetBirthdayCustList(sb.ToString(), cmdText);

        if (dt.Rows.Count > 0)
        {
            // The count label is shown only when rows come back and is hidden for an empty result.
            KYlbl_totals.Text = getPartMullanague(dt.Rows.Count.ToString());
            KYlbl_totals.Visible = true;
        }
        else
        {
            KYlbl_totals.Visible = false;
        }       

        //绘制报表
        this.rptResult.Visible = true;

        // These names and the data source name below must match the parameters and dataset
        // declared by the local report.
        ReportParameter[] rptParams = new ReportParameter[] {
            new ReportParameter("Title",GetMutillanguage("SMENUFUNC_MENUTEXT_10008_3")),
            new ReportParameter("Header_No",GetMutillanguage("SalesBehavior_Item")),
            new ReportParameter("Header_CustName",GetMutillanguage("CustomerResource_CustName")),
            new ReportParameter("Header_CustStatus",GetMutillanguage("CustomerResource_CustStatus")),
            new ReportParameter("Header_EscOwner",GetMutillanguage("Report_EscOwer")),
            new ReportParameter("Header_Contact",GetMutillanguage("CustomerResource_Contact")),
            new ReportParameter("Header_ContactTel",GetMutillanguage("CustomerResource_ContactTel")),
            new ReportParameter("Header_Birthday",GetMutillanguage("CustomerResource_Birthday")),
             new ReportParameter("DateTimeFormat",UIHelper.CurrentDateFormat),
        };
        this.rptResult.LocalReport.SetParameters(rptParams);
        
        ReportDataSource rds = new ReportDataSource("BirthdayCust_DT_List", dt);
        // Clearing first leaves only this table bound, instead of stacking a new source on each
        // postback.
        this.rptResult.LocalReport.DataSources.Clear();
        this.rptResult.LocalReport.DataSources.Add(rds);

        this.rptResult.LocalReport.Refresh();
    }

    protected void btnSearch_Click(object sender, EventArgs e)
    {
        this.hfLoad.Value = "1";
        ViewState.Remove("strWhere");
        ViewState.Remove("filterList");
        // The rebind takes the text box values and the "1" load flag, because the cached filter
        // was just removed.
        this.BindGrid();
    }

    private string getPartMullanague(string val)
    {
        // The text before the first "/" of the resource is used as a format string, with the row
        // count as {0}. Without a "/", the whole text is used.
        string pagingText = GetMutillanguage("COMMON_GridView_Paging_Text");
        string firstPart = pagingText.Split('/')[0];
        return string.Format(firstPart, val);
    }
}
