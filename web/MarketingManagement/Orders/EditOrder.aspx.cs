/*
 * Loads one existing order for editing and saves it back, optionally sending it for checking. On
 * the first request the order number comes from the query string. The page reads the header, fills
 * the customer and payment lists, and copies the order lines into a session DataTable under
 * "OrderItemTable", which the grid binds to and which saveOrder sends to updateOrder. Modal
 * dialogs return their results through the session keys "CUSTOMER", "QUOTNO" and "EmployeeExtend",
 * and the click handlers read and then clear them. System flow flags and the order's checked state
 * decide which edit and submission controls appear. That decision is kept in ViewState
 * ("EditStatu", "NeedCheck", the flags) so that later postbacks can use it.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using Lorrolio.CRMS.BLL.MarketingManagement;
using Lorrolio.CRMS.Common;

public partial class MarketingManagement_Orders_EditOrder : PageBase
{
    /// <summary>
    /// One business object serves every load and save in this request.
    /// </summary>
    Lorrolio.CRMS.BLL.MarketingManagement.OrderBLL order = new Lorrolio.CRMS.BLL.MarketingManagement.OrderBLL();
    /// <summary>
    /// Code-type keys passed to UIHelper.BindCodesToDdl to fill the payment mode and payment term
    /// lists.
    /// </summary>
    protected static string PAYMODE = "PAYMODE";
    protected static string PAYTERM = "PAYTERM";
    /// <summary>
    /// Set only during the first request, so it is null on postbacks; postback handlers read
    /// txtOrderNumber or hdOrderno instead.
    /// </summary>
    protected string orderNumber;
    protected void Page_Load(object sender, EventArgs e)
    {
        // All loading happens once; postbacks rely on view state for controls and on the session
        // item table.
        if (!IsPostBack)
        {
            AuthorizationReview(Function.MarketingMgtOrder);
            //按点Modify按钮的权限
            btnSave.Enabled =Authorization.Validate(User_ID,Function.MarketingMgtOrder,Operate.Modify);
            btnSubmission.Enabled = Authorization.Validate(User_ID, Function.MarketingMgtOrder, Operate.Modify);
            // Without an orderNumber parameter nothing is loaded and the page stays empty.
            if (Request["orderNumber"] != null)
            {
                orderNumber = Request["orderNumber"];
                // Kept in a hidden field because btnComplete_Click runs on a postback where
                // orderNumber is null.
                hdOrderno.Value = orderNumber; 
                Lorrolio.CRMS.Entities.MarketingManagement.OrderItem orderItem = new Lorrolio.CRMS.Entities.MarketingManagement.OrderItem();
                // A fresh empty item table replaces any table left in the session, so lines from
                // an earlier edit never mix in; it must exist before initOrderItem appends rows to
                // it.
                Session["OrderItemTable"] = orderItem.OrderItemTable;
                // Must run before initOrder, which selects the stored payment codes among these
                // list items.
                bindDropDownList();
                initOrder();
                initOrderItem();
                // Binds after initOrder, because initOrder sets ViewState["EditStatu"], which
                // gvOrderItem_RowDataBound reads for every row.
                bingOrderItem();
                vcrCheck.Type = "0";
                vcrCheck.OrderNo = orderNumber;
                vcrAudi.Type = "1";
                vcrAudi.OrderNo = orderNumber;
                ShowModalDialog(btnCreate, "ORDER_ITEM", "MarketingManagement/Orders/OrderItem.aspx", 350, 300, true);
                ShowModalDialog(ibtnSearchCustomer, "CUST_SERCHE_CUST", "CustomerResource/CustomerManage/CustomerGeneral.aspx?SearchType=search", 800, 600, true);
                // Uses the customer key that initOrder just filled; GetCustomer rewires this
                // dialog whenever the customer changes.
                ShowModalDialog(ibtnSearchQuot, "SEARCH_QUTO", " MarketingManagement/Orders/SearcheQuotation.aspx?custNO=" + txtCustomerKey.Text + " ", 800, 600, true);
                DataBindEdit();
                // Reloads the selected customer, which overwrites the address fields and blanks
                // the quote number.
                CustomerChanged();
                // initOrder parked the stored quote number here, so it is restored after
                // CustomerChanged cleared the text box; the key is then cleared so it is not
                // reused.
                if (Session["QUOTNO"] != null)
                {
                    txtQuoteNumber.Text = Session["QUOTNO"].ToString();
                    Session["QUOTNO"] = null;
                }
            }
        }
    }
    /// <summary>
    /// Points the EditInfo control at the ORDERMAST audit columns, keyed by ODMT_NO equal to the
    /// query-string order number; it is only called when that parameter exists.
    /// </summary>
    private void DataBindEdit()
    {
        EditInfo.CreateBy = "ODMT_CREATE_BY";
        EditInfo.CreateDate = "ODMT_CREATE_DT";
        EditInfo.EditBy = "ODMT_LST_MAINT_BY";
        EditInfo.EditDate = "ODMT_LST_MAINT_DT";
        EditInfo.TableName = "ORDERMAST";
        EditInfo.NoField = "ODMT_NO";
        EditInfo.RowType = RowType.Authenticated;
        EditInfo.NoFieldValue = Request.QueryString["orderNumber"].ToString();
        EditInfo.LabelStyle = "width:80px;text-align:left;";
    }
    private void bindDropDownList()
    {
        UIHelper.BindCodesToDdl(drpPayMode, PAYMODE,false);
        UIHelper.BindCodesToDdl(drpPayTerm, PAYTERM, false);
    }
    /// <summary>
    /// Fills the customer list for the current employee, widened by the sales-manager flag and the
    /// order number; item text comes from cus_nm_line and value from cust_key.
    /// </summary>
    public void DataFillCustomer()
    {
        bool isSalesManager = Authorization.VaildateSalesManager(this.User_ID);
        DataTable dataSource = null;
        var salesBLL = new Lorrolio.CRMS.BLL.SalesBehavior.Sales();
        dataSource = salesBLL.GetHaveRefrlCustomer(this.UserInfo.EmployeeID, isSalesManager, txtOrderNumber.Text);
        
        this.ddlCustomer.DataSource = dataSource;
        this.ddlCustomer.DataTextField = "cus_nm_line";
        this.ddlCustomer.DataValueField = "cust_key";
        this.ddlCustomer.DataBind();
    }
    /// <summary>
    /// Expects getOrder to return at least one row and reads only Rows[0]. It fills the header,
    /// then decides which controls are editable from the order status, the checked state and the
    /// system flow flag.
    /// </summary>
    protected void initOrder()
    {
        DataTable dt = order.getOrder(orderNumber);
        txtOrderNumber.Text = dt.Rows[0]["ODMT_NO"].ToString();
        txtEmployeeName.Text = dt.Rows[0]["EMP_NAME"].ToString();
        txtOrderDate.Text = Convert.ToDateTime(dt.Rows[0]["ODMT_CREATE_DT"]).ToString("yyyy-MM-dd");
        txtQuoteNumber.Text = dt.Rows[0]["ODMT_QUOT_NO"].ToString();
        
        // Saved in the session so Page_Load can restore it after CustomerChanged clears
        // txtQuoteNumber.
        if (txtQuoteNumber.Text != String.Empty) {
            Session["QUOTNO"] = txtQuoteNumber.Text; 
        }
        txtCustomerKey.Text = dt.Rows[0]["ODMT_CUST_KEY"].ToString();
        DataFillCustomer();
        // The order's customer may be missing from this user's list; in that case a single item is
        // inserted at the top from the stored name and key, so the order still shows its customer.
        if (ddlCustomer.Items.FindByValue(txtCustomerKey.Text) != null)
        {
            // Clearing the selection first keeps the DropDownList to one selected item; ASP.NET
            // refuses to render a DropDownList with several selected items.
            ddlCustomer.SelectedIndex = -1;
            this.ddlCustomer.Items.FindByValue(txtCustomerKey.Text).Selected = true;
        }
        else
        {
            this.ddlCustomer.Items.Insert(0, new ListItem(dt.Rows[0]["ODMT_CUST_NAME"].ToString(), dt.Rows[0]["ODMT_CUST_KEY"].ToString()));
            this.ddlCustomer.SelectedIndex = 0;
        }

        txtOrderStatus.Text = dt.Rows[0]["CDE_CODE_DESCR"].ToString();
        txtSaleHap.Text = dt.Rows[0]["ODMT_REF_NO"].ToString();
        txtAddress.Text = dt.Rows[0]["ODMT_ADDR"].ToString();
        txtState.Text = dt.Rows[0]["ODMT_STATE"].ToString();
        txtCity.Text = dt.Rows[0]["ODMT_CITY"].ToString();
        txtZip.Text = dt.Rows[0]["ODMT_ZIP"].ToString();

        // Selects the first item whose value equals the stored code; if none matches, the list
        // keeps its default selection.
        for (int i = 0; i < drpPayMode.Items.Count; i++)
        {
            if (drpPayMode.Items[i].Value == dt.Rows[0]["ODMT_PAYMODE"].ToString())
            {
                drpPayMode.Items[i].Selected = true;
                break;
            }
        }
        for (int i = 0; i < drpPayTerm.Items.Count; i++)
        {
            if (drpPayTerm.Items[i].Value == dt.Rows[0]["ODMT_PAYTERM"].ToString())
            {
                drpPayTerm.Items[i].Selected = true;
                break;
            }
        }

        Lorrolio.CRMS.BLL.SystemSetting.Sysslb CheckFlag = new Lorrolio.CRMS.BLL.SystemSetting.Sysslb();

        // Stored in ViewState because saveOrder reads CompleteFlag and InureFlag on a later
        // postback, when this method does not run.
        ViewState["CompleteFlag"] = CheckFlag.GetCompleteFlag();
        ViewState["InureFlag"] = CheckFlag.GetInureFlag();
        ViewState["CheckFlag"] = CheckFlag.GetCheckFlag();
        ViewState["AudiFlag"] = CheckFlag.GetAudiFlag();

        // Status "1" replaces the status text with a fixed label and hides both the edit controls
        // and the submission controls.
        if (dt.Rows[0]["ODMT_STATUS"].ToString() == "1")
        {
            txtOrderStatus.Text = "生效";
            EnableSave(false);
            setBtnVisible(false, "");
        }
        // Editing starts hidden for every order; only the flow branches below turn it back on
        // through EnableSave(true).
        EnableSave(false);

        object flowFlag = CheckFlag.GetFlowFlag();
        string orderStatu = dt.Rows[0]["ODMT_CHECKED"].ToString();
        //未提交过，提交或提交审批
        if (orderStatu != "0" && orderStatu != "2" && orderStatu != "5")
        {
            return;
        }
        setBtnVisible(false, "");
        // For an order never submitted: flow flag "1" or "2" asks for an auditor (NeedCheck "1"),
        // "3" asks for an approver (NeedCheck "2"), and "4" allows editing with no submission
        // controls.
        if (orderStatu == ((int)Flow.NoSubmission).ToString())//未提交过
        {
            if (flowFlag != null)
            {
                //有审核权限
                if (flowFlag.ToString().Equals("1") || flowFlag.ToString().Equals("2"))
                {
                    ShowModalDialog(ibtnSearchChecker, "SB_FIND_EMPLOYEE", "SystemSetting/EmployeeSelect.aspx?SearchType=search&Sales=Auditing", 800, 600, true);
                    setBtnVisible(true, "请选择审核人:");
                    EnableSave(true);
                    // saveOrder(true) reads this key; the submit button is only made visible in
                    // branches that also set it.
                    this.ViewState["NeedCheck"] = "1";
                }
            }
            if (flowFlag != null && flowFlag.ToString().Equals("3"))
            {
                ShowModalDialog(ibtnSearchChecker, "SB_FIND_EMPLOYEE", "SystemSetting/EmployeeSelect.aspx?SearchType=search&Sales=Approve", 800, 600, true);
                setBtnVisible(true, "请选择审批人:");
                EnableSave(true);
                this.ViewState["NeedCheck"] = "2";
            }
            if (flowFlag != null && flowFlag.ToString().Equals("4"))
            {
                EnableSave(true);
            }
        }
        // A submitted order under flow flag "1" or "2" can be edited and sent to an auditor again.
        if (orderStatu == "2" && flowFlag != null)//已提交
        {
            if (flowFlag.ToString().Equals("1") || flowFlag.ToString().Equals("2"))
            {
                ShowModalDialog(ibtnSearchChecker, "SB_FIND_EMPLOYEE", "SystemSetting/EmployeeSelect.aspx?SearchType=search&Sales=Auditing", 800, 600, true);
                setBtnVisible(true, "请选择审核人:");
                EnableSave(true);
                this.ViewState["NeedCheck"] = "1";
            }
        }
        // A turned-down order under flow flag "3" or "2" can be edited and sent to an approver.
        if (orderStatu == ((int)Flow.WaitForAuditingTurndown).ToString() && flowFlag != null)//已打回
        {
            if (flowFlag.ToString().Equals("3") || flowFlag.ToString().Equals("2"))
            {
                ShowModalDialog(ibtnSearchChecker,"SB_FIND_EMPLOYEE", "SystemSetting/EmployeeSelect.aspx?SearchType=search&Sales=Approve", 800, 600, true);
                setBtnVisible(true, "请选择审批人:");
                EnableSave(true);
                this.ViewState["NeedCheck"] = "2";
            }
        }
    }
    /// <summary>
    /// Shows or hides the checker box, its search button and the submit button together, and sets
    /// the prompt label.
    /// </summary>
    private void setBtnVisible(bool IsVisible,string msg)
    {
        lbMsg.Text = msg ;
        this.txtChecker.Visible = IsVisible;
        this.ibtnSearchChecker.Visible = IsVisible;
        this.btnSubmission.Visible = IsVisible;
    }
    /// <summary>
    /// Turns all edit controls on or off at once and records the state in ViewState["EditStatu"];
    /// row binding reads that value to lock each line's edit icon.
    /// </summary>
    private void EnableSave(bool EnableValue)
    {
        btnSave.Visible = EnableValue;
        btnCreate.Visible = EnableValue;
        btnDelete.Visible = EnableValue;

        ibtnSearchQuot.Visible = EnableValue;
        ibtnSearchCustomer.Visible = EnableValue;
        drpPayMode.Enabled = EnableValue;
        drpPayTerm.Enabled = EnableValue;
        ViewState["EditStatu"] = EnableValue;
    }
    /// <summary>
    /// Binding a DataTable goes through its DefaultView, which by default leaves out rows marked
    /// deleted by btnDelete_Click.
    /// </summary>
    protected void bingOrderItem()
    {
        gvOrderItem.DataSource = (DataTable)Session["OrderItemTable"];
        gvOrderItem.DataBind();
    }
    protected void initOrderItem()
    {
        // Appends each stored line to the session table, mapping database columns to the PRODUCT*
        // columns. Empty quantity and price become 0, and an empty discount becomes 1.
        foreach (DataRow row in order.getOrderItem(orderNumber).Rows)
        {
            DataTable dt = (DataTable)Session["OrderItemTable"];
            DataRow dr = dt.NewRow();
            // Gives a 1-based sequence number; the delete handler and the edit dialog URL find a
            // line by this value.
            dr["NUMBER"] = dt.Rows.Count + 1;
            dr["PRODUCTQTY"] = Convert.ToInt32(row["ODIT_QTY"].ToString() == "" ? "0" : row["ODIT_QTY"].ToString());//Quantity
            dr["PRODUCTDIS"] = Convert.ToDouble(row["ODIT_DIS"].ToString() == "" ? "1" : row["ODIT_DIS"].ToString());
            dr["PRODUCTNAME"] = row["ODIT_SKNAME"].ToString();
            dr["PRODUCTNUMBER"] = row["ODIT_SKNO"].ToString();
            dr["PRODUCTPRICE"] = Convert.ToDecimal(row["ODIT_PRICE"].ToString() == "" ? "0" : row["ODIT_PRICE"].ToString());
            dr["PRODUCTSPEC"] = row["ODIT_SPEC"].ToString();
            // Unit actual price is line total divided by quantity, for example ODIT_STOT 250 and
            // ODIT_QTY 4 give 62.5; an empty or "0" quantity gives 0 instead of dividing.
            dr["PRODUCTFACTPRICE"] = Convert.ToDecimal((row["ODIT_QTY"].ToString() == "" || row["ODIT_QTY"].ToString() == "0") ? "0" : Convert.ToDecimal(Convert.ToDecimal(row["ODIT_STOT"]) / Convert.ToDecimal(row["ODIT_QTY"])).ToString()); 
            dr["PRODUCTTOTAL"] = Convert.ToDecimal(row["ODIT_STOT"].ToString() == "" ? "0" : row["ODIT_STOT"].ToString()); 
            dr["PRODUCTUNIT"] = row["ODIT_UNIT"].ToString(); 
            dr["PRODUCTUNITFLAG"] = true;

            ((DataTable)Session["OrderItemTable"]).Rows.Add(dr);
        }
    }
    /// <summary>
    /// Takes the customer left in Session["CUSTOMER"], selects it and copies its address. It clears
    /// the quote number and the sales opportunity. The customer's opportunity from getSaleReferrl
    /// is kept only when GetSaleRefInOrder returns false for it and this order number. The session
    /// key is cleared even when it was empty.
    /// </summary>
    private void GetCustomer()
    {
        Lorrolio.CRMS.Entities.CustomerData.CustomerDO cust = null;
        if (Session["CUSTOMER"] != null)
        {
            cust = (Lorrolio.CRMS.Entities.CustomerData.CustomerDO)Session["CUSTOMER"];
        }
        if (cust != null)
        {
            txtCustomerKey.Text = cust.Custkey;
            if (ddlCustomer.Items.FindByValue(cust.Custkey) != null)
            {
                ddlCustomer.SelectedIndex = -1;
                this.ddlCustomer.Items.FindByValue(cust.Custkey).Selected = true;
            }
            else
            {

                this.ddlCustomer.Items.Insert(0, new ListItem(cust.CustName, cust.Custkey));
                this.ddlCustomer.SelectedIndex = 0;
            }
            txtAddress.Text = cust.CustAddress;
            txtState.Text = cust.ProvinceName;
            txtCity.Text = cust.CityName;
            txtZip.Text = cust.PostCode;
            txtQuoteNumber.Text = "";
            txtSaleHap.Text = "";
            string sale = order.getSaleReferrl(cust.Custkey);
            if(!order.GetSaleRefInOrder(sale, txtOrderNumber.Text))
            {
                txtSaleHap.Text = sale;
            }
            // Rewires the quotation search so the dialog lists quotations for the new customer
            // key.
            ShowModalDialog(ibtnSearchQuot, "SEARCH_QUTO", " MarketingManagement/Orders/SearcheQuotation.aspx?custNO=" + txtCustomerKey.Text, 800, 600, true);
        }
        Session["CUSTOMER"] = null;
    }
    /// <summary>
    /// Selects the customer returned by CustomerInfoByKey, inserting it at the top if it is not
    /// listed, then reloads its details through CustomerChanged.
    /// </summary>
    protected void ibtnSearchCustomer_Click(object sender, ImageClickEventArgs e)
    {
        Lorrolio.CRMS.Entities.CustomerData.CustomerDO cust = CustomerInfoByKey;
        if (cust != null)
        {
            if (ddlCustomer.Items.FindByValue(cust.Custkey) == null)
            {
                this.ddlCustomer.Items.Insert(0, new ListItem(cust.CustName, cust.Custkey));
                this.ddlCustomer.SelectedIndex = 0;
            }
            else
            {
                ddlCustomer.SelectedIndex = -1;
                this.ddlCustomer.Items.FindByValue(cust.Custkey).Selected = true;
            }
            CustomerChanged();
        }
    }
    /// <summary>
    /// Each checked grid row is matched to the session table by the NUMBER value shown in cell 2.
    /// Matching rows are marked deleted rather than removed, and the remaining lines keep their
    /// numbers, so the sequence can have gaps.
    /// </summary>
    protected void btnDelete_Click(object sender, EventArgs e)
    {
        foreach (GridViewRow row in gvOrderItem.Rows)
        {
            CheckBox ck = (CheckBox)row.Cells[0].FindControl("chkSingleSelect");
            if (ck.Checked)
            {
                DataRow[] rows = ((DataTable)Session["OrderItemTable"]).Select("NUMBER='" + row.Cells[2].Text + "'");
                foreach (DataRow r in rows)
                {
                    r.Delete();
                }
            }
        }
        bingOrderItem();
    }
    /// <summary>
    /// The item dialog works on the session table, so a rebind is enough to show its changes.
    /// </summary>
    protected void btnCreate_Click(object sender, EventArgs e)
    {
        bingOrderItem();
    }
    /// <summary>
    /// Checks the order and then writes it with updateOrder. Auditing selects the submission
    /// overload, which carries a checker and a checked state chosen from NeedCheck. Each failed
    /// check shows a message, except an empty sales opportunity, which returns silently.
    /// </summary>
    protected void saveOrder(bool Auditing)
    {
        if (txtSaleHap.Text.Trim() == String.Empty) {
            return;
        }
        // A sales opportunity can back only one order; GetSaleRefInOrder reports whether another
        // order already uses it.
        if (order.GetSaleRefInOrder(txtSaleHap.Text, txtOrderNumber.Text))
        {
            DisplayClientMessage("销售机会已经被引用");
            return;
        }
        // Sums PRODUCTTOTAL over all lines and rejects totals above 9999999999999.
        decimal orderTotal = 0;
        if (Session["OrderItemTable"] != null)
        {
            DataTable dtOrderDetail = Session["OrderItemTable"] as DataTable;
            for (int i = 0; i < dtOrderDetail.Rows.Count; i++)
            { 
                orderTotal = orderTotal + Convert.ToDecimal(dtOrderDetail.Rows[i]["PRODUCTTOTAL"]);
            }
        }
        if (orderTotal > Convert.ToDecimal(9999999999999)) {
            DisplayClientMessage("订单总金额不能超过9999999999999!");
            return;
        }
        string CompleteFlag = ViewState["CompleteFlag"].ToString();
        string InureFlag = ViewState["InureFlag"].ToString();
        string OrderNumber = txtOrderNumber.Text;
        string Quotation = txtQuoteNumber.Text;
        string SalesMeeting = txtSaleHap.Text;
        string CustomerKey = txtCustomerKey.Text;
        string CustomerName = ddlCustomer.SelectedItem.Text;
        string Address = txtAddress.Text;
        string State = txtState.Text;
        string City = txtCity.Text;
        string Zip = txtZip.Text;
        string Daxie = "";
        string CreateBy = UserInfo.EmployeeID;
        int PayMode = Convert.ToInt32(drpPayMode.SelectedValue);
        int PayTerm = Convert.ToInt32(drpPayTerm.SelectedValue);
        string Checker = txtEmployeeId.Text;

        // Default state: InureFlag "0" sets Status to 1, and CompleteFlag "0" sets Completion to 1
        // and Checked to WaitForAuditingTurndown. A submission below overrides Checked.
        int Checked = 0;
        int Status = 0;
        //如果没选生效，则设置成 不生效
        if (InureFlag == "0")
        {
            Status = 1;
        }

        int Completion = 0;
        //如果未选择完成底线，则改为状态为完成
        if (CompleteFlag == "0")
        {
            Completion = 1;
            Checked = (int)Flow.WaitForAuditingTurndown;
        }

        if (txtCustomerKey.Text == "")
        {
            DisplayClientMessage("客户不能为空，请选择客户！");
            return;
        }
        if (txtSaleHap.Text == "")
        {
            DisplayClientMessage("该客户没有销售机会，请重新选择报价单或者客户！");
            return;
        }
        if (((DataTable)Session["OrderItemTable"]).Rows.Count == 0)
        {
            DisplayClientMessage("该订单没有产品！");
            return;
        }
        DataTable itemTable = (DataTable)Session["OrderItemTable"];
        // Compares every pair of lines by PRODUCTNUMBER and stops at the first duplicate, naming
        // it in the message.
        for (int row = 0; row < itemTable.Rows.Count; row++)
        {
            string skKey = itemTable.Rows[row]["PRODUCTNUMBER"].ToString();
            for (int r = 0; r < itemTable.Rows.Count; r++)
            {
                if (row != r && String.Equals(skKey, itemTable.Rows[r]["PRODUCTNUMBER"].ToString()))
                {
                    DisplayClientMessage("产品编号[" + skKey + "]存在多条记录,请筛出选一条记录!");
                    return;
                }
            }
        }
        bool saved = true;
        string message = "";
        if (Auditing)
        {
            string checkMessage = "";
            // NeedCheck "1" submits for auditing with Checked 1; any other value submits for
            // approval with Checked 2.
            if (this.ViewState["NeedCheck"].ToString().Equals("1"))
            {
                checkMessage = "请选择审核人！";
                Checked = 1;
                message = "修改订单成功并且已经提交审核,编号：" + OrderNumber;
            }
            else
            {
                checkMessage = "请选择审批人！";
                Checked = 2;
                message = "修改订单成功并且已经提交审批,编号：" + OrderNumber;
            }
            // txtEmployeeId is filled only by ibtnSearchChecker_Click after the employee dialog,
            // so submission needs a chosen checker.
            if (txtEmployeeId.Text == "")
            {
                DisplayClientMessage(checkMessage);
                return;
            }
            saved = order.updateOrder(OrderNumber, Quotation, SalesMeeting, CustomerKey, CustomerName, Address, State, City, Zip,
            Daxie, CreateBy, PayMode, PayTerm, Checker, Checked, Status, Completion, (DataTable)Session["OrderItemTable"]);
        }
        else
        {
            // The plain-save overload takes no checker.
            saved = order.updateOrder(OrderNumber, Quotation, SalesMeeting, CustomerKey, CustomerName, Address, State, City, Zip,
          Daxie, CreateBy, PayMode, PayTerm, Status, Completion, Checked, (DataTable)Session["OrderItemTable"]);
            message = "修改订单成功,编号：" + OrderNumber;
        }
        // On success the customer's active date is refreshed and the session item table is
        // dropped, so nothing from this order remains in the session.
        if (saved)
        {
            Lorrolio.CRMS.BLL.Customer customerBll = new Lorrolio.CRMS.BLL.Customer();
            customerBll.UpdateCustActiveDate(CustomerKey, DateTime.Now);
            ExecuteClientFunction("ShowConform('" + message + "')");
            Session["OrderItemTable"] = null;
        }
        else
        {
            DisplayClientMessage("修改订单失败！");
        }
    }
    protected void btnSave_Click(object sender, EventArgs e)
    {
        saveOrder(false);
    }
    /// <summary>
    /// Runs after the quotation dialog. It applies any customer the dialog left in the session,
    /// then any quote number. The grid is rebound so the session item table is shown again.
    /// </summary>
    protected void ibtnSearchQuot_Click(object sender, ImageClickEventArgs e)
    {
        Lorrolio.CRMS.Entities.CustomerData.CustomerDO cust = null;
        if (Session["CUSTOMER"] != null)
        {
            cust = (Lorrolio.CRMS.Entities.CustomerData.CustomerDO)Session["CUSTOMER"];
        }
        if (cust != null)
        {//修改客户信息
            txtCustomerKey.Text = cust.Custkey;
            if (ddlCustomer.Items.FindByValue(cust.Custkey) != null)
            {
                ddlCustomer.SelectedIndex = -1;
                this.ddlCustomer.Items.FindByValue(cust.Custkey).Selected = true;
            }
            else
            {
                this.ddlCustomer.Items.Insert(0, new ListItem(cust.CustName, cust.Custkey));
                this.ddlCustomer.SelectedIndex = 0;
            }
            txtAddress.Text = cust.CustAddress;
            txtState.Text = cust.ProvinceName;
            txtCity.Text = cust.CityName;
            txtZip.Text = cust.PostCode;
            txtSaleHap.Text = "";
            string sale = order.getSaleReferrl(cust.Custkey);
            if (!order.GetSaleRefInOrder(sale, txtOrderNumber.Text))
            {
                txtSaleHap.Text = sale;
            }

        }
        Session["CUSTOMER"] = null;
        if (Session["QUOTNO"] != null)
        {
            txtQuoteNumber.Text = Session["QUOTNO"].ToString();
            Session["QUOTNO"] = null;
            bingOrderItem();
        }
    }
    protected void btnSubmission_Click(object sender, EventArgs e)
    {
        saveOrder(true);
    }
    /// <summary>
    /// Copies the employee picked in the dialog; txtEmployeeId becomes the Checker passed to
    /// updateOrder. The session key is cleared either way.
    /// </summary>
    protected void ibtnSearchChecker_Click(object sender, ImageClickEventArgs e)
    {
        if (this.Session["EmployeeExtend"] != null)
        {
            Lorrolio.CRMS.Common.EmployeeExtend employee = (Session["EmployeeExtend"] as Lorrolio.CRMS.Common.EmployeeExtend);
            txtEmployeeId.Text = employee.EmployeeId;
            txtChecker.Text = employee.Name;
        }
        Session["EmployeeExtend"] = null;
    }
    /// <summary>
    /// Wires each line's edit icon to the item dialog with Number from cell 2. When EditStatu is
    /// false the icon is disabled and shown with a greyed image.
    /// </summary>
    protected void gvOrderItem_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            ImageButton ibtn = e.Row.Cells[1].FindControl("ibtnEdit") as ImageButton;
            string editUrl = "MarketingManagement/Orders/OrderItem.aspx?Number=" + e.Row.Cells[2].Text.Trim();
            ShowModalDialog(ibtn, "ORDER_ITEM", editUrl, 350, 300, true);
            if (ViewState["EditStatu"].ToString().ToUpper() == "FALSE")
            {
                ibtn.Enabled = false;
                ibtn.ImageUrl = "~/images/disedit.png";
            }

        }
    }
    protected void ibtnEdit_Click(object sender, ImageClickEventArgs e)
    {
        bingOrderItem();
    }
   //销售完成
    protected void btnComplete_Click(object sender, EventArgs e)
    {
        //更新客户活跃日期
        string CustomerKey = txtCustomerKey.Text;
        // Reads the order number from the hidden field because the orderNumber field is not set on
        // postbacks.
        string Account = txtSaleHap.Text;
        string OrderNumber = hdOrderno.Value;
        // Marks the order as audit complete through ContractBLL, passing the customer key and
        // sales opportunity.
        int Checked = (int)Flow.AuditComplete;
        Lorrolio.CRMS.BLL.MarketingManagement.ContractBLL.SetCompInformateion(CustomerKey, Account, Checked,OrderNumber);
        
        Lorrolio.CRMS.BLL.Customer customerBll = new Lorrolio.CRMS.BLL.Customer();
        customerBll.UpdateCustActiveDate(CustomerKey, DateTime.Now);
        string message = "订单已完成！";
        ExecuteClientFunction("ShowConform('" + message + "')");
    }
    /// <summary>
    /// A postback from the customer list reloads the chosen customer's details.
    /// </summary>
    protected void ddlCustomer_SelectedIndexChanged(object sender, EventArgs e)
    {
        CustomerChanged();
    }

    /// <summary>
    /// Loads the selected customer into Session["CUSTOMER"] for GetCustomer to read and clear; an
    /// empty selection changes nothing.
    /// </summary>
    private void CustomerChanged()
    {
        if (ddlCustomer.SelectedValue != "")
        {
            //客户改变
            Lorrolio.CRMS.BLL.Customer cumBll = new Lorrolio.CRMS.BLL.Customer();
            Lorrolio.CRMS.Entities.CustomerData.CustomerDO cus = cumBll.GetCustomerInfoByCustKey(ddlCustomer.SelectedValue);
            Session["CUSTOMER"] = cus;
            GetCustomer();
        }
    }
}
