/*
 * Shows a paged list of quotations for the customer named by the custKey request value, with
 * localized headers and status text. Page_Load binds only when custKey is present. BindGridView
 * builds the customer filter, calls QuotationBL.GetList and sets the pager from the returned
 * count. Each quotation number links to a quotation info dialog.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Lorrolio.CRMS.BLL.SalesBehavior;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities;
using System.Text;
using ValraLix;

public partial class SalesBehavior_MoreQuotationList : PageBase
{
    QuotationBL quotBl = new QuotationBL();

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack) 
        {
            #region
            InitMuti();
            // BindGridView calls ToString on Request["custKey"], so it runs here only when that
            // value exists.
            if (Request["custKey"] != null) 
            {
                BindGridView(1);
            }
            
            #endregion
        }
    }

    private void InitMuti()
    {
        #region
        // Headers are localized by column index, so they depend on the markup's column order.
        gvBusinessInfo.Columns[2].HeaderText = GetMutillanguage("SalesBehavior_QuotationNo");//"报价单号"
        gvBusinessInfo.Columns[3].HeaderText = GetMutillanguage("SalesBehavior_QuotationDate");//"报价日期"
        gvBusinessInfo.Columns[4].HeaderText = GetMutillanguage("SalesBehavior_QuotationStatus");//报价单状态
        #endregion
    }

    /// <summary>
    /// 绑定gridview
    /// </summary>
    /// <param name="pageIndex"></param>
    private void BindGridView(int pageIndex)
    {
        int recCount = 0;
        StringBuilder strWhere = new StringBuilder();
        // The customer key passes through FilterSql before it is embedded in the filter.
        strWhere.Append(" AND CU.CUST_KEY='" + FilterSql(Request["custKey"].ToString()) + "'");

        DataTable dt = new DataTable();
        // Passes the page index, the filter and an empty sort string; the total row count comes
        // back in recCount.
        dt = quotBl.GetList(pageIndex, strWhere.ToString(), out recCount, string.Empty);

        // Localizes the QUOT_STATUS values before binding.
        GetMutillanguageDataTable(dt, new string[] { "QUOT_STATUS" });

        gvBusinessInfo.DataSource = dt;
        gvBusinessInfo.DataBind();

        pager.PageSize = DefaultPageSize;

        pager.CurrentPageIndex = pageIndex;
        pager.RecordCount = recCount;
        pager.CustomInfoText = string.Format(GetMutillanguage("COMMON_GridView_Paging_Text"),pager.RecordCount,pager.PageCount);
    }
    protected void gvBusinessInfo_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {

            LinkButton lbtnCustomerName = e.Row.FindControl("lbtnCustomerName") as LinkButton;

            if (lbtnCustomerName != null)
            {
                // The link text is the quotation number and is used as the dialog's quotNo.
                ShowModalDialog2(lbtnCustomerName, "SalesBehavior_Quotation", "SalesBehavior/QuotationInfo.aspx?op=0&quotNo=" + lbtnCustomerName.Text.Trim(), 875, 630, true);
            }

        }


    }
    protected void pager_PageChanged(object src, PageChangedEventArgs e)
    {
        pager.CurrentPageIndex = e.NewPageIndex;
        BindGridView(pager.CurrentPageIndex);
    }

    protected void lbtnCustomerName_Click(object sender, EventArgs e)
    {
        // Sets window.returnValue on the client before rebinding page 1.
        ExecuteClientFunction("window.returnValue = true;");
        BindGridView(1);
    }

    
}
