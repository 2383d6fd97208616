/*
 * Shows one order read-only, chosen by the orderNumber query value, and decides whether its close
 * button appears. On the first request Page_Load fills the header fields and the item grid.
 * DisPlayBtn then reads the customer key, check state and order status that initOrder saved in
 * ViewState, so initOrder must run before it. The order number is also kept in ViewState because
 * the ORDERNUMBER field is set only on the first request, and btnComplete_Click reads it from
 * there on its postback.
 */
using System;
using System.Data;
using Lorrolio.CRMS.BLL;
using Lorrolio.CRMS.BLL.MarketingManagement;
using Lorrolio.CRMS.BLL.SalesBehavior;
using Lorrolio.CRMS.BLL.SystemSetting;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities.CustomerData;

public partial class MarketingManagement_Orders_ViewOrder : PageBase
{
    OrderBLL order = new OrderBLL();
    protected string ORDERNUMBER;
    protected void Page_Load(object sender, EventArgs e)
    {
        // A value of -1 marks the response as already expired, so the browser reloads the order
        // instead of showing a cached copy.
        Response.Expires = -1;
        // Postbacks reload nothing, and a request without orderNumber leaves every field unfilled.
        if (!IsPostBack && Request["orderNumber"] != null)
        {
            ORDERNUMBER = Request["orderNumber"].ToString();
            hdOrderno.Value = ORDERNUMBER;
            this.ViewState["OrderNo"] = ORDERNUMBER;
            initOrder();
            initOrderItem();

            DisPlayBtn();
            ViewCheckRecord1.Type = "0";
            ViewCheckRecord1.OrderNo = ORDERNUMBER;
            ViewCheckRecord2.Type = "1";
            ViewCheckRecord2.OrderNo = ORDERNUMBER;
            DataBindEdit();
        }
     }
    private void DataBindEdit()
    {
        // EditInfo is given the ORDERMAST columns that hold the creator and last editor, plus the
        // key column and key value that select the row. The key is read from the query string, not
        // from ViewState.
        EditInfo.CreateBy = "ODMT_CREATE_BY";
        EditInfo.CreateDate = "ODMT_CREATE_DT";
        EditInfo.EditBy = "ODMT_LST_MAINT_BY";
        EditInfo.EditDate = "ODMT_LST_MAINT_DT";
        EditInfo.TableName = "ORDERMAST";
        EditInfo.NoField = "ODMT_NO";
        EditInfo.RowType = RowType.View;
        EditInfo.NoFieldValue = Request.QueryString["orderNumber"].ToString();
        EditInfo.LabelStyle = "width:80px;text-align::left;";
    }
    #region 初始化订单
    protected void initOrder()
    {
        // Only the first returned row is read, and every field below comes from it.
        DataTable dt = order.getOrder(ORDERNUMBER);
        txtOrderNumber.Text = dt.Rows[0]["ODMT_NO"].ToString();
        txtEmployeeName.Text = dt.Rows[0]["EMP_NAME"].ToString();
        txtOrderDate.Text = Convert.ToDateTime(dt.Rows[0]["ODMT_CREATE_DT"]).ToString("yyyy-MM-dd");
        txtQuoteNumber.Text = dt.Rows[0]["ODMT_QUOT_NO"].ToString();
        txtCustomerName.Text = dt.Rows[0]["ODMT_CUST_NAME"].ToString();
        txtOrderStatus.Text = dt.Rows[0]["CDE_CODE_DESCR"].ToString();
        txtSaleHap.Text = dt.Rows[0]["ODMT_REF_NO"].ToString();

        txtAddress.Text = dt.Rows[0]["ODMT_ADDR"].ToString();
        txtState.Text = dt.Rows[0]["ODMT_STATE"].ToString();
        txtCity.Text = dt.Rows[0]["ODMT_CITY"].ToString();
        txtZip.Text = dt.Rows[0]["ODMT_ZIP"].ToString();
        txtSaleHap.Text = dt.Rows[0]["ODMT_REF_NO"].ToString();
        txtPayMode.Text = dt.Rows[0]["payMode"].ToString();
        txtPayTerm.Text = dt.Rows[0]["payTerm"].ToString();
        // These four ViewState entries are what DisPlayBtn and btnComplete_Click read back later,
        // including on postbacks.
        this.ViewState["CustKey"] = dt.Rows[0]["ODMT_CUST_KEY"].ToString();
        this.ViewState["RefNo"] = dt.Rows[0]["ODMT_REF_NO"].ToString();
        this.ViewState["Checked"] = dt.Rows[0]["ODMT_CHECKED"].ToString();
        // An empty total shows 0.00. Otherwise the total is shown with group separators and two
        // decimals, e.g. 1234.5 gives 1,234.50.
        lblTotalMoney.Text = (dt.Rows[0]["ODMT_TOTAL"].ToString()) == "" ? "0.00" : Convert.ToDecimal(dt.Rows[0]["ODMT_TOTAL"].ToString()).ToString("#,##0.00");
        this.ViewState["OrderStatus"] = dt.Rows[0]["ODMT_STATUS"].ToString();
    }
    #endregion

    #region 初始化订单产品
    protected void initOrderItem()
    {
        DataTable dt = order.getOrderItem(ORDERNUMBER);
        gvOrderItem.DataSource = dt;
        gvOrderItem.DataBind();
    }
    #endregion

    #region 下方按钮状态
    private void DisPlayBtn()
    {
        // The button starts hidden, and each branch below either shows it or leaves it hidden.
        btnComplete.Visible = false;//结案
        Customer customer = new Customer();
        CustData custData;
        try
        {
            custData = customer.SearchCustomerByKey(Convert.ToString(this.ViewState["CustKey"]));
            if (custData != null)
            {
                // When the customer has an owner employee and the current user is someone else,
                // the button stays hidden. A customer with no owner goes on to the flow checks.
                if (!string.IsNullOrEmpty(custData.CusEmpId) && base.UserInfo.EmployeeID != custData.CusEmpId)
                {
                    btnComplete.Visible = false;//结案
                    return;
                }
            }
        }
        catch
        {
            // If the customer lookup throws, a message is shown and the button stays hidden.
            base.DisplayClientMessage("请查看此客户是否有所属人！");
            return;
        }
        Sysslb db = new Sysslb();
        Object OwfFlag = db.GetFlowFlag();

        string chekced = this.ViewState["Checked"].ToString();

        bool isSales = Authorization.ValidateSales(base.User_ID);
        bool managerValue = Authorization.VaildateSalesManager(User_ID);
        // A check state equal to NoPass hides the button. An order status other than 0 shows it
        // whatever the flow flag is.
        if (chekced != Convert.ToInt32(Flow.NoPass).ToString())
        {
            if (Convert.ToInt32(this.ViewState["OrderStatus"]) == 0)
            {
                // With status 0 the flow flag decides: "1" needs the Auditing check state, "2" and
                // "3" need Success, and "4" shows the button unconditionally. A null flag or any
                // other value leaves it hidden.
                if (OwfFlag != null && OwfFlag.ToString().Equals("1"))
                {
                    if (chekced == Convert.ToInt32(Flow.Auditing).ToString())
                    {
                        btnComplete.Visible = true;//结案
                    }
                }
                if (OwfFlag != null && OwfFlag.ToString().Equals("2"))
                {
                    if (chekced == Convert.ToInt32(Flow.Success).ToString())
                    {
                        btnComplete.Visible = true;//结案
                    }
                }
                if (OwfFlag != null && OwfFlag.ToString().Equals("3"))
                {
                    if (chekced == Convert.ToInt32(Flow.Success).ToString())
                    {
                        btnComplete.Visible = true;//结案
                    }
                }
                if (OwfFlag != null && OwfFlag.ToString().Equals("4"))
                {
                    btnComplete.Visible = true;//结案
                    return;
                }
            }
            else
            {

                btnComplete.Visible = true;//结案

                return;
            }
        }
        else
        {

            btnComplete.Visible = false;//结案

        }
    }
    #endregion


    #region 订单结案
    /// <summary>
    /// 订单结案
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnComplete_Click(object sender, EventArgs e)
    {
        string custKey = this.ViewState["CustKey"].ToString();
        string quotNo = this.ViewState["RefNo"].ToString();
        string orderNo = Convert.ToString(this.ViewState["OrderNo"]);
        int orderCheck = Convert.ToInt32(Flow.NoPass);
        Sysslb db = new Sysslb();
        ContractBLL.SetStatusInformation(custKey, quotNo, orderNo);
        // Both calls get the customer key, reference number and order number saved by initOrder
        // and Page_Load. The second call also passes the NoPass value as the check state.
        ContractBLL.SetCompInformateion(custKey, quotNo, orderCheck, orderNo);
        //alert
        string show = "订单已完成！";
        // The message reaches the client-side ShowConform function inside a single-quoted string
        // literal.
        ExecuteClientFunction("ShowConform('" + show + "')");
    }
    #endregion
}
