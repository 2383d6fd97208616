/*
 * Shows a customer's order history and a per-product purchase summary. CustKey and Status are read
 * from the query string on every request into plain fields. For the order grid, whereStr turns the
 * two date boxes into a filter and DataBinding asks OrderBLL.searchOrder for a single page, with
 * anpLink driving page numbers. For the summary, GetProductTotalList returns the whole table for a
 * date range, which defaults to the current month. That range is saved in view state so
 * Pager_PageChanged re-queries the same range and gvTotal shows the requested slice.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using Lorrolio.CRMS.BLL.MarketingManagement;
using Lorrolio.CRMS.BLL.CustomerResource;
using Lorrolio.CRMS.Common;
using System.Text;

using ValraLix;


public partial class CustomerResource_CustomerManage_SalesInfo : PageBase
{
    OrderBLL order = new OrderBLL();
    SalesInfo sales = new SalesInfo();

    /// <summary>
    /// These are plain fields, not view state, so each postback gets its values from the query
    /// string again.
    /// </summary>
    string MCustKey;
    string MStatus;

    protected void Page_Load(object sender, EventArgs e)
    {
        this.Page.Response.Expires = -1;
        MCustKey = Request.QueryString["CustKey"];
        MStatus = Request.QueryString["Status"];
        //绑定客户信息菜单
        HyperLink lbtnCustInfo = Master.FindControl("lbtnCustInfo") as HyperLink;//客户信息菜单
        lbtnCustInfo.Attributes["onClick"] = "document.location.href='CustomerInfoNew.aspx?CustKey=" + ScriptUrlValue(MCustKey) + "&Status=" + ScriptUrlValue(MStatus) + "&CustType=1'";


        HyperLink lnkCustomerLinkMan = Master.FindControl("lbtnLinkMan") as HyperLink;//联系人菜单
        lnkCustomerLinkMan.Attributes["onClick"] = "document.location.href='CustomerLinkMan.aspx?CustKey=" + ScriptUrlValue(MCustKey) + "&Status=" + ScriptUrlValue(MStatus) + "'";


        HyperLink lbtnService = Master.FindControl("lbtnService") as HyperLink;//客户服务菜单
        lbtnService.Attributes["onClick"] = "document.location.href='ServiceInfo.aspx?CustKey=" + ScriptUrlValue(MCustKey) + "&Status=" + ScriptUrlValue(MStatus) + "'";


        HyperLink lbtnBusiness = Master.FindControl("lbtnBusiness") as HyperLink;//营销记录菜单
        lbtnBusiness.Attributes["onClick"] = "document.location.href='SalesInfo.aspx?CustKey=" + ScriptUrlValue(MCustKey) + "&Status=" + ScriptUrlValue(MStatus) + "'";
        lbtnBusiness.CssClass = "CustomerMenu";

        if (!IsPostBack)
        {
            // Both date boxes are empty at this point, so the first page covers 1900-01-01 through
            // the day after today.
            DataBinding(1);

            #region 商品汇总
            // The summary range defaults to the first through the last day of the current month.
            TotalStartDate.Text = DateTimeEx.GetFirstofMonthDate(System.DateTime.Today).ToShortDateString();//取得当年月开始日期
            TotalEndDate.Text = DateTimeEx.GetEndofMonthDate(System.DateTime.Today).ToShortDateString();//取得当月结束日期
            // Saved so paging keeps using this range even if the text boxes are edited without
            // pressing btnTotal.
            ViewState["TotalStartDate"] = TotalStartDate.Text;
            ViewState["TotalEndDate"] = TotalEndDate.Text;
            DataTable table = sales.GetProductTotalList(MCustKey, TotalStartDate.Text, TotalEndDate.Text);

            gvTotal.DataSource = table;
            gvTotal.DataBind();
            gvTotal.PageIndex = 0;
            // Record count comes from the full table, because gvTotal pages over all rows itself.
            Pager.RecordCount = table.Rows.Count;
            Pager.PageSize = gvTotal.PageSize;
            // The pager counts from 1, while gvTotal.PageIndex counts from 0.
            Pager.CurrentPageIndex = 1;
            Pager.CustomInfoText = string.Format("共 {0} 项数据/共 {1} 页", table.Rows.Count, gvTotal.PageCount);
            #endregion

        }
    }

    /// <summary>
    /// 购买记录查询
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnSearch_Click(object sender, EventArgs e)
    {
        DataBinding(1);
	
    }

    private void DataBinding(int NewPageIndex)
    {
        int totalCount;
        string whereStr1 = whereStr();
        // Only the requested page is returned. The total row count comes back through the out
        // parameter and sizes the pager.
        DataTable dt = order.searchOrder(whereStr1, NewPageIndex, anpLink.PageSize, MCustKey, out totalCount);
        anpLink.RecordCount = totalCount;
        gvOrder.DataSource = dt;
        gvOrder.DataBind();
        // The summary text is a message-resource format filled with the record count and the page
        // count.
        anpLink.CurrentPageIndex = NewPageIndex;
        //记录数/总页数
        anpLink.CustomInfoText = string.Format(base.GetMessageByKey("COMMON_PAGE_CUSTOMER_TEXT"),
          anpLink.RecordCount, anpLink.PageCount);
    }

    private string whereStr()
    {
        // An empty start means 1900-01-01. Text that Convert.ToDateTime cannot parse throws a
        // FormatException.
        string startDate = txtStartDate.Text.Trim() == "" ? "1900-01-01" : txtStartDate.Text;
        startDate = Convert.ToDateTime(startDate).ToShortDateString();
        string endDate = txtEndDate.Text.Trim() == "" ? DateTime.Now.ToShortDateString() : txtEndDate.Text;
        // An empty end means today. One day is added, so an end of day N becomes day N+1 and
        // orders placed during day N still fall in range.
        endDate = Convert.ToDateTime(endDate).AddDays(1).ToShortDateString();
        StringBuilder where = new StringBuilder();
        where.Append(" a.ODMT_CREATE_DT between '" + startDate + "' and '" + endDate + "'");
        return where.ToString();
    }

    private static string ScriptUrlValue(string value)
    {
        return HttpUtility.JavaScriptStringEncode(HttpUtility.UrlEncode(value));
    }

    /// <summary>
    /// 页面换页
    /// </summary>
    /// <param name="src"></param>
    /// <param name="e"></param>
    protected void anpLink_PageChanged(Object src, PageChangedEventArgs e)
    {
        DataBinding(e.NewPageIndex);
    }

    /// <summary>
    /// 数据绑定后事件
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void gvOrder_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            // Cell 2 of each data row holds the order number, which is both the link target and
            // the cell handed to ShowModalDialog2 with an 800x550 size.
            string url = "MarketingManagement/Orders/ViewOrder.aspx?orderNumber=" + e.Row.Cells[2].Text.Trim();
            ShowModalDialog2(e.Row.Cells[2], "ORDER_VIEW", url, 800, 550, true);

        }
    }

    protected void btnTotal_Click(object sender, EventArgs e)
    {
        // The new range is stored before querying, so later page changes use it.
        ViewState["TotalStartDate"] = TotalStartDate.Text;
        ViewState["TotalEndDate"] = TotalEndDate.Text;

        DataTable table = sales.GetProductTotalList(MCustKey, TotalStartDate.Text, TotalEndDate.Text);

        gvTotal.DataSource = table;
        gvTotal.DataBind();
        gvTotal.PageIndex = 0;
        Pager.RecordCount = table.Rows.Count;
        Pager.PageSize = gvTotal.PageSize;
        Pager.CurrentPageIndex = 1;
        Pager.CustomInfoText = string.Format("共 {0} 项数据/共 {1} 页", table.Rows.Count, gvTotal.PageCount);
    }

    protected void Pager_PageChanged(Object src, PageChangedEventArgs e)
    {
        // Converts the pager's 1-based page to the grid's 0-based one, so page 3 becomes PageIndex
        // 2.
        gvTotal.PageIndex = e.NewPageIndex - 1;

        Pager.CurrentPageIndex = e.NewPageIndex;
        // Reads the range from view state rather than the text boxes, so pages stay consistent
        // with the last summary shown. First load always sets these keys.
        string startDate = ViewState["TotalStartDate"].ToString();
        string endDate = ViewState["TotalEndDate"].ToString();

        // The full table is fetched again on each page change, and the grid displays only the
        // slice for PageIndex.
        DataTable table = sales.GetProductTotalList(MCustKey, startDate, endDate);

        gvTotal.DataSource = table;
        gvTotal.DataBind();
    }
}
