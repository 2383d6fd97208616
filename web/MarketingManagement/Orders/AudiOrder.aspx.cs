/*
 * Shows one order read-only so that its assigned approver can record an approval decision. On the
 * first request the order number is taken from the query string into view state, the header fields
 * and item grid are filled, both record views are pointed at the order, and three system settings
 * are cached in view state. The save button starts from the audit permission, and initOrder can
 * then only turn it off. On postback saveOrder reads the order number and cached settings back
 * from view state, so the first request must have stored them.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using Lorrolio.CRMS.BLL;
using Lorrolio.CRMS.BLL.MarketingManagement;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.DAL.SystemSetting;

public partial class MarketingManagement_Orders_AudiOrder : PageBase
{
    Lorrolio.CRMS.BLL.MarketingManagement.OrderBLL order = new Lorrolio.CRMS.BLL.MarketingManagement.OrderBLL();
    SysslbDA sys = new SysslbDA();
    /// <summary>
    /// Kept in view state so it survives postbacks. It stays null when the first request has no
    /// orderNumber value, and every order query on the page uses it.
    /// </summary>
    protected string ORDERNUMBER { get { return this.ViewState["ORDERNUMBER"] as string; } set { this.ViewState["ORDERNUMBER"] = value; } }
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            AuthorizationReview(Lorrolio.CRMS.Common.Function.ORDER_AUDI);
            btnSave.Enabled = Authorization.Validate(base.User_ID, Lorrolio.CRMS.Common.Function.ORDER_AUDI, Operate.Audit);
            if (Request["orderNumber"] != null)
            {
                ORDERNUMBER = Request["orderNumber"].ToString();
                initOrder();
                initOrderItem();
                // Both record views get the same order number and are told apart only by Type, "0"
                // for one and "1" for the other.
                vcrCheck.Type = "0";
                vcrCheck.OrderNo = ORDERNUMBER;
                vcrAudi.Type = "1";
                vcrAudi.OrderNo = ORDERNUMBER;
            }
            // Each setting is read from the first row of its result, so an empty table throws
            // here. Caching the values in view state lets saveOrder use them on postback without
            // reading the settings again.
            this.ViewState["CopleteFlag"] = sys.GetListById(8).Tables[0].Rows[0]["SY_VALUE"].ToString();
            this.ViewState["inureFlag"] = sys.GetListById(9).Tables[0].Rows[0]["SY_VALUE"].ToString();
            this.ViewState["CheckFlag"] = sys.GetListById(4).Tables[0].Rows[0]["SY_VALUE"].ToString();
            // The fieldset is shown only when the setting equals "Y", ignoring case. For example,
            // "y" shows it, while "N" or an empty value hides it.
            if (this.ViewState["CheckFlag"].ToString().ToUpper().Equals("Y"))
            {
                Fieldset1.Visible = true;
            }
            else
            {
                Fieldset1.Visible = false;
            }
            trCheck.Visible = false;
            trdate.Visible = false;
        }
    }

    protected void initOrder()
    {
        // Only the first row is used. An order number that matches nothing leaves the table empty,
        // and the row access throws.
        DataTable dt = order.getOrder(ORDERNUMBER);
        txtOrderNumber.Text = dt.Rows[0]["ODMT_NO"].ToString();
        txtEmployeeName.Text = dt.Rows[0]["EMP_NAME"].ToString();
        txtOrderDate.Text = Convert.ToDateTime(dt.Rows[0]["ODMT_CREATE_DT"]).ToString("yyyy-MM-dd");
        txtQuoteNumber.Text = dt.Rows[0]["ODMT_QUOT_NO"].ToString();
        this.ViewState["ODMT_CUST_KEY"] = dt.Rows[0]["ODMT_CUST_KEY"].ToString();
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
        txtCheckName.Text = dt.Rows[0]["CHECKER"].ToString();
        // A null check date leaves the box blank, because Convert.ToDateTime would throw on
        // DBNull.
        if (dt.Rows[0]["ODMT_CHECK_DT"] != DBNull.Value)
        {
            txtCheckDate.Text = Convert.ToDateTime(dt.Rows[0]["ODMT_CHECK_DT"]).ToString("yyyy-MM-dd");
        }
        txtCheckContent.Text = dt.Rows[0]["ODMT_CHECK_MEMO"].ToString();
        // An empty total shows as "0.00". Any other value is parsed as a decimal and given group
        // separators and two decimals, so 12345.5 becomes "12,345.50" under a comma-grouping
        // culture.
        lblTotalMoney.Text = dt.Rows[0]["ODMT_TOTAL"].ToString() == "" ? "0.00" : Convert.ToDecimal(dt.Rows[0]["ODMT_TOTAL"].ToString()).ToString("#,##0.00");
        string saveUser = dt.Rows[0]["ODMT_AUDI"].ToString();
        string status = dt.Rows[0]["ODMT_CHECKED"].ToString();
        // Both this check and the ODMT_AUDI check below can only disable the button. Saving
        // therefore needs all three: audit permission, ODMT_CHECKED equal to "4", and the current
        // employee as the order's approver.
        if (status != "4")
        {
            btnSave.Enabled = false;
        }
        if (dt.Rows[0]["ODMT_STATUS"].ToString() == "1")
        {
            txtOrderStatus.Text = "生效";
        }

        if (saveUser != UserInfo.EmployeeID)
        {
            btnSave.Enabled = false;
        }
    }

    protected void initOrderItem()
    {

        DataTable dt = order.getOrderItem(ORDERNUMBER);
        gvOrderItem.DataSource = dt;
        gvOrderItem.DataBind();
    }

    /// <summary>
    /// Builds the update from the chosen decision and the two cached settings and writes it through
    /// updateOrderAudi. When that succeeds, it refreshes the customer's active date and runs the
    /// client confirm script.
    /// </summary>
    protected void saveOrder()
    {
        SysslbDA sys = new SysslbDA();
        string copleteFlag = this.ViewState["CopleteFlag"].ToString();
        string inureFlag = this.ViewState["inureFlag"].ToString();
        string orderNo = ORDERNUMBER;
        string saleHap = txtSaleHap.Text;
        // Convert.ToInt32 throws when no radio option is selected, because SelectedValue is then
        // an empty string.
        int auditFalg = Convert.ToInt32(rbtnlAudiFlag.SelectedValue);
        string auditContent = txtAudiContent.Text.Length > 500 ? txtAudiContent.Text.Substring(0, 499) : txtAudiContent.Text;
        string orderDate = "";
        int orderStatus = 0;
        // Example: with setting 9 equal to "2" and decision 6, the call sends orderStatus 1 and
        // the current time. Any other combination sends 0 and an empty date.
        if (inureFlag == "2" && auditFalg == 6)  //审批通过，生效
        {
            orderStatus = 1; //状态为生效）
            orderDate = DateTime.Now.ToString();
        }
        int isAudit = 0; //是否审核
        // This is tested separately from the block above, so with decision 6 either flag, both or
        // neither can apply, depending on settings 8 and 9.
        if (copleteFlag == "2" && auditFalg == 6)  //审批通过，完成）
        {
            isAudit = 1;    //状态为已审核
            auditFalg = 6;
        }
        bool result = true;
        string MessageOfOrderAduit = "";
        result = order.updateOrderAudi(orderNo, auditFalg, auditContent, isAudit,
            orderStatus, orderDate, saleHap, base.UserInfo.EmployeeID);
        MessageOfOrderAduit = "订单审批成功,编号：" + orderNo;
        // The customer's active date is touched only after a successful write, so a failed
        // approval leaves the customer record unchanged.
        if (result)
        {
            Customer cust = new Customer();
            cust.UpdateCustActiveDate(this.ViewState["ODMT_CUST_KEY"].ToString(), DateTime.Now);            
            ExecuteClientFunction("ShowConform('" + MessageOfOrderAduit + "')");
        }

        else
        {
            DisplayClientMessage("订单审批失败！");
        }
    }

    protected void btnSave_Click(object sender, EventArgs e)
    {
        saveOrder();
    }
}
