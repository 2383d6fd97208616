/*
 * Lists the orders waiting for the current employee's approval, one page at a time, and opens each
 * one in an approval dialog. whereStr turns the search boxes into an SQL filter, and DataBinding
 * passes that filter and a page index to searchOrder and then updates the pager. Loading,
 * searching, paging and row clicks all go through DataBinding.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using Lorrolio.CRMS.BLL;
using Lorrolio.CRMS.BLL.MarketingManagement;
using Lorrolio.CRMS.DAL.SystemSetting;
using System.Text;
using Lorrolio.CRMS.Common;

public partial class MarketingManagement_Orders_AudiOrderList : PageBase
{
    Lorrolio.CRMS.BLL.MarketingManagement.OrderBLL order = new Lorrolio.CRMS.BLL.MarketingManagement.OrderBLL();

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            AuthorizationReview(Function.ORDER_AUDI);
            DataBinding(1);
        }
    }



    /// <summary>
    /// Every filter fixes ODMT_CHECKED=4, ODMT_STATUS=0, ODMT_COMPLETE=0 and ODMT_AUDI set to the
    /// current employee. Order number and customer name then match as substrings, with single
    /// quotes doubled.
    /// </summary>
    private string whereStr()
    {
        string empID = UserInfo.EmployeeID;
        string orderNo = txtOrderNumber.Text;
        string custName = txtCustomerName.Text;

        DateTime startDate, endDate;
        // An empty or unparsable start date falls back to 1900-01-01. The end date, or today when
        // it cannot be parsed, is moved one day later, so a chosen end day D becomes midnight of
        // D+1 and BETWEEN takes in orders created at any time on D.
        string postDate = DateTime.TryParse(txtStartDate.Text.Trim(), out startDate) ? startDate.ToShortDateString() : "1900-01-01";
        StringBuilder where;
        string dateTime = (DateTime.TryParse(txtEndDate.Text.Trim(), out endDate) ? endDate : DateTime.Now).AddDays(1).ToShortDateString();
        where = new StringBuilder();
        where.Append("a.ODMT_CHECKED=4");
        where.Append(" and a.ODMT_STATUS=0 and a.ODMT_COMPLETE=0 ");
        where.Append(" and a.ODMT_AUDI='" + UserInfo.EmployeeID + "'");
        where.Append(" and a.ODMT_NO like '%" + orderNo.Replace("'", "''") + "%'");
        where.Append(" and a.ODMT_CUST_NAME like '%" + custName.Replace("'", "''") + "%'");
        where.Append(" and a.ODMT_CREATE_DT between '" + postDate + "' and '" + dateTime + "'");
        return where.ToString();
    }

    private void DataBinding(int NewPageIndex)
    {
        int count;
        string where = whereStr();

        // searchOrder returns only the requested page and passes the total match count out. That
        // count must reach RecordCount before PageCount is read for the info text.
        DataTable dt = order.searchOrder(where, NewPageIndex, anpLink.PageSize, out count);
        anpLink.RecordCount = count;
        gvOrder.DataSource = dt;
        gvOrder.DataBind();
        anpLink.CurrentPageIndex = NewPageIndex; //要放在绑定数据源之后
        // The message template's first two placeholders receive the total record count and the
        // page count.
        anpLink.CustomInfoText = string.Format(GetMessageByKey("COMMON_PAGE_CUSTOMER_TEXT"), anpLink.RecordCount, anpLink.PageCount);
    }

    protected void btnSearch_Click(object sender, EventArgs e)
    {
        DataBinding(1);
    }

    protected void anpLink_PageChanged(object src, ValraLix.PageChangedEventArgs e)
    {
        DataBinding(e.NewPageIndex);
    }
    /// <summary>
    /// For each data row, the order-number label and the link are looked up. Only when both exist
    /// is the link wired to open the approval page for that order in an 800 by 600 modal dialog.
    /// </summary>
    protected void gvOrder_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            Label labOrderNo = e.Row.Cells[0].FindControl("lblOrderNo") as Label;
            LinkButton lbtnOrderNo = e.Row.Cells[0].FindControl("lbtnOrderNo") as LinkButton;
            if (!object.Equals(labOrderNo, null) && !object.Equals(lbtnOrderNo, null))
            {
                string type = "MarketingManagement/Orders/AudiOrder.aspx?orderNumber=" + labOrderNo.Text.Trim();
                PageBase.ShowModalDialog2(lbtnOrderNo, "ORDER_AUDI", type, 800, 600, true);
            }
        }
    }

    /// <summary>
    /// Rebinds the current page with the same filter, so the list reflects the data as it stands
    /// after the dialog.
    /// </summary>
    protected void lbtnOrderNo_Click(object sender, EventArgs e)
    {
        DataBinding(anpLink.CurrentPageIndex);
    }
}
