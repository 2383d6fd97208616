/*
 * Lets the user pick a quotation and hands it to the calling page through session state. The list
 * can be preselected by a customer number in the query string. DataBinding filters quotations with
 * whereStr and shows them a page at a time. Clicking a quotation number stores its customer and
 * number in session and copies its items into the OrderItemTable session table through
 * getQuitItem. It then closes the window.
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
using Lorrolio.CRMS.BLL.MarketingManagement;
using Lorrolio.CRMS.BLL;
using Lorrolio.CRMS.Entities.MarketingManagement;

public partial class MarketingManagement_Orders_SearcheQuotation : PageBase
{
    private OrderBLL order = new OrderBLL();
    private Customer cust = new Customer();
    /// <summary>
    /// Holds the query string value only during the first request. The field starts empty again on
    /// every postback.
    /// </summary>
    private String custNO = "";
    protected void Page_Load(object sender, EventArgs e)
    {

        if (!IsPostBack)
        {
            if (Request["custNO"] != null && Request["custNO"] != "")
            {
                custNO = Request["custNO"].ToString();
            }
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
        string quit_no = txtQuotNo.Text;
        string quit_cust_name = txtQuotCustName.Text;
        DateTime startDate, endDate;
        string startTime = DateTime.TryParse(txtStartDate.Text.Trim(), out startDate) ? startDate.ToString("yyyy-MM-dd") : "1900-01-01";
        // A typed end date is used as given, meaning midnight of that day. An empty or unparseable
        // one becomes tomorrow's date.
        string endTime = DateTime.TryParse(txtEndDate.Text.Trim(), out endDate) ? endDate.ToString("yyyy-MM-dd") : DateTime.Now.AddDays(1).ToShortDateString();

        //业务员
        bool isSale = Lorrolio.CRMS.Common.Authorization.ValidateSales(this.User_ID);//是否为业务员

        StringBuilder whereSBuilder = new StringBuilder();

        whereSBuilder.Append(" a.QUOT_NO like '%" + quit_no.Replace("'", "''") + "%'");
        // The customer key filter from the query string applies only on first load. Later searches
        // leave it out.
        if (!IsPostBack)
            whereSBuilder.Append(" and a.QUOT_CUST_KEY like '%" + custNO.Replace("'", "''") + "%'");
        whereSBuilder.Append(" and a.QUOT_CUST_NAME like '%" + quit_cust_name.Replace("'", "''") + "%'");
        if (isSale)
        {
            whereSBuilder.Append(" and quot_cust_key in (select cust_key from cust where cus_emp_id='" + empId + "')");
        }
        whereSBuilder.Append(" and a.QUOT_CREATE_DT between '" + startTime + "' and '" + endTime + "'");


        return whereSBuilder.ToString();
    }
    protected void btn_Searche_Click(object sender, EventArgs e)
    {
        DataBinding(1);
    }
    /// <summary>
    /// 绑定数据
    /// </summary>
    /// <param name="NewPageIndex"></param>
    private void DataBinding(int NewPageIndex)
    {

        int rowCount;

        string whereStr1 = whereStr();

        // Returns one page of quotations, with the total match count in rowCount.
        DataTable dt = order.searchQuotMast(whereStr1, NewPageIndex, this.pagerNav.PageSize, out rowCount);

        this.pagerNav.RecordCount = rowCount;  //总数量给自定义分页用户控件  

        this.gvQuotation.DataSource = dt;

        this.gvQuotation.DataBind();//数据绑定

        this.pagerNav.CurrentPageIndex = NewPageIndex;  //当前页码导航位置
        
        this.pagerNav.CustomInfoText = string.Format(GetMessageByKey("COMMON_PAGE_CUSTOMER_TEXT"), this.pagerNav.RecordCount, this.pagerNav.PageCount);
    }

    /// <summary>
    /// 导航按钮事件
    /// </summary>
    /// <param name="src"></param>
    /// <param name="e"></param>
    protected void pagerNav_PageChanged(object src, ValraLix.PageChangedEventArgs e)
    {
        DataBinding(e.NewPageIndex); //当页面改变后再次绑定数据  
    }

    //将获取的报价明细放到槽台中
    protected void getQuitItem(string quitNumber)
    {
        OrderItem OrderItem = new OrderItem();

        // The session table is created on first use and emptied otherwise, so items from an
        // earlier pick never mix with this quotation's items.
        if (this.Session["OrderItemTable"] == null)
            this.Session["OrderItemTable"] = OrderItem.OrderItemTable;
        else
            ((DataTable)this.Session["OrderItemTable"]).Clear();

        foreach (DataRow dr2 in order.getquitItem(quitNumber).Rows)
        {
            DataTable dtTemp2 = (DataTable)Session["OrderItemTable"];
            DataRow drSelect2 = dtTemp2.NewRow();

            // Numbered by the row count before adding, so the first item gets 0, the second 1, and
            // so on.
            drSelect2["NUMBER"] = dtTemp2.Rows.Count;
            // Empty quantity, price, fact price or total become 0, while an empty discount becomes
            // 1.
            drSelect2["PRODUCTQTY"] = Convert.ToInt32(dr2["QUIT_QTY"].ToString() == "" ? "0" : dr2["QUIT_QTY"].ToString());
            drSelect2["PRODUCTDIS"] = Convert.ToDouble(dr2["QUIT_DIS"].ToString() == "" ? "1" : dr2["QUIT_DIS"].ToString());
            drSelect2["PRODUCTNAME"] = dr2["QUIT_SKNAME"].ToString();
            drSelect2["PRODUCTNUMBER"] = dr2["QUIT_SKNO"].ToString();
            drSelect2["PRODUCTPRICE"] = Convert.ToDecimal(dr2["QUIT_PRICE"].ToString() == "" ? "0" : dr2["QUIT_PRICE"].ToString());
            drSelect2["PRODUCTSPEC"] = dr2["QUIT_SPEC"].ToString();
            drSelect2["PRODUCTFACTPRICE"] = Convert.ToDecimal(dr2["FACT_PRICE"].ToString() == "" ? "0" : dr2["FACT_PRICE"].ToString());
            drSelect2["PRODUCTTOTAL"] = Convert.ToDecimal(dr2["TOTAL_MONEY"].ToString() == "" ? "0" : dr2["TOTAL_MONEY"].ToString());
            drSelect2["PRODUCTUNIT"] = dr2["QUIT_UNIT"].ToString();
            drSelect2["PRODUCTUNITFLAG"] = true; //此条记录为新增记录
            ((DataTable)Session["OrderItemTable"]).Rows.Add(drSelect2);
        }
    }



    protected void lbtnQuot_Click(object sender, EventArgs e)
    {
        // The clicked link's parent's naming container is its grid row, and that row's first cell
        // holds the customer key.
        GridViewRow row = (GridViewRow)((LinkButton)sender).Parent.NamingContainer;
        String cust_key = row.Cells[0].Text.ToString();
        Lorrolio.CRMS.Entities.CustomerData.CustomerDO customer = cust.GetCustomerInfoByCustKey(cust_key);

        // Customer, quotation number and items all go into session before the close script is
        // registered, so they are in place once the window closes.
        this.Session["CUSTOMER"] = customer;
        LinkButton lbtn = (LinkButton)sender;
        String no = lbtn.Text;
        this.Session["QUOTNO"] = no;
        getQuitItem(no);
        System.Web.UI.Page page = (System.Web.UI.Page)HttpContext.Current.Handler;
        // The registered script runs when the response is rendered and closes the dialog window.
        page.ClientScript.RegisterStartupScript(page.GetType(), "click",
          "<script language='javascript'>window.close();</script>");
    }
}
