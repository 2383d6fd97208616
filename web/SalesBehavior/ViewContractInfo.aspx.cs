/*
 * Shows one contract read-only: its header data, the ordered products, payment terms, paid and
 * unpaid totals, and attachments. On first load Page_Load checks view rights and clears the
 * session payment-term table before loading anything. InitControls then loads the contract, its
 * order, products, paid totals and attachments. If the contract no longer exists, it shows a
 * message, closes the window and stops the rest of the setup. Payment terms are read into
 * Session["ContractPatItems"] with their deleted rows kept, and the grid shows only rows whose
 * LOAD_STATUS is not 2. Remittance and audit history open in modal dialogs keyed by the contract
 * number.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Lorrolio.CRMS.Entities.DataControl;
using Lorrolio.CRMS.BLL.SalesBehavior;
using Lorrolio.CRMS.Common;
using System.Data;
using Lorrolio.CRMS.Entities.SalesBehavior;
using ConstantEnum = Lorrolio.CRMS.Entities.ConstantEnum;
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.BLL.CRMSetting;
using Lorrolio.CRMS.BLL.FlowAudit;
using Lorrolio.CRMS.BLL.SystemSetting;
using Lorrolio.CRMS.Entities.SystemSetting;

public partial class SalesBehavior_ViewContractInfo : PageBase
{
    /// <summary>
    /// 合同编号
    /// </summary>
    private string _contractNo;


    /// <summary>
    /// 合同编号
    /// </summary>
    private string ContractNo
    {
        get
        {
            // Read from the "key" query value on first use and cached; an empty value is read
            // again on every access.
            if (string.IsNullOrEmpty(_contractNo))
            {
                _contractNo = Request.QueryString["key"];
            }
            return _contractNo;
        }
    }

    #region 操作员权限
    /// <summary>
    /// 操作员是否有执行操作的权限
    /// </summary>
    protected bool  ExecuteAuth
    {
        get
        {
            // Holds false until Page_Load stores the result of the view check; it lives in
            // ViewState, so it survives postbacks.
            if (ViewState["ExecuteAuth"] == null)
                return false;
            return (bool)ViewState["ExecuteAuth"];
        }
        set
        {
            ViewState["ExecuteAuth"] = value;
        }
    }
  
    #endregion


    /// <summary>
    /// Reads attachment rows for the contract and supplies the empty attachment table when
    /// ViewState holds none.
    /// </summary>
    AttachmentBl attBll = new AttachmentBl();

    AuditFlowBLL auditBll =new AuditFlowBLL();

    FlowBLL flowBll = new FlowBLL();
    #region 页面装载事件
    /// <summary>
    ///装载事件
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
	protected void Page_Load(object sender, EventArgs e)
	{
        if (!IsPostBack)
        {
            // 校验操作权限
            ExecuteAuth = Authorization.Validate(UserInfo.USER_ID,ConstantEnum.UserControl.ValidateContract, ConstantEnum.Operate.View);

            // 初始化页面之前，移除付款项目的session
            Session.Remove("ContractPatItems");
            Mullanguage();

            // When the contract is missing, InitControls has already asked the client to close the
            // window, so the remaining setup is skipped.
            if (!InitControls())
            {
                return;
            }
            CloseConfirm(btnClose, "COMMON_Button_Close", "", false);
            initPayItemGridView(ContractNo);
            hfLostWarnMsg.Value = GetMutillanguageForScript("SalesBehavior_InvalidConfirmMsg");
            // Both the image and the label of each history entry open the same dialog: remittances
            // with op=view, and audit records with the contract audit type.
            ShowModalDialog2(historyIMG, "SalesBehavior_RemitRecord", "SalesBehavior/ContractRemit.aspx?ContractNo=" + ContractNo + "&op=view", 520,402);
            ShowModalDialog2(historylbl, "SalesBehavior_RemitRecord", "SalesBehavior/ContractRemit.aspx?ContractNo=" + ContractNo + "&op=view", 520,402);
            ShowModalDialog2(imgHistory, "FlowAudit_AuditRecord", "FlowAudit/AuditRecord.aspx?no=" + ContractNo + "&type=" + (int)(AuditType.Contract), 620,400);
            ShowModalDialog2(lblHistory, "FlowAudit_AuditRecord", "FlowAudit/AuditRecord.aspx?no=" + ContractNo + "&type=" + (int)(AuditType.Contract), 620,400);
        }
	}
    #endregion

    #region 设置界面文字
    /// <summary>
    /// 设置界面文字
    /// </summary>
    private void Mullanguage()
    {
        //goods名称
        gvorderList.Columns[0].HeaderText = GetMutillanguage("SalesBehavior_ProductNO");//产品编号
        gvorderList.Columns[1].HeaderText = GetMutillanguage("SalesBehavior_ProductName");//产品名称
        gvorderList.Columns[2].HeaderText = GetMutillanguage("SystemSetting_ProductSize");//产品规格
        gvorderList.Columns[3].HeaderText = GetMutillanguage("SalesBehavior_Qty");//数量
        gvorderList.Columns[4].HeaderText = GetMutillanguage("SalesBehavior_UnitPrice");//单价
        // Columns 5 and 6 share the discount caption; FillContractProductInfomation shows only one
        // of them, depending on the discount type.
        gvorderList.Columns[5].HeaderText = GetMutillanguage("SalesBehavior_Discount");//折扣
        gvorderList.Columns[6].HeaderText = GetMutillanguage("SalesBehavior_Discount");//折扣额
        gvorderList.Columns[7].HeaderText = GetMutillanguage("SalesBehavior_NetPrice");//净价
        gvorderList.Columns[8].HeaderText = GetMutillanguage("SalesBehavior_TotalAmount");//金额


        // Unit price, net price and amount are shown in currency format, and quantity in quantity
        // format.
        FormatManager.SetBoundFieldDataFormatString_Currency(gvorderList.Columns[4], gvorderList.Columns[7], gvorderList.Columns[8]);
        FormatManager.SetBoundFieldDataFormatString_Qty(gvorderList.Columns[3]);

        //payitems名称
        gvPayterms.Columns[2].HeaderText = GetMutillanguage("SalesBehavior_Item");//项目
        gvPayterms.Columns[3].HeaderText = GetMutillanguage("SalesBehavior_Paypercent");//付款比例
        gvPayterms.Columns[4].HeaderText = GetMutillanguage("SalesBehavior_PayAcount");//付款额
        gvPayterms.Columns[5].HeaderText = GetMutillanguage("SalesBehavior_PayDate");
        gvPayterms.Columns[6].HeaderText = GetMutillanguage("SalesBehavior_PaidTitle");//已付款

        //合同附件
        gvContractAttachment.Columns[0].HeaderText = GetMutillanguage("COMMON_NO.");
        gvContractAttachment.Columns[1].HeaderText = GetMutillanguage("SalesBehavior_AttachmentName");

        UIHelper.BindCodesToDdl(drpInvoiceType, "InvoiceType_CD", true);
    }
    #endregion

    #region 初始化付款项目的控件
    /// <summary>
    /// 初始化付款项目的控件
    /// </summary>
    /// <param name="ContractNO"></param>
    private void initPayItemGridView(string ContractNO)
    {

        DataTable dt = new DataTable();
        ContractBL bll = new ContractBL();

        dt = bll.GetContractPayItemsList(ContractNO);

        //从数据表里选择出没有被删除的行
        DataRow[] userarray = dt.Select("LOAD_STATUS<>2");

        DataTable newTb = dt.Clone();

        foreach (DataRow r in userarray)
        {
            newTb.Rows.Add(r.ItemArray);
        }


        gvPayterms.DataSource = newTb;
        gvPayterms.DataBind();

        //将付款项目信息表数据放入session
        Session["ContractPatItems"] = dt;
    }


    /// <summary>
    /// 从session里把付款条款的信息初始化到gridview里
    /// </summary>
    private void InitPayItemsGridViewFormSession()
    {
        if (Session["ContractPatItems"] != null)
        {
            DataTable dt = (DataTable)Session["ContractPatItems"];

            // Rebuilds the grid from the session table, hiding deleted rows the same way
            // initPayItemGridView does.
            DataRow[] userarray = dt.Select("LOAD_STATUS<>2");
            DataTable newTb = dt.Clone();

            foreach (DataRow r in userarray)
            {
                newTb.Rows.Add(r.ItemArray);
            }


            gvPayterms.DataSource = newTb;
            gvPayterms.DataBind();
        }
    }
    #endregion

    #region 初始化信息
    /// <summary>
    /// 初始化页面控件信息
    /// </summary>
    private bool InitControls()
    {
        Contract c = new Contract();
        ContractBL bl = new ContractBL();
        orderBL orderBll = new orderBL();
        c = bl.GetModel(ContractNo);
        // Runs before the null check, so the hidden key is set even when the contract is missing.
        hfSrKey.Value = bl.GetSrfKeyByContractNo(ContractNo);
        if(c!=null)
        {
            lbleffectDT.Visible = true;
            txteffectDT.Visible = true;
            txteffectDT.Text = c.SC_EFFE_DT.ToShortDateString();
            txtcontractNo.Text = c.SC_NO;


            txtSignDate.Text = Method.FixToDateTime(c.SC_SIGNED_DT).ToShortDateString();
            txtsignor.Text = c.SC_SIGNED_EMP_NAME;
            Signorno.Value = c.SC_SIGNED_EMP_NO;
            orderData ordatr = orderBll.GetOrderModel(c.SC_ORDER_NO);
            if (ordatr != null)
            {
                txtCustName.Text = ordatr.SO_CUST_NAME;
                txtSales.Text = ordatr.SO_SALES_NAME;
            }

            CID.Value = c.SC_CUST_KEY;
            txtcontact.Text = c.SC_CONTACT;
            txtContractSubject.Text = c.SC_SUBJECT;
            txtcustadress.Text = c.SC_SIGNED_ADDR;
            txtorderno.Text = c.SC_ORDER_NO;
            FillContractProductInfomation(c.SC_ORDER_NO);
            //实际价格
            txtAmount.Text = FormatManager.FormatCurrency(Method.FixToDec(c.SC_TOTAL_AMT));
            if (ordatr != null)
            {
                txtAmount.Text = FormatManager.FormatCurrency(ordatr.SO_RECEIVABLE);
            }
            txtremark.Text = c.SC_REMARK;
            //发票类型
            if (c.SC_Invoice_Type !=null)
            {
                drpInvoiceType.SelectedValue = c.SC_Invoice_Type.Value.ToString();
            }
            //已付
            ShowPaidAmount(c.SC_NO);

            DataTable attachment = attBll.GetItems(c.SC_NO, (int)(ItemType.SCAttachment));
            if(attachment!=null)
            {
                // The attachment table is kept in ViewState so it is still available on postbacks
                // without a new read.
                Contract_DocItem = attachment;
                BindUpGvFiles();
            }
            return true;
        }
        else
        {
            DisplayClientMessageByLanKey("COMMON_Message_HasDelete");
            ExecuteClientFunction("CloseWindow()");

            return false;
        }

        
    }
    private void BindUpGvFiles()
    {
        // Attachments with AT_STATUS 2 are left out of the grid; the stored table still holds
        // them.
        DataRow[] liveRows = Contract_DocItem.Select("AT_STATUS<>2");

        DataTable ntable = Contract_DocItem.Clone();

        foreach (DataRow item in liveRows)
        {
            ntable.Rows.Add(item.ItemArray);
        }

        gvContractAttachment.DataSource = ntable;
        gvContractAttachment.DataBind();
    }
    /// <summary>
    /// 显示已付和未支付额度汇总
    /// </summary>
    /// <param name="scNo"></param>
    private void ShowPaidAmount(string scNo)
    {
        // The filter is a condition fragment starting with AND. Single quotes in the contract
        // number are doubled so the value stays inside the N'...' string literal, and null becomes
        // an empty number.
        string filterstr = " AND SCR_SC_NO=N'" + (scNo ?? string.Empty).Replace("'", "''") + "'";
        ContractRemitBL bl = new ContractRemitBL();
        DataTable dt = bl.GetList(filterstr);
        decimal paidAmount = 0;
        foreach (DataRow dr in dt.Rows)
        {
            paidAmount += Convert.ToDecimal(dr["SCR_REMIT_AMT"]);
        }
        decimal unpaidAmount = 0;
        //合同总额
        decimal totalAmount = (string.IsNullOrEmpty(this.txtAmount.Text.Trim())) ? 0 : Method.FixToDec(this.txtAmount.Text.Trim());
        // Unpaid never goes below zero. Example: total 1000 and paid 1200 give unpaid 0, while
        // paid 300 gives unpaid 700.
        if (paidAmount <= totalAmount)
        {
            unpaidAmount = totalAmount - paidAmount;
        }

        lbl1.Text = GetMutillanguageWithColon("SalesBehavior_Paid") + " " + FormatManager.FormatCurrency(paidAmount);
        lbl2.Text = GetMutillanguageWithColon("SalesBehavior_UnPaid") + " " + FormatManager.FormatCurrency(unpaidAmount);
    }


    /// <summary>
    /// 根据订单的关键字绑定并判断是否含有折扣，绑定他们的产品
    /// </summary>
    /// <param name="OrderNo">订单关键字</param>
    private void FillContractProductInfomation(string OrderNo)
    {

        OrderDetail m = new OrderDetail();
        DiscountBL dbll = new DiscountBL();
        orderBL bll = new orderBL();

        //判断订单是否含有折扣1:含有 0不含有 并判断
        int disCountType = dbll.GetDiscountType();
        // Discount type 1 shows the discount column at index 5; any other value shows the
        // discount-amount column at index 6 instead.
        if (disCountType == 1)
        {
            gvorderList.Columns[5].Visible = true;
            gvorderList.Columns[6].Visible = false;
        }
        else
        {
            gvorderList.Columns[6].Visible = true;
            gvorderList.Columns[5].Visible = false;

        }

        //获得订单的产品
        DataTable dt = bll.GetListProduct(OrderNo);
        gvorderList.DataSource = dt;
        gvorderList.DataBind();




    }
    #endregion

    #region 设置控件可用性
    /// <summary>
    /// 已经做完正式付款处理则不能再选中此付款条款进行正式付款处理
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void gvPayterms_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            HiddenField ckbKeys = (HiddenField)e.Row.FindControl("PayItemsKey");

            //付款通知项Key
            HiddenField hfPayItemsKey = (HiddenField)e.Row.FindControl("hfPayItemsKey");

            //是否付款
            LinkButton lbHasPay = e.Row.FindControl("lbHasPay") as LinkButton;

            //付款项对应的合同编号
            HiddenField hfScNo = (HiddenField)e.Row.FindControl("hfScNo");

            HiddenField hfStatus = e.Row.FindControl("hfStatus") as HiddenField;

            // The paid and remit links are always disabled in this view, whatever the row's state.
            lbHasPay.Enabled = false;

            LinkButton lnkRemit = e.Row.FindControl("lnkRemit") as LinkButton;

            lnkRemit.Enabled = false;

            ContractBL bll = new ContractBL();

            //已有付款记录的付款项不能再选中
            if (bll.IsHasPayItems(Method.FixToInt(hfPayItemsKey.Value)))
            {

                CheckBox chk = e.Row.FindControl("chkSelect") as CheckBox;
                if ((chk != null) && (hfStatus != null) && (hfStatus.Value == "0"))
                {
                    chk.Enabled = false;
                }
            }


        }
    }
    #endregion
    #region 附件
    private DataTable Contract_DocItem
    {
        get
        {
            // When ViewState holds no table, a new table comes from the attachment logic on every
            // access and is not stored.
            if (ViewState["Contract_DocItem"] != null)
                return ViewState["Contract_DocItem"] as DataTable;
            else
                return attBll.GetDocItemDataTable();
        }
        set
        {
            ViewState["Contract_DocItem"] = value;
        }
    }

    /// <summary>
    /// 附件行重绑事件
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void gvContractAttachment_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            LinkButton lbtdelete = e.Row.FindControl("lbtdelete") as LinkButton;
            if (lbtdelete != null)
            {
                // The confirm dialog's result is returned, so choosing Cancel stops the delete
                // postback.
                lbtdelete.Attributes["onclick"] = "return window.confirm('" + GetMutillanguageForScript("COMMON_Message_IsSureToDelete") + "');";
            }
        }
    }
    #endregion
}
