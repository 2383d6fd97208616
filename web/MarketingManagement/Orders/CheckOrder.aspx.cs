/*
 * Lets an order's assigned checker record a check decision and, if wanted, pass the order to a
 * chosen approver. The first request loads the order and its items, points both record views at
 * the order, caches four system settings in view state, and sets which approver controls are
 * visible from setting 5 and the current decision. Save and submit both go through saveOrder and
 * differ only in whether the picked approver is sent. That approver reaches the page through the
 * session entry that ibtnSearchChecker_Click reads.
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

public partial class MarketingManagement_Orders_CheckOrder : PageBase
{
    Lorrolio.CRMS.BLL.MarketingManagement.OrderBLL order = new Lorrolio.CRMS.BLL.MarketingManagement.OrderBLL();
    protected string ORDERNUMBER
    {
        get { return this.ViewState["ORDERNUMBER"] as string; }
        set { this.ViewState["ORDERNUMBER"] = value; }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            AuthorizationReview(Lorrolio.CRMS.Common.Function.ORDER_CHECK);
            // initOrder runs after these lines and sets both buttons' Enabled again on every path,
            // so its outcome is what finally applies.
            btnSave.Enabled = Authorization.Validate(base.User_ID, Lorrolio.CRMS.Common.Function.ORDER_CHECK, Operate.Modify);
            btnSubmission.Enabled = Authorization.Validate(base.User_ID, Lorrolio.CRMS.Common.Function.ORDER_CHECK, Operate.Modify);
            if (Request["orderNumber"] != null)
            {
                ORDERNUMBER = Request["orderNumber"].ToString();
                initOrder();
                initOrderItem();
                ViewCheckRecord1.OrderNo = ORDERNUMBER;
                ViewCheckRecord1.Type = "0";
                ViewCheckRecord2.OrderNo = ORDERNUMBER;
                ViewCheckRecord2.Type = "1";
            }
            SysslbDA sys = new SysslbDA();
            // Settings 8, 9, 4 and 5 are each read from the first row of their result, and an
            // empty table throws. saveOrder and CheckAgree later read them back from view state.
            this.ViewState["CopleteFlag"] = sys.GetListById(8).Tables[0].Rows[0]["SY_VALUE"].ToString();
            this.ViewState["InureFlag"] = sys.GetListById(9).Tables[0].Rows[0]["SY_VALUE"].ToString();
            this.ViewState["CheckFlag"] = sys.GetListById(4).Tables[0].Rows[0]["SY_VALUE"].ToString();
            this.ViewState["AudiFlag"] = sys.GetListById(5).Tables[0].Rows[0]["SY_VALUE"].ToString();
            // The approver controls start visible only when setting 5 is "Y", ignoring case.
            // CheckAgree then adjusts that to match the decision already selected.
            if (this.ViewState["AudiFlag"] != null && this.ViewState["AudiFlag"].ToString().ToUpper().Equals("Y"))
            {
                displayBtn(true);
            }
            else
            {
                displayBtn(false);
            }
            CheckAgree();
            // Attaches the employee picker dialog to the image button. The chosen employee comes
            // back in Session["EmployeeExtend"].
            PageBase.ShowModalDialog(ibtnSearchChecker, "SB_FIND_EMPLOYEE", "SystemSetting/EmployeeSelect.aspx?SearchType=search&Sales=Approve", 800, 600, true);
            // Runs the page's data-binding expressions once, after the order number and settings
            // above are in place.
            this.DataBind();

        }
    }

    public string OrderNo
    {
        get { return ORDERNUMBER; }
    }

    protected void initOrder()
    {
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
        lblTotalMoney.Text = dt.Rows[0]["ODMT_TOTAL"].ToString() == "" ? "0.00" : Convert.ToDecimal(dt.Rows[0]["ODMT_TOTAL"].ToString()).ToString("#,##0.00");
        string saveUser = dt.Rows[0]["ODMT_AUDI"].ToString();
        string status = dt.Rows[0]["ODMT_CHECKED"].ToString();
        // Example: with an empty ODMT_AUDI the four controls are enabled. When ODMT_AUDI is set,
        // they are enabled only if ODMT_CHECKED is "5", so an ODMT_CHECKED of "3" disables them.
        if (saveUser != "")
        {
            if (status == "5")
            {
                btnSave.Enabled = true;
                btnSubmission.Enabled = true;
                rbtnlCheckFlag.Enabled = true;
                ibtnSearchChecker.Enabled = true;
            }
            else
            {
                btnSave.Enabled = false;
                btnSubmission.Enabled = false;
                rbtnlCheckFlag.Enabled = false;
                ibtnSearchChecker.Enabled = false;
            }
        }
        else
        {
            btnSave.Enabled = true;
            btnSubmission.Enabled = true;
            rbtnlCheckFlag.Enabled = true;
            ibtnSearchChecker.Enabled = true;
        }
        if (dt.Rows[0]["ODMT_STATUS"].ToString() == "1")
        {
            txtOrderStatus.Text = "生效";
        }

        // This check runs last and wins. Unless ODMT_CHECKER is the current employee, all four
        // controls end up disabled, whatever was set above.
        if (dt.Rows[0]["ODMT_CHECKER"].ToString() != UserInfo.EmployeeID)
        {
            btnSave.Enabled = false;
            btnSubmission.Enabled = false;
            rbtnlCheckFlag.Enabled = false;
            ibtnSearchChecker.Enabled = false;
        }
    }

    protected void initOrderItem()
    {

        DataTable dt = order.getOrderItem(ORDERNUMBER);
        gvOrderItem.DataSource = dt;
        gvOrderItem.DataBind();
    }

    /// <summary>
    /// With Auditing true, the picked approver is sent and the order is submitted for approval.
    /// With false, the check is saved with an empty approver. Both paths call updateOrderCheck with
    /// the same other values.
    /// </summary>
    protected void saveOrder(bool Auditing)
    {
        SysslbDA sys = new SysslbDA();
        string copleteFlag = this.ViewState["CopleteFlag"].ToString();
        string inureFlag = this.ViewState["InureFlag"].ToString();
        string orderNo = ORDERNUMBER;
        string saleHap = txtSaleHap.Text;
        // Convert.ToInt32 throws when no decision is selected, because SelectedValue is then
        // empty.
        int checkFalg = Convert.ToInt32(rbtnlCheckFlag.SelectedValue);
        string checkContent = txtCheckContent.Text.Length > 500 ? txtCheckContent.Text.Substring(0, 499) : txtCheckContent.Text;
        string Auditer = txtEmployeeId.Text;
        string orderDate = "";
        int orderStatus = 0;
        // Unlike the approval page, this page makes the order effective only when setting 9 is "1"
        // and the check decision is 1. Every other case sends status 0 and an empty date.
        if (inureFlag == "1" && checkFalg == 1)  //稽核通过，生效
        {
            orderStatus = 1; //状态为生效）
            orderDate = DateTime.Now.ToString();
        }
        // isAudit is always sent as 0 from this page.
        int isAudit = 0; //是否审核
        bool result = true;
        string mess = "";
        if (Auditing)
        {
            // Submitting needs a picked approver and a decision other than "2". Either failure
            // shows a client message and returns before anything is written.
            if (txtEmployeeId.Text == "")
            {
                base.DisplayClientMessage("请选择审批人！");
                return;
            }
            if (rbtnlCheckFlag.SelectedValue == "2")
            {
                base.DisplayClientMessage("选择审核不同意，不能提交审批！");
                return;
            }
            result = order.updateOrderCheck(orderNo, checkFalg, checkContent, Auditer, isAudit,
                orderStatus, orderDate, saleHap, base.UserInfo.EmployeeID);
            mess = "订单审核成功并且已经提交审批编号：" + orderNo;
        }
        else
        {
            result = order.updateOrderCheck(orderNo, checkFalg, checkContent, "", isAudit,
                orderStatus, orderDate, saleHap, base.UserInfo.EmployeeID);
            mess = "订单审核成功,编号：" + orderNo;
        }
        if (result)
        {
            // The customer's active date is refreshed only after a successful write.
            Customer cust = new Customer();
            cust.UpdateCustActiveDate(this.ViewState["ODMT_CUST_KEY"].ToString(), DateTime.Now);
            ExecuteClientFunction("ShowConform('" + mess + "')");

        }
        else
        {
            DisplayClientMessage("订单审核失败！");
        }
    }

    protected void btnSave_Click(object sender, EventArgs e)
    {
        saveOrder(false);
    }
    /// <summary>
    /// Copies the employee picked in the dialog from the session into the hidden id box and the
    /// name box. The session entry is then cleared, so a later click cannot reuse an old pick. When
    /// there is no entry, both boxes keep their current values.
    /// </summary>
    protected void ibtnSearchChecker_Click(object sender, ImageClickEventArgs e)
    {
        if (this.Session["EmployeeExtend"] != null)
        {
            EmployeeExtend employee = this.Session["EmployeeExtend"] as EmployeeExtend;
            txtEmployeeId.Text = employee.EmployeeId;
            txtChecker.Text = employee.Name;
        }
        this.Session["EmployeeExtend"] = null;

    }
    protected void btnSubmission_Click(object sender, EventArgs e)
    {
        saveOrder(true);
    }
    /// <summary>
    /// Re-runs the visibility rules each time the decision changes.
    /// </summary>
    protected void rbtnlCheckFlag_SelectedIndexChanged(object sender, EventArgs e)
    {
        CheckAgree();

    }

    /// <summary>
    /// Example: decision "1" with setting 5 set to "Y" shows the approver controls and hides plain
    /// save, leaving submit as the only action. Decision "1" with any other setting hides the
    /// approver controls and leaves save as it is. Any other decision, including none, shows save
    /// and hides the approver controls.
    /// </summary>
    private void CheckAgree()
    {
        if (rbtnlCheckFlag.SelectedValue == "1")
        {
            if (this.ViewState["AudiFlag"] != null)
            {
                if (this.ViewState["AudiFlag"].ToString().ToUpper().Equals("Y"))
                {
                    displayBtn(true);
                    btnSave.Visible = false;
                }
                else
                {
                    displayBtn(false);
                }
            }
        }
        else
        {
            btnSave.Visible = true;
            displayBtn(false);
        }
    }

    /// <summary>
    /// The approver name box, label, picker button and submit button always share the same
    /// visibility.
    /// </summary>
    private void displayBtn(bool display)
    {
        txtChecker.Visible = display;
        lbShow.Visible = display;
        ibtnSearchChecker.Visible = display;
        btnSubmission.Visible = display;
    }

}
