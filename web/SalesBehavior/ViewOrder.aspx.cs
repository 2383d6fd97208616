/*
 * Shows one sales order read-only, with its header fields, product lines and attachments. On the
 * first request it checks the user's modify and print rights into ViewState, clears leftover
 * state, binds the code drop-downs and disables every control except Close. It then loads the
 * order header (InitControls), the product grid (InitGrid) and the attachment grid
 * (BindAttachments), all keyed by the "key" query-string value. The product table is also kept in
 * Session under "OrderProduct" so that InitGridFromSession can rebind it without rows whose
 * LOAD_STATUS is 2 and recompute the totals. The opportunity drop-down is reduced to won
 * opportunities that have no order yet, apart from the one the order already refers to.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;
using System.Data;
using Lorrolio.CRMS.BLL;
using Lorrolio.CRMS.BLL.SalesBehavior;
using Lorrolio.CRMS.BLL.SystemSetting;
using Lorrolio.CRMS.BLL.CRMSetting;
using Lorrolio.CRMS.BLL.CustomerResource;
using Lorrolio.CRMS.BLL.FlowAudit;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.Common.Controls;
using Lorrolio.CRMS.Entities.SystemSetting;

public partial class SalesBehavior_ViewOrder : PageBase 
{
    #region member

    private AttachmentBl attBl = new AttachmentBl();
    private orderBL OBL = new orderBL();
    /// <summary>
    /// Holds the order loaded by InitControls; ddlOpporBind reads its SO_REF_NO so that the order's
    /// own opportunity survives both filters. Like every field here it is rebuilt on each request.
    /// </summary>
    private orderData model = new orderData();
    /// <summary>
    /// Cached order number; filled lazily by OrderNo from the query string.
    /// </summary>
    private string _orderNo;
    private DiscountBL disbl = new DiscountBL();
    private CustBLL custBll = new CustBLL();
    private AuditFlowBLL auditBll = new AuditFlowBLL();
    private FlowBLL flowBll = new FlowBLL();

    /// <summary>
    /// 执行编辑权限
    /// </summary>
    protected bool ExecuteAuth
    {
        get
        {
            // A missing ViewState entry means no modify right.
            if (ViewState["ExecuteAuth"] == null) return false;
            return (bool)ViewState["ExecuteAuth"];
        }
        set
        {
            ViewState["ExecuteAuth"] = value;
        }
    }
    #endregion Member
    #region private Properties
    private string upLoadPath
    {
        get
        {
            // Appends an "Order" subfolder with backslash separators to UploadMapPath.
            return UploadMapPath + "\\Order\\";
        }
    }
    public string OrderNo
    {
        get
        {
            // The query string is read again on each access while the cached value is null or
            // empty, so a request with no "key" yields null every time.
            if (string.IsNullOrEmpty(_orderNo))
            {
                _orderNo = Request.QueryString["key"];
            }
            return _orderNo;
        }
    }
    
     private bool PrintAuth
    {
        get
        {
            // Missing or unparsable-as-true entries count as no print right.
            return this.ViewState["PrintAuth"] != null && Boolean.Parse(ViewState["PrintAuth"].ToString());
        }
        set { this.ViewState["PrintAuth"] = value; }
    }
    #endregion

    #region load event
    protected void Page_Load(object sender, EventArgs e)
    {
        // All loading happens on the first request only; postbacks depend on what ViewState and
        // Session kept.
        if (!IsPostBack)
        {
            ExecuteAuth = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.SalesBehavior_ViewOrder, ConstantEnum.Operate.Modify);
            PrintAuth = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.SalesBehavior_ViewOrder, ConstantEnum.Operate.Print);
            // Removing "Attachments" forces BindAttachments to query the database rather than
            // reuse a cached list, and removing "OrderProduct" drops any product table left in the
            // session before InitGrid stores this order's.
            ViewState.Remove("Attachments");
            Session.Remove("OrderProduct");
            ViewState.Remove("hasSave");
            string orderno = OrderNo;
            AuthorizationReview(ConstantEnum.UserControl.SalesBehavior_ViewOrder);

            InitMutilLanguage();
            
            UIHelper.BindCodesToDdl(ddlOrderStatus, "OrderStatus_CD", false);
            UIHelper.BindCodesToDdl(ddlPaycondition, "PayCondition_CD", false);
            UIHelper.BindCodesToDdl(ddlPayMethod, "PayMethod_CD", false);
            UIHelper.BindCodesToDdl(ddlShipMethod, "SO_SHIP_METHOD_CD", false);
            UIHelper.BindCodesToDdl(drpInvoiceType, "InvoiceType_CD", true);
            new SysslbBL();
            CloseConfirm(btnClose, "COMMON_Button_Close");

            // Disables every control on the page first, so Close must be re-enabled afterwards or
            // the window could not be closed.
            UIHelper.ChangeControlsEnable(this,false);
            btnClose.Enabled = true;
            btnClose.Visible = true;
            gvorder.Columns[0].Visible = false;
            gvorder.Columns[1].Visible = false;
            gvAttachment.Columns[2].Visible = false; //附件编号 列隐藏
            gvAttachment.Columns[1].HeaderStyle.BorderColor = System.Drawing.Color.FromName("#EAEAEA"); //附件編號标題列css設置为Gridview背景色

            // InitControls must run before InitGrid and BindAttachments only for display order;
            // all three read the same order number.
            InitControls(orderno);
            InitGrid();
            BindAttachments();
        }
        
        // Runs on every request, postbacks included, so the audit-history dialog link stays
        // registered; a null order number is sent as an empty, URL-encoded "no" with type=1.
        ShowModalDialog2(lblHistory, "FlowAudit_AuditRecord", "FlowAudit/AuditRecord.aspx?no=" + HttpUtility.UrlEncode(this.OrderNo ?? string.Empty) + "&type=1", 620, 400, true);
    }
    /// <summary>
    /// 初始化翻译
    /// </summary>
    private void InitMutilLanguage()
    {
        gvorder.Columns[2].HeaderText = GetMutillanguage("SalesBehavior_Item");
        gvorder.Columns[3].HeaderText = GetMutillanguage("SystemSetting_lblProductNumber");
        gvorder.Columns[4].HeaderText = GetMutillanguage("SystemSetting_lblProductName");
        gvorder.Columns[5].HeaderText = GetMutillanguage("SystemSetting_ProductSize");
        gvorder.Columns[6].HeaderText = GetMutillanguage("SalesBehavior_UnitPrice");
        gvorder.Columns[7].HeaderText = GetMutillanguage("SalesBehavior_Qty");
        gvorder.Columns[8].HeaderText = GetMutillanguage("SalesBehavior_Discount");
        // Columns 8 and 9 share the discount header because InitGrid makes only one of them
        // visible.
        gvorder.Columns[9].HeaderText = GetMutillanguage("SalesBehavior_Discount");
        gvorder.Columns[10].HeaderText = GetMutillanguage("SalesBehavior_NetPrice");
        gvorder.Columns[11].HeaderText = GetMutillanguage("SalesBehavior_TotalAmount");
        gvorder.Columns[12].HeaderText = GetMutillanguage("SalesBehavior_Order_SerialNumber");
        gvorder.Columns[13].HeaderText = GetMutillanguage("SalesBehavior_Remark");
        // 格式化列
        FormatManager.SetBoundFieldDataFormatString_Currency(
            gvorder.Columns[6], gvorder.Columns[10], gvorder.Columns[11]);

        FormatManager.SetBoundFieldDataFormatString_Qty(
            gvorder.Columns[7]);

        gvAttachment.Columns[0].HeaderText = GetMutillanguage("COMMON_NO.");
        gvAttachment.Columns[1].HeaderText = GetMutillanguage("SalesBehavior_AttachmentName");
    }
    /// <summary>
    /// 初始化控件
    /// </summary>
    private bool InitControls(string orderno)
    {
        //绑定商机数据
        OpportunityBL opBll = new OpportunityBL();
        EmployeeBL empBll = new EmployeeBL();
        EMPLOYEE empmodel = new EMPLOYEE();
        model = new orderData();
        model = OBL.GetOrderModel(orderno);
        // An order number that matches no order shows the "deleted" message, runs the client
        // CloseWindow script and stops filling the header.
        if (model == null)
        {
            DisplayClientMessageByLanKey("COMMON_Message_HasDelete"); //不存在 
            ExecuteClientFunction("CloseWindow()");
            return false;
        }
        Session["_SOD_ORDER_NO"] = orderno;
        // Each SelectedValue assignment needs the trimmed stored value to exist in the code list
        // bound in Page_Load, otherwise ASP.NET rejects the value.
        ddlOrderStatus.SelectedValue = model.SO_ORDER_STATUS.ToString().Trim();
        ddlOrderStatus.Enabled = false; //初始化订单状态不可编辑
        
        // DateTime.MinValue stands for "no date" and is shown as an empty box.
        txtOrderDate.Text = (model.SO_ORDER_DT != DateTime.MinValue) ? model.SO_ORDER_DT.ToShortDateString() : "";
        txtEmail.Text = model.SO_EMAIL;
        txtOrderNO.Text = orderno;
        txtCustName.Text = model.SO_CUST_NAME;
        CID.Value = model.SO_CUST_KEY;
        //绑定商机数据
        DataTable dt = opBll.GetOpperBySales(model.SO_CUST_KEY, model.SO_EMP_NO);
        ddlOpporBind(dt, model.SO_REF_NO);
        UIHelper.BindSalesToDdl(ddlSales, model.SO_CUST_KEY);
        txtSaler.Text = model.SO_SALES_NAME;
        txtcontact.Text = model.SO_CCM_NAME;
        txtaddress.Text = model.SO_ADDR;
        txtquotation.Text = model.SO_QUOT_NO;
        ddlPayMethod.SelectedValue = model.SO_PAY_METHOD.ToString().Trim();
        ddlPaycondition.SelectedValue = model.SO_PAY_TERM.ToString().Trim();
        txtShipDate.Text = Method.FixToDateTime(model.SO_SHIP_DT) == DateTime.MinValue ? "" : model.SO_SHIP_DT.ToShortDateString();
        ddlShipMethod.SelectedValue = model.SO_SHIP_METHOD.ToString().Trim();
        txtremark.Text = model.SO_REMARK;
        //绑定制单人data
        empmodel =empBll.GetModel(model.SO_CREATE_BY);
        // When the creator is not found as an employee, the maker name and MakerNo stay empty.
        if(empmodel != null)
        {
            txtmaker.Text = empmodel.EMP_NAME;
            MakerNo.Value = model.SO_CREATE_BY;
        }
        // Invoice type is selected only when the order has one; otherwise the list keeps its
        // default.
        if (model.SO_Invoice_Type.HasValue)
        {
            drpInvoiceType.SelectedValue = model.SO_Invoice_Type.Value.ToString();
        }
        txttotal.Text = FormatManager.FormatCurrency(model.SO_TOTAL);
        txtReceivable.Amount = model.SO_RECEIVABLE;
        // The effective date and its label are shown only for orders in Effective status.
        if (model.SO_ORDER_STATUS == (int)ConstantEnum.OrderStatus.Effective)
        {
            txteffectDT.Text = Method.FixToDateTime(model.SO_EFFECTDT).ToShortDateString();
            txteffectDT.Visible = true;
            lbleffectDT.Visible = true;
        }
        // Freight and commission are set only when stored; null leaves the amount boxes untouched.
        if (model.SO_FREIGHT != null)
        {
            txtFreight.Amount = Convert.ToDecimal(model.SO_FREIGHT);
        }
        if (model.SO_COMMISSION != null)
        {
            txtCommission.Amount = Convert.ToDecimal(model.SO_COMMISSION);
        }
        return true;
    }
    /// <summary>
    /// 绑定Grid
    /// </summary>
    private void InitGrid()
    {
        string orderno = OrderNo;
        //检测【政策折扣】是否启用
        DataTable dtProductInOrder = OBL.GetListProduct(orderno);
        int DiscountType = disbl.GetDiscountType() ;
        // A discount type of exactly 1 shows column 8; any other value, e.g. 0 or 2, shows column
        // 9 instead.
        if (DiscountType == 1)//政策折扣
        {
            gvorder.Columns[8].Visible = true;//人民币会员价格
            gvorder.Columns[9].Visible = false;//外币会员价格
        }
        else
        {
            gvorder.Columns[9].Visible = true;//外币会员价格
            gvorder.Columns[8].Visible = false;//人民币会员价格
        }
        gvorder.DataSource = dtProductInOrder;
        gvorder.DataBind();
        // Kept in Session so InitGridFromSession can rebind the lines later without another query.
        Session["OrderProduct"] = dtProductInOrder;
    }
    /// <summary>
    /// 绑定提交附件
    /// </summary>
    private void BindAttachments()
    {
        string orderno = OrderNo;
        List<ATTACHMENT> attModels = new List<ATTACHMENT>();
        List<ATTACHMENT> attachments = new List<ATTACHMENT>();
        // The first request always queries, because Page_Load cleared this entry; later binds
        // reuse the list held in ViewState, passing order number and 10 to GetModelList only on
        // that first query.
        if (ViewState["Attachments"] == null)
        {
            attModels = attBl.GetModelList(orderno, 10);

            ViewState["Attachments"] = attModels;
        }
        else
        {
            attModels = ViewState["Attachments"] as List<ATTACHMENT>;
        }
        if (attModels.Count > 0)
        {
            foreach (var item in attModels)
            {
                // Attachments flagged DELETE stay in the cached list but are left out of the grid.
                if (item.AT_STATUS != (int)ConstantEnum.AT_STATUS_FLAG.DELETE)
                {
                    attachments.Add(item);
                }
            }
        }

        gvAttachment.DataSource = attachments;
        gvAttachment.DataBind();

    }
    /// <summary>
    /// 绑定Grid从Session
    /// </summary>
    private void InitGridFromSession()
    {
        DataTable dt = (DataTable)Session["OrderProduct"];
        // Keeps rows whose LOAD_STATUS is not 2; rows are copied via ItemArray into a Clone of the
        // schema because a DataRow cannot be added to a second table.
        DataRow[] drs = dt.Select("LOAD_STATUS<>2");
        DataTable sourcedt = dt.Clone();
        foreach (DataRow dr in drs)
        {
            sourcedt.Rows.Add(dr.ItemArray);
        }
        gvorder.DataSource = sourcedt;
        gvorder.DataBind(); ;
        //加载订单产品列表，计算总金额
       txttotal.Text = FormatManager.FormatCurrency(Method.FixToDec(sourcedt.Compute("Sum(Total)", "").ToString()));
       txtReceivable.Amount = Method.FixToDec(sourcedt.Compute("Sum(Total)", ""));
    }
    /// <summary>
    /// 绑定商机的下拉列表
    /// </summary>
    /// <param name="dataSource"></param>
    /// <param name="value"></param>
    private void ddlOpporBind(DataTable dataSource,string value)
    {
        // First pass removes opportunities that already produced an order, except the order's own
        // SO_REF_NO. j advances only when a row is kept, and i shrinks on removal, because
        // removing shifts later rows down: with rows A (ordered) and B, A is removed at j=0, i
        // becomes 1 and B is checked next at index 0.
        if (dataSource != null && dataSource.Rows.Count > 0)
        {
            //排除产生过订单的商机
            int i = dataSource.Rows.Count;//table的行数
            for (int j = 0; j < i; )
            {
                string opp = dataSource.Rows[j]["SRF_KEY"].ToString();
                int op_status = Int32.Parse(dataSource.Rows[j]["SRF_STATUS"].ToString());
                // Asks whether this opportunity already has an order, passing an empty order
                // number.
                bool opp_hasOrder = OBL.GetRefhasOrder(opp, "" );//根据商机和订单编号判断该商机是否已经产生订单
                if (opp_hasOrder) //商机已经生成订单，则不能做出选择
                {
                    if (model == null || string.IsNullOrEmpty(model.SO_REF_NO))
                    {
                        dataSource.Rows.Remove(dataSource.Rows[j]);
                        i = i - 1;
                    }
                    else if (opp != model.SO_REF_NO)
                    {
                        dataSource.Rows.Remove(dataSource.Rows[j]);
                        i = i - 1;
                    }
                    else 
                    {
                        j = j + 1;
                    }
                }
                else
                {
                    j = j + 1;
                }
                
            }
        }
        // Second pass, with the same index handling, removes every opportunity whose status is not
        // Win, again sparing the order's own SO_REF_NO.
        if (dataSource != null && dataSource.Rows.Count > 0)
        {
            //排除非赢单的出机会
            int i = dataSource.Rows.Count;
            for (int j = 0; j < i; )
            {
                string opp = dataSource.Rows[j]["SRF_KEY"].ToString();
                int op_status = Int32.Parse( dataSource.Rows[j]["SRF_STATUS"].ToString());
                if (op_status != (int)ConstantEnum.SRFStatus.Win)
                {
                    if (model == null || string.IsNullOrEmpty(model.SO_REF_NO))
                    {
                        dataSource.Rows.Remove(dataSource.Rows[j]);
                        i = i - 1;
                    }
                    else if (opp != model.SO_REF_NO)
                    {
                        dataSource.Rows.Remove(dataSource.Rows[j]);
                        i = i - 1;
                    }
                    else 
                    {
                        j = j + 1;
                    }
                }
                else
                {
                    j = j + 1;
                }
            }
        }
        // With rows left the list is bound and preselected; with none, or a null table, the list
        // is cleared and hidden and the text box is shown instead.
        if (dataSource != null && dataSource.Rows.Count > 0)
        {
            ddlOppor.DataSource = dataSource;
            ddlOppor.DataTextField = "SRF_SUBJECT";
            ddlOppor.DataValueField = "SRF_KEY";
            ddlOppor.DataBind();
            ddlOpporValue(value);
            ddlOppor.Visible = true;
            txtOppor.Visible = false;
        }
        else
        {
            ddlOppor.Items.Clear();
            ddlOppor.Visible = false;
            txtOppor.Visible = true;
        }
    }  
    /// <summary>
    /// 绑定商机的下拉列表值
    /// </summary>
    /// <param name="value"></param>
    private void ddlOpporValue(string value)
    {
        // Marks each item whose value equals the given one; an empty value matches only an item
        // whose value is empty.
        foreach (ListItem item in ddlOppor.Items)
        {
            if (item.Value == value)
            {
                item.Selected = true;
            }
        }
    }
    /// <summary>
    /// 修改销售员-事件
    /// </summary>
    private void ChangeSales()
    {
        string custKey = CID.Value;
        string saler = ddlSales.SelectedValue;
        // Rebinding happens only when both a customer key and a salesperson are present; passing
        // "" means no opportunity is preselected.
        if (!string.IsNullOrEmpty(custKey) && !string.IsNullOrEmpty(saler))
        {
            OpportunityBL opBll = new OpportunityBL();
            DataTable dataSource = opBll.GetOpperBySales(custKey, saler);
            ddlOpporBind(dataSource, "");
        }
    }
    #endregion

    protected void gvorder_RowDataBound(object sender, GridViewRowEventArgs e) {
        // Header, footer and pager rows have none of these controls, so only data rows are wired.
        if (e.Row.RowType == DataControlRowType.DataRow) {
            ImageButton btnEdit = e.Row.FindControl("btnedit") as ImageButton;
            LinkButton btnView = e.Row.FindControl("btnview") as LinkButton;
            LinkButton btnSerial = e.Row.FindControl("btSerial") as LinkButton;
            HiddenField hfSodKey = e.Row.FindControl("hfSodKey") as HiddenField;
            HiddenField hfStatus = e.Row.FindControl("hfStatus") as HiddenField;
            // The product key is read from the text of cell 3 and, with the row index, goes into
            // the edit and view dialog URLs.
            string productKey = e.Row.Cells[3].Text.Trim();
            string rowIndex = e.Row.RowIndex.ToString();
            //编辑 
            if (btnEdit != null) {

                ShowModalDialog2(btnEdit, "SMENUFUNC_MENUTEXT_10003_7",
                   "SalesBehavior/OrderProduct.aspx?SearchType=single&&isUpdate=y&op=edit&rowindex=" + rowIndex + "&ProductKey="
                    + productKey, 370, 480, true);
            }
            //查看
            if (btnView != null)
                ShowModalDialog2(btnView, "SMENUFUNC_MENUTEXT_10003_7",
                    "SalesBehavior/OrderProduct.aspx?SearchType=single&&isUpdate=n&op=view&rowindex=" + rowIndex + "&ProductKey="
                    + productKey, 370, 480, true);
            if (btnSerial != null)
            {
                // The serial link opens the replace-record dialog with the line's key and the
                // URL-encoded order number only when the line status is "0"; any other status, or
                // a missing status field, disables it.
                if(hfStatus !=null && hfStatus.Value == "0")
                {
                    ShowModalDialog2(btnSerial,"SalesBehavior_ReplaceRecord","SalesBehavior/ShowChangeProduct.aspx?ProdKey="+hfSodKey.Value+"&OrderNo="+HttpUtility.UrlEncode(txtOrderNO.Text ?? string.Empty),520,402,true);
                }
                else
                {
                    btnSerial.Enabled = false;
                }
            }
        }
    }
}
