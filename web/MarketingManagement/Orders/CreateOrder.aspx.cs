/*
 * Runs a web form that creates a sales order for a customer. The product lines are kept in
 * Session["OrderItemTable"] between postbacks and bound to gvOrderItem. On first load the page
 * checks permissions, starts an empty item table, fills the order header and dropdowns, wires up
 * the modal dialogs, and reads system flags into ViewState that decide whether orders go to a
 * checker, an approver or neither. Dialog results come back through the session keys "CUSTOMER",
 * "QUOTNO" and "EmployeeExtend", which the click handlers read once and then clear. Saving
 * validates the header and lines, inserts the order with a status chosen by the audit path, and
 * then resets the form for a new order.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities.CustomerData;
using Lorrolio.CRMS.BLL.MarketingManagement;
using Lorrolio.CRMS.BLL.SalesBehavior;
using Lorrolio.CRMS.Entities.MarketingManagement;
using Lorrolio.CRMS.BLL.SystemSetting;
using Lorrolio.CRMS.DAL.SystemSetting;
using Lorrolio.CRMS.BLL;
public partial class MarketingManagement_Orders_CreateOrder : PageBase
{
    /// <summary>
    /// Order business object used for the sale-reference checks and the final insert; one instance
    /// exists per page request.
    /// </summary>
    private OrderBLL order = new OrderBLL();
    /// <summary>
    /// Code-list keys passed to UIHelper.BindCodesToDdl to fill the status, pay mode and pay term
    /// dropdowns.
    /// </summary>
    protected static string ORDERSTATUS = "ORDER_STATUS";
    protected static string PAYMODE = "PAYMODE";
    protected static string PAYTERM = "PAYTERM";

    protected void Page_Load(object sender, EventArgs e)
    {
        // Setting Expires to -1 makes the response already stale, so the browser asks for the page
        // again instead of reusing a cached copy that would show an old order number.
        Page.Response.Expires = -1;
        if (!IsPostBack)
        {
            //权限验证
            AuthorizationReview(Function.SO_CREATE);
            // Both buttons are enabled only when the user holds EDIT rights on the order-create
            // function; btnSubmission may later be hidden entirely when no audit level is
            // configured.
            btnSave.Enabled = Authorization.Validate(User_ID, Function.SO_CREATE, Operate.EDIT);
            btnSubmission.Enabled = Authorization.Validate(User_ID, Function.SO_CREATE, Operate.EDIT);

            // Every fresh load starts from an empty item table, which replaces any lines left in
            // the session by an earlier order.
            OrderItem item = new OrderItem();
            Session["OrderItemTable"] = item.OrderItemTable;
            // initText runs before bindDropDownList because DataFillCustomer passes
            // txtOrderNumber.Text, which initText generates.
            bingOrderItem();
            initText();
            bindDropDownList();
            //SearchCustomer
            ShowModalDialog(ibtnSearchCustomer, "CUST_SERCHE_CUST", "CustomerResource/CustomerManage/CustomerGeneral.aspx?SearchType=search", 800, 600, true);

            //SearcheQuotation
            ShowModalDialog(ibtnSearchQuot, "SEARCH_QUTO", " MarketingManagement/Orders/SearcheQuotation.aspx?custNO=" + txtCustomerKey.Text + " ", 800, 600, true);

            ShowModalDialog(btnCreate, "ORDER_ITEM", "MarketingManagement/Orders/OrderItem.aspx", 350, 300, true);
            
            //从客户服务进入
            if (!Object.Equals(Request.QueryString["SaleCustNo"],null))
            {
                CustomerDO customerDO = null;

                Customer customer = new Customer();
                customerDO = customer.GetCustomerInfoByCustKey(Request.QueryString["SaleCustNo"].ToString());
                if (customerDO != null)
                {
                    txtCustomerKey.Text = customerDO.Custkey;
                    // SelectedIndex is cleared before the match is marked, because a DropDownList
                    // throws when more than one item is flagged Selected; a customer not in the
                    // list is inserted at the top and selected instead.
                    if (ddlCustomer.Items.FindByValue(customerDO.Custkey) != null)
                    {
                        ddlCustomer.SelectedIndex = -1;
                        ddlCustomer.Items.FindByValue(customerDO.Custkey).Selected = true;
                    }
                    else
                    {
                        ddlCustomer.Items.Insert(0, new ListItem(customerDO.CustName, customerDO.Custkey));
                        ddlCustomer.SelectedIndex = 0;
                    }
                    txtAddress.Text = customerDO.CustAddress;
                    txtState.Text = customerDO.ProvinceName;
                    txtCity.Text = customerDO.CityName;
                    txtZip.Text = customerDO.PostCode;
                    txtQuoteNumber.Text = "";
                    txtSaleHap.Text = "";
                    // The customer's sale reference is shown only when GetSaleRefInOrder reports
                    // it unused by another order; otherwise txtSaleHap stays empty.
                    string refNo = order.getSaleReferrl(customerDO.Custkey);
                    if (!order.GetSaleRefInOrder(refNo, txtOrderNumber.Text))
                    {
                        txtSaleHap.Text = refNo;
                    }

                    // Registers the quotation dialog again now that txtCustomerKey holds a value,
                    // so its URL carries the customer key.
                    ShowModalDialog(ibtnSearchQuot, "SEARCH_QUTO", " MarketingManagement/Orders/SearcheQuotation.aspx?custNO=" + txtCustomerKey.Text + "", 800, 600, true);
                }
                Session["CUSTOMER"] = null;
            }

            // Runs on every first load; after DataBind the dropdown has its first customer
            // selected, so the header fields are filled from that customer even without
            // SaleCustNo.
            CustomerChanged();

            Sysslb sysslb = new Sysslb();
            // Flags are stored as strings and compared with "Y" after upper-casing; CheckFlag wins
            // over AudiFlag when both are set.
            this.ViewState["CopleteFlag"] = sysslb.GetCompleteFlag().ToString();
            this.ViewState["InureFlag"] = sysslb.GetInureFlag().ToString();
            this.ViewState["CheckFlag"] = sysslb.GetCheckFlag().ToString();
            this.ViewState["AudiFlag"] = sysslb.GetAudiFlag().ToString();
            object owfFlag = sysslb.GetFlowFlag();
            if (this.ViewState["CheckFlag"] != null && this.ViewState["CheckFlag"].ToString().ToUpper().Equals("Y"))
            {
                // With first-level checking on, the chooser opens with Sales=Auditing, and
                // NeedCheck "1" later gives status 1 on submission.
                ShowModalDialog(ibtnSearchChecker, "SB_FIND_EMPLOYEE", "SystemSetting/EmployeeSelect.aspx?SearchType=search&Sales=Auditing", 800, 600, true);
                lbtitle.Text = "提交审核人:";
                //订单一级审核
                this.ViewState["NeedCheck"] = "1";
            }
            else if (this.ViewState["AudiFlag"] != null && this.ViewState["AudiFlag"].ToString().ToUpper().Equals("Y"))
            {
                // With second-level approval, the chooser opens with Sales=Approve, and NeedCheck
                // "2" later gives status 2 in saveOrder.
                ShowModalDialog(ibtnSearchChecker, "SB_FIND_EMPLOYEE", "SystemSetting/EmployeeSelect.aspx?SearchType=search&Sales=Approve", 800, 600, true);
                lbtitle.Text = "提交审批人:";
                //订单二级审核
                this.ViewState["NeedCheck"] = "2";

            }
            else
            {
                // When neither level is configured, the checker controls and the submit button are
                // hidden, which leaves only the plain save with status 0.
                lbtitle.Visible = false;
                txtChecker.Visible = false;
                ibtnSearchChecker.Visible = false;
                btnSubmission.Visible = false;
            }
        }
    }
    #region 初始画订单控件数据
    /// <summary>
    /// 初始画订单控件数据
    /// </summary>
    protected void initText()
    {
        // A new order number is generated each time the form is reset, so after a successful save
        // the next order gets a different number.
        txtOrderNumber.Text = IDGenerator.GetID("A");
        txtEmployeeName.Text = UserInfo.EmployeeName;
        txtOrderDate.Text = System.DateTime.Now.ToShortDateString();
        txtCustomerKey.Text = "";
        txtCustomerName.Text = "";
        txtAddress.Text = "";
        txtState.Text = "";
        txtCity.Text = "";
        txtZip.Text = "";
        txtQuoteNumber.Text = "";
        txtSaleHap.Text = "";
    }
    #endregion

    #region 绑定下拉菜单数据
    /// <summary>
    /// 绑定下拉菜单数据
    /// </summary>
    private void bindDropDownList()
    {
        //查询有该销售人员的正在使用客户。
       DataFillCustomer();
        // saveOrder converts each of these SelectedValues with Convert.ToInt32, so the codes bound
        // here have to be integer strings or saving throws.
        UIHelper.BindCodesToDdl(drpOrderStatus, ORDERSTATUS, false);
        UIHelper.BindCodesToDdl(drpPayMode, PAYMODE, false);
        UIHelper.BindCodesToDdl(drpPayTerm, PAYTERM, false);
    }
    #endregion

    public void DataFillCustomer()
    {
        
        //判断是否是销售经理
        bool IsSalesManager = Authorization.VaildateSalesManager(base.User_ID);
        DataTable dt = null;

        Sales sales = new Sales();

        dt = sales.GetHaveRefrlCustomer(base.UserInfo.EmployeeID, IsSalesManager, txtOrderNumber.Text);

        // The returned table has to contain the columns cus_nm_line and cust_key, used as display
        // text and value.
        ddlCustomer.DataSource = dt;
        ddlCustomer.DataTextField = "cus_nm_line";
        ddlCustomer.DataValueField = "cust_key";
        ddlCustomer.DataBind();
    }

    #region 绑定香单选择控件数据
    /// <summary>
    /// 绑定香单选择控件数据
    /// </summary>
    protected void bingOrderItem()
    {
        // The grid always shows the session table, so any change to order lines appears only after
        // this rebind.
        gvOrderItem.DataSource = (DataTable)Session["OrderItemTable"];
        gvOrderItem.DataBind();
    }
    #endregion

    protected void btnSave_Click(object sender, EventArgs e)
    {
       saveOrder(false);
    }
    #region 搜索客户
    /// <summary>
    /// 搜索客户
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void ibtnSearchCustomer_Click(object sender, ImageClickEventArgs e)
    {
        // Takes the customer returned by the search dialog; when none came back, nothing changes.
        CustomerDO customerDO = CustomerInfoByKey;
        if (customerDO != null)
        {
            if (ddlCustomer.Items.FindByValue(customerDO.Custkey) == null)
            {
                ddlCustomer.Items.Insert(0, new ListItem(customerDO.CustName, customerDO.Custkey));
                ddlCustomer.SelectedIndex = 0;
            }
            else
            {
                ddlCustomer.SelectedIndex = -1;
                ddlCustomer.Items.FindByValue(customerDO.Custkey).Selected = true;
            }
            // Selecting the customer is followed by CustomerChanged, which reloads the full record
            // and resets the quote and sale reference.
            CustomerChanged();
        }
    }
    #endregion

    #region 新建订单添加产品
    /// <summary>
    /// 新建订单添加产品
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnCreate_Click(object sender, EventArgs e)
    {
        // The handler only rebinds from Session["OrderItemTable"], so lines added through the item
        // dialog have to be in that table already when this postback arrives.
        bingOrderItem();
    }
    #endregion

    #region 删除订单产品
    /// <summary>
    /// 删除订单产品
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnDelete_Click(object sender, EventArgs e)
    {
        // Each checked row is matched to table rows by its NUMBER, read from grid cell 2, and
        // every matching table row is deleted.
        foreach (GridViewRow gr in gvOrderItem.Rows)
        {
            CheckBox chk = (CheckBox)gr.Cells[0].FindControl("chkSingleSelect");
            if (chk.Checked)
            {
                DataRow[] drs = ((DataTable)Session["OrderItemTable"]).Select("NUMBER='" + gr.Cells[2].Text + "'");
                foreach (DataRow dr in drs)
                {
                    dr.Delete();
                }
            }
        }
        bingOrderItem();
    }
    #endregion

    protected void ibtnSearchQuot_Click(object sender, ImageClickEventArgs e)
    {
        CustomerDO cs = null;
        // Uses a customer left by the quotation dialog, then clears the key so a later postback
        // does not apply it twice.
        if (Session["CUSTOMER"] != null)
        {
            cs = (CustomerDO)Session["CUSTOMER"];
        }
        if (cs != null)
        {
            txtCustomerKey.Text = cs.Custkey;

            if (ddlCustomer.Items.FindByValue(cs.Custkey) != null)
            {
                ddlCustomer.SelectedIndex = -1;//增加此操作，解决DropDownList中默认设置不能删除的问题
                ddlCustomer.Items.FindByValue(cs.Custkey).Selected = true;
            }
            else
            {
                ddlCustomer.Items.Insert(0, new ListItem(cs.CustName, cs.Custkey));
                ddlCustomer.SelectedIndex = 0;
            }
            txtAddress.Text = cs.CustAddress;
            txtState.Text = cs.ProvinceName;
            txtCity.Text = cs.CityName;
            txtZip.Text = cs.PostCode;
            // Unlike GetCustomer, this path keeps the quote number and shows no message when the
            // sale reference is already used.
            string refNo = order.getSaleReferrl(cs.Custkey);
            if (!order.GetSaleRefInOrder(refNo, txtOrderNumber.Text))
            {
                txtSaleHap.Text = refNo;
            }

        }
        Session["CUSTOMER"] = null;
        // A quote number left in Session["QUOTNO"] is copied once and cleared, and the item grid
        // is rebound afterwards.
        if (Session["QUOTNO"] != null)
        {
            txtQuoteNumber.Text = Session["QUOTNO"].ToString();
            Session["QUOTNO"] = null;
            bingOrderItem();
        }
    }

    /// <summary>
    /// Reads the customer that CustomerChanged put in Session["CUSTOMER"], fills the header, and
    /// clears the quote and sale reference. It then offers the sale reference only when it is
    /// unused, and warns otherwise.
    /// </summary>
    private void GetCustomer()
    {
        CustomerDO cs = null;
        if (Session["CUSTOMER"] != null)
        {
            cs = (CustomerDO)Session["CUSTOMER"];
        }
        if (cs != null)
        {
            txtCustomerKey.Text = cs.Custkey;
            if (ddlCustomer.Items.FindByValue(cs.Custkey) != null)
            {
                ddlCustomer.SelectedIndex = -1;
                ddlCustomer.Items.FindByValue(cs.Custkey).Selected = true;
            }
            else
            {
                ddlCustomer.Items.Insert(0, new ListItem(cs.CustName, cs.Custkey));
                ddlCustomer.SelectedIndex = 0;
            }
            txtAddress.Text = cs.CustAddress;
            txtState.Text = cs.ProvinceName;
            txtCity.Text = cs.CityName;
            txtZip.Text = cs.PostCode;
            txtQuoteNumber.Text = "";
            txtSaleHap.Text = "";
            string refNo = order.getSaleReferrl(cs.Custkey);
            if (!order.GetSaleRefInOrder(refNo, txtOrderNumber.Text))
            {
                txtSaleHap.Text = refNo;
            }
            else
            {
                DisplayClientMessage("该客户的销售机会已经建有未完成的订单!");
            }

            ShowModalDialog(ibtnSearchQuot, "SEARCH_QUTO", " MarketingManagement/Orders/SearcheQuotation.aspx?custNO=" + txtCustomerKey.Text + "", 800, 600, true);
        }
        // Cleared in every case so that the next handler cannot pick up a stale customer.
        Session["CUSTOMER"] = null;
    }
    /// <summary>
    /// 保存订单
    /// </summary>
    protected void saveOrder(bool Auditing)
    {
        // Sums PRODUCTTOTAL over all lines; for example, lines of 120.50 and 300 give 420.50, well
        // below the 9999999999999 ceiling checked next.
        decimal totalMoney = new decimal(0);
        if (this.Session["OrderItemTable"] != null)
        {
            DataTable dt = this.Session["OrderItemTable"] as DataTable;
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                totalMoney += Convert.ToDecimal(dt.Rows[i]["PRODUCTTOTAL"]);
            }
        }
        if (totalMoney > Convert.ToDecimal(9999999999999L)) {
            DisplayClientMessage("订单总金额不能超过9999999999999!");
            return;
        }

        //当保存订单里的销售机会已经被使用提示并返回
        if (txtSaleHap.Text.Trim() == string.Empty) {
            return;
        }
        // A sale reference already tied to another order stops the save with a message.
        if (order.GetSaleRefInOrder(txtSaleHap.Text, txtOrderNumber.Text)) {
            DisplayClientMessage("销售机会已经被引用");
            return;
        }

        SysslbDA sysslbDA = new SysslbDA();
        string CopleteFlag = this.ViewState["CopleteFlag"].ToString();
        string InureFlag = this.ViewState["InureFlag"].ToString();

        string orderNo = txtOrderNumber.Text;
        string quotNo = txtQuoteNumber.Text;
        string refNo = txtSaleHap.Text;
        string custKey = txtCustomerKey.Text;
        // The customer name comes from the dropdown's selected text, while the key comes from
        // txtCustomerKey.
        string custName = ddlCustomer.SelectedItem.Text;
        string oderAddr = txtAddress.Text;
        string odermState = txtState.Text;
        string ordermCity = txtCity.Text;
        string odermZip = txtZip.Text;
        string odermRmrk = "";
        string odermCreateBy = base.UserInfo.EmployeeID;
        string odermIdctr = "";
        int odermCont = 0;
        // The dropdown codes are converted to int here, before the customer and item checks below.
        int ordermPayMode = Convert.ToInt32(drpPayMode.SelectedValue);
        int ordermPayTerm = Convert.ToInt32(drpPayTerm.SelectedValue);
        string empId = txtEmployeeId.Text;
        int ordermStatus = Convert.ToInt32(drpOrderStatus.SelectedValue);
        int odermCheck = 0;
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
        //订单产品管理，产品编号不能相同
        DataTable orderItems = (DataTable)Session["OrderItemTable"];
        // Compares PRODUCTNUMBER pairwise across all lines; for example, lines A, B, A match at
        // i=0 and j=2, so the first duplicate is reported and nothing is saved.
        for (int i = 0; i < orderItems.Rows.Count; i++)
        {
            string productNumber = orderItems.Rows[i]["PRODUCTNUMBER"].ToString();
            for (int j = 0; j < orderItems.Rows.Count; j++)
            {
                if (i != j)
                {
                    if (String.Equals(productNumber, orderItems.Rows[j]["PRODUCTNUMBER"].ToString()))
                    {

                        DisplayClientMessage("产品编号[" + productNumber + "]存在多条记录,请筛出选一条记录!");
                        return;
                    }
                    else
                    {
                        continue;
                    }


                }

            }
        }
        bool res = true;
        string stringShow = "";
        // On the submission path the status comes from NeedCheck: "1" gives 1 and any other value
        // gives 2, and a checker or approver in txtEmployeeId is required.
        if (Auditing)
        {
            if (this.ViewState["NeedCheck"] != null)
            {
                string stringEmpty = "";
                if (this.ViewState["NeedCheck"].ToString().Equals("1"))
                {
                    stringEmpty = "请选择审核人！";
                    ordermStatus = 1;//订单状态置为待审核
                }
                else
                {
                    stringEmpty = "请选择审批人！";
                    ordermStatus = 2;//订单状态置为待审批
                }
                if (txtEmployeeId.Text == "")
                {
                    DisplayClientMessage(stringEmpty);
                    return;
                }
                res = order.insertOrder(orderNo, quotNo, refNo, custKey, custName, oderAddr, odermState, ordermCity, odermZip, odermRmrk, odermCreateBy, odermCont, odermCheck, ordermPayMode,
                                              ordermPayTerm, empId, ordermStatus, odermIdctr, (DataTable)Session["OrderItemTable"]);
                stringShow = "新建订单成功并且已经提交审核,编号：" + orderNo + ",是否继续?";
            }
            else
            {
                // Without NeedCheck there is no audit level, so a submission stores status 0 just
                // like a plain save.
                ordermStatus = 0;
                res = order.insertOrder(orderNo, quotNo, refNo, custKey, custName, oderAddr, odermState, ordermCity, odermZip, odermRmrk, odermCreateBy, odermCont, odermCheck, ordermPayMode,
                                              ordermPayTerm, empId, ordermStatus, odermIdctr, (DataTable)Session["OrderItemTable"]);
                stringShow = "提交订单成功,编号：" + orderNo + ",是否继续?";
            }
        }
        else
        {
            ordermStatus = 0;
            // The plain save uses the insertOrder overload without empId and sets status 0
            // regardless of the status dropdown.
            res = order.insertOrder(orderNo, quotNo, refNo, custKey, custName, oderAddr, odermState, ordermCity, odermZip, odermRmrk, odermCreateBy, odermCont, odermCheck,
                                          ordermPayMode, ordermPayTerm, ordermStatus, odermIdctr, (DataTable)Session["OrderItemTable"]);
            stringShow = "新建订单成功,编号：" + orderNo + ",是否继续?";
        }
        //更新客户激活时间
        Customer customer = new Customer();
        // The customer's active date is updated after the insert call, whether or not the insert
        // reported success.
        customer.UpdateCustActiveDate(custKey, DateTime.Now);
        if (res)
        {
            // On success, ShowConform receives the message with the order number; then the item
            // table, grid and header are reset, and initText issues a fresh order number.
            ExecuteClientFunction("ShowConform('" + stringShow + "')");
            //新建订单成功，回复到新建订单
            OrderItem item = new OrderItem();
            Session["OrderItemTable"] = item.OrderItemTable;
            bingOrderItem();
            initText();

        }
        else
        {
            DisplayClientMessage("新建订单失败！");
        }
    }


    #region  保存并提交(同时自动审核)
    protected void btnSubmission_Click(object sender, EventArgs e)
    {
        // Submission reuses saveOrder with Auditing set to true.
        saveOrder(true);
    }
    #endregion

    #region 选择审核人
    /// <summary>
    /// 选择审核人
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void ibtnSearchChecker_Click(object sender, ImageClickEventArgs e)
    {

        // Takes the employee picked in the chooser dialog: the id goes to txtEmployeeId, which
        // saveOrder requires on submission, and the name goes to txtChecker.
        if (Session["EmployeeExtend"] != null)
        {
            EmployeeExtend em = Session["EmployeeExtend"] as EmployeeExtend;
            txtEmployeeId.Text = em.EmployeeId;
            txtChecker.Text = em.Name;
        }
        Session["EmployeeExtend"] = null;
    }
    #endregion

    #region 产品行数据变化
    /// <summary>
    /// 产品行数据变化
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void gvOrderItem_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        // Each data row's edit button opens the item dialog with Number taken from cell 2, the
        // same key btnDelete matches on.
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            ImageButton ibtnEdit = e.Row.Cells[1].FindControl("ibtnEdit") as ImageButton;
            string itemNumber = e.Row.Cells[2].Text.Trim();
            string st =  "MarketingManagement/Orders/OrderItem.aspx?Number=" + itemNumber;
            ShowModalDialog(ibtnEdit, "ORDER_ITEM", st, 350, 300, true);
        }
    }
    #endregion

    protected void ibtnEdit_Click(object sender, ImageClickEventArgs e)
    {
        // Rebinds after the edit dialog so that changes to the session lines become visible.
        bingOrderItem();
    }
    protected void ddlCustomer_SelectedIndexChanged(object sender, EventArgs e)
    {
        CustomerChanged();
    }
    private void CustomerChanged()
    {
        // An empty selected value, as with an empty dropdown, leaves the fields untouched.
        if (ddlCustomer.SelectedValue != "")
        {
            Customer customer = new Customer();
            CustomerDO customerDO = customer.GetCustomerInfoByCustKey(ddlCustomer.SelectedValue);
            // The record reaches GetCustomer through Session["CUSTOMER"], which GetCustomer reads
            // and then clears.
            Session["CUSTOMER"] = customerDO;
            GetCustomer();
        }
    }

}
