/*
 * Searches orders page by page for picking one. A click on an order-number link stores that number
 * in Session["OrderNumber"] and closes the browser window. When the query string has
 * SearchType=Search and a non-empty CustName, the customer box is filled with that name and
 * locked, so every search is limited to it. Loading, searching and paging all build the filter in
 * whereStr and bind the results through DataBinding.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using Lorrolio.CRMS.BLL;
using System.Data.SqlClient;
using Lorrolio.CRMS.Common;
using System.Text;

public partial class MarketingManagement_Orders_FindOrder : PageBase
{  
    Lorrolio.CRMS.BLL.MarketingManagement.OrderBLL order = new Lorrolio.CRMS.BLL.MarketingManagement.OrderBLL();

    /// <summary>
    /// This is the code-type key that UIHelper.BindCodesToDdl uses to fill the status dropdown.
    /// </summary>
    protected static string ORDERSTATUS = "ORDER_STATUS"; //订单状态

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            bindOrderStatus();
            if (Request.QueryString["SearchType"] != null && Request.QueryString["SearchType"].ToString() == "Search")
            {
                if (Request.QueryString["CustName"] != null && Request.QueryString["CustName"].ToString() != string.Empty)
                {
                    txtCustomerName.Text = Request.QueryString["CustName"].ToString();
                    txtCustomerName.Enabled = false;
                }
            }
            DataBinding(1);
        }
    }

    /// <summary>
    /// 绑定订单状态
    /// </summary>
    private void bindOrderStatus()
    {
        // The final true argument is passed to the helper unchanged.
        UIHelper.BindCodesToDdl(drpOrderStatus, ORDERSTATUS, true);       
    }

    /// <summary>
    /// Each optional clause ends with " and ", so the always-present ODMT_NO clause completes the
    /// expression. Example: a non-manager with no status chosen and no SearchType gets the employee
    /// clause, then the contract exclusion, then the three fixed clauses. Without SearchType,
    /// orders already named in SALES_CONTRACT are left out. Any SearchType value, even one other
    /// than "Search", keeps them in.
    /// </summary>
    private string whereStr()
    {
        string empID = UserInfo.EmployeeID;
        string orderNo = txtOrderNumber.Text;
        string custName = txtCustomerName.Text;
        string statu = drpOrderStatus.SelectedValue;

        DateTime startDate, endDate;
        // An empty or unparsable start date becomes 1900-01-01. The end date, or today, is moved
        // one day later so that BETWEEN covers the whole end day.
        string postDate = DateTime.TryParse(txtStartDate.Text.Trim(), out startDate) ? startDate.ToShortDateString() : "1900-01-01";
        StringBuilder where;
        string dateTime = (DateTime.TryParse(txtEndDate.Text.Trim(), out endDate) ? endDate : DateTime.Now).AddDays(1).ToShortDateString();
        where = new StringBuilder();

        //如果为经理或管理员则显示全部数据
        if (!Authorization.VaildateSalesManager(UserInfo.UserID))
        {
            where.Append("ct.CUS_EMP_ID = '" + base.UserInfo.EmployeeID + "' and ");
        }

        // The status filter is added only when the dropdown's selected value is non-empty, and
        // single quotes in that value are doubled.
        if (drpOrderStatus.SelectedValue != "")
        {
            where.Append("a.ODMT_CHECKED = '" + statu.Replace("'", "''") + "' and ");
        }

        if (Request.QueryString["SearchType"] == null)
            where.Append(" a.ODMT_NO not in(select SC_ORDER_NO from SALES_CONTRACT ) and ");

        where.Append(" a.ODMT_NO like '%" + orderNo.Replace("'", "''") + "%'");
        where.Append(" and a.ODMT_CUST_NAME like '%" + custName.Replace("'", "''") + "%'");
        where.Append(" and a.ODMT_CREATE_DT between '" + postDate + "' and '" + dateTime + "'");
        return where.ToString();
    }

    protected void btnSearch_Click(object sender, EventArgs e)
    {
        DataBinding(1);
    }

    private void DataBinding(int NewPageIndex)
    {
        int count;
        string where = whereStr();

        // searchOrder returns one page and the total count. The count is set on the pager before
        // its PageCount feeds the info text.
        DataTable dt = order.searchOrder(where, NewPageIndex, anpLink.PageSize, out count);
        anpLink.RecordCount = count;
        gvOrder.DataSource = dt;
        gvOrder.DataBind();
        anpLink.CurrentPageIndex = NewPageIndex; //要放在绑定数据源之后
        anpLink.CustomInfoText = string.Format(GetMessageByKey("COMMON_PAGE_CUSTOMER_TEXT"), anpLink.RecordCount, anpLink.PageCount);
    }

    protected void anpLink_PageChanged(object src, ValraLix.PageChangedEventArgs e)
    {
        DataBinding(e.NewPageIndex);
    }
    /// <summary>
    /// Takes the order number from the link's own text. The close script is sent with the postback
    /// response, so the window closes only after the session value is set.
    /// </summary>
    protected void lbtnOrderNumber_Click(object sender, EventArgs e)
    {
        GridViewRow grdRow = (GridViewRow)((Control)sender).Parent.NamingContainer; //获得控件GridViewRow
        LinkButton link = (LinkButton)sender;
        string orderNumber = link.Text;
        Session["OrderNumber"] = orderNumber;
        System.Web.UI.Page aspnetPage = (Page)System.Web.HttpContext.Current.Handler;
        aspnetPage.ClientScript.RegisterStartupScript(aspnetPage.GetType(), "click",
        "<script language='javascript'>window.close();</script>");
    }
}
