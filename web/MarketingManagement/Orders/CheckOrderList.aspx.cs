/*
 * Lists the orders waiting for the signed-in employee's review and opens the review dialog for one
 * of them. Every bind goes through DataBinding. DataBinding builds a SQL condition with whereStr,
 * asks OrderBLL for one page of rows, and updates the pager. The first load, the search button,
 * the pager and the return from the review dialog all call it, and only the page number passed in
 * differs.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Lorrolio.CRMS.BLL.MarketingManagement;
using Lorrolio.CRMS.BLL;
using System.Text;
using Lorrolio.CRMS.Entities.MarketingManagement;

public partial class MarketingManagement_Orders_CheckOrderList : PageBase
{
    /// <summary>
    /// One business-layer instance per request, shared by every bind on the page.
    /// </summary>
    OrderBLL order = new OrderBLL();
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // Access is checked before any data is read. Postbacks skip both steps and rebind only
            // through the handlers below.
            this.AuthorizationReview(Lorrolio.CRMS.Common.Function.SALE_ORDER_QUERY);
            DataBinding(1);
        }
    }

    /// <summary>
    /// 查询条件
    /// </summary>
    /// <returns></returns>
    private string whereStr()
    {
        string empId = UserInfo.EmployeeID;//服务器端用户ID
        string odmt_no = txtOrderNumber.Text;
        string odmt_cust_name = txtCustomerName.Text;
        DateTime startDate, endDate;
        // An empty or unparseable start date falls back to the fixed earliest date, so there is in
        // effect no lower bound. A valid date is rewritten as yyyy-MM-dd.
        string startTime = DateTime.TryParse(txtStartDate.Text.Trim(), out startDate) ? startDate.ToString("yyyy-MM-dd") : "1900-01-01";
        // The end day moves one day forward because the bound is a midnight value: day D is sent
        // as D+1 at 00:00, so orders created during day D stay inside the between range. With no
        // valid end date the current date is used the same way, in the server culture's short date
        // format.
        string endTime = (DateTime.TryParse(txtEndDate.Text.Trim(), out endDate) ? endDate : DateTime.Now).AddDays(1).ToShortDateString();
        StringBuilder whereSBuilder = new StringBuilder();


        // Only orders in check state 1 or 5, with ODMT_STATUS 0, not completed, and with the
        // current employee as checker are listed.
        whereSBuilder.Append("a.ODMT_CHECKED in (1,5)");
        whereSBuilder.Append(" and a.ODMT_STATUS=0 and a.ODMT_COMPLETE=0 ");
        whereSBuilder.Append(" and a.ODMT_CHECKER='" + UserInfo.EmployeeID + "'");
        

        // Quotes are doubled so typed text stays inside the literal. An empty box gives '%%',
        // which matches every non-null number.
        whereSBuilder.Append(" and a.ODMT_NO like '%" + odmt_no.Replace("'", "''") + "%'");
        whereSBuilder.Append(" and a.ODMT_CUST_NAME like '%" + odmt_cust_name.Replace("'", "''") + "%'");
        whereSBuilder.Append(" and a.ODMT_CREATE_DT between '" + startTime + "' and '" + endTime + "'");


        return whereSBuilder.ToString();
    }



    /// <summary>
    /// 绑定数据
    /// </summary>
    /// <param name="NewPageIndex"></param>
    private void DataBinding(int NewPageIndex)
    {
        int rowCount;
        string whereStr1 = whereStr();
        // searchOrder returns only the requested page and reports the total match count through
        // rowCount, which the pager needs to work out its page count.
        DataTable dt = order.searchOrder(whereStr1, NewPageIndex, this.anpLink.PageSize, out rowCount);
        this.anpLink.RecordCount = rowCount;  //总数量给自定义分页用户控件  
        this.gvOrder.DataSource = dt;
        this.gvOrder.DataBind();//数据绑定
        // The index is set after binding so the pager marks the page just loaded. The info text
        // that follows reads RecordCount and PageCount only after both are updated.
        this.anpLink.CurrentPageIndex = NewPageIndex;  //当前页码导航位置
        this.anpLink.CustomInfoText = string.Format(GetMessageByKey("COMMON_PAGE_CUSTOMER_TEXT"), this.anpLink.RecordCount, this.anpLink.PageCount);
    }

    protected void btnSearch_Click(object sender, EventArgs e)
    {
        DataBinding(1);
    }

    /// <summary>
    /// 导航按钮事件
    /// </summary>
    /// <param name="src"></param>
    /// <param name="e"></param>
    protected void anpLink_PageChanged(object src, ValraLix.PageChangedEventArgs e)
    {
        DataBinding(e.NewPageIndex); //当页面改变后再次绑定数据  
    }
    //数据绑定
    protected void gvOrder_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            //得到控件
            Label lblOrderNo = e.Row.Cells[0].FindControl("lblOrderNo") as Label;
            LinkButton lbtnOrderNo = e.Row.Cells[0].FindControl("lbtnOrderNo") as LinkButton;

            //注册订单审核事件
            if (!object.Equals(lblOrderNo, null) && !object.Equals(lbtnOrderNo, null))
            {
                // The label's order number goes into the query string so the dialog opens on this
                // row's order. Rows missing either control get no dialog.
                string strUrl = "MarketingManagement/Orders/CheckOrder.aspx?orderNumber=" + lblOrderNo.Text.Trim();
                ShowModalDialog2(lbtnOrderNo, "ORDER_CHECK", strUrl, 800, 600, true);
            }
        }
    }


    protected void lbtnOrderNo_Click(object sender, EventArgs e)
    {
        // Rebinding the current page after the review dialog drops orders whose check state
        // changed, without sending the user back to page one.
        DataBinding(anpLink.CurrentPageIndex);
    }
}
