/*
 * Lists one customer's orders, chosen by the custKey request value, in a paged grid and lets the
 * user view, create, edit or delete them. Page_Load sets up buttons and binds page 1 only when
 * custKey is present. Every rebind in BindGridView first writes pending audit results into order
 * rows. It then stores the update, delete and read-all permissions in ViewState so that
 * gvBusinessInfo_RowDataBound can read them for each row. Row binding decides from order status,
 * audit status and those flags whether each row's checkbox and edit button work. btnDelete_Click
 * removes each checked order's products, audit records, attachments and the order itself, then
 * rebinds from page 1.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Common.Controls;
using Lorrolio.CRMS.BLL.SalesBehavior;
using FlowAudit = Lorrolio.CRMS.BLL.FlowAudit;
using SystemSetting = Lorrolio.CRMS.BLL.SystemSetting;

/// <summary>
/// Description:订单功能页面
/// </summary>
public partial class SalesBehavior_MoreOrderList : PageBase
{
    #region 属性

    /// <summary>
    /// Shared by binding, row checks and deletion; UpdateOrderStatus creates its own separate
    /// instance instead.
    /// </summary>
    orderBL orderBl = new orderBL();
    #endregion

    #region 构造

    /// <summary>
    /// 页面加载
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Page_Load(object sender, EventArgs e)
    {
        // Setup runs only on the first request; on postbacks the buttons keep their state through
        // view state, and only the event handlers rebind the grid.
        if (!IsPostBack)
        {

            InitMuti();
            btnNew.Visible = Authorization.Validate(this.UserInfo.USER_ID, ConstantEnum.UserControl.ORDERMANAGEMENT, ConstantEnum.Operate.ADD);
            btnDelete.Visible = Authorization.Validate(this.UserInfo.USER_ID, ConstantEnum.UserControl.ORDERMANAGEMENT, ConstantEnum.Operate.DELETE);
            // The handler returns ShowConfirm's result, so that result decides whether the click
            // posts back to btnDelete_Click at all.
            btnDelete.Attributes["onclick"] = "return ShowConfirm('gvBusinessInfo','" + GetMutillanguageForScript("COMMON_Message_Delete_Confirm") + "','" + GetMutillanguageForScript("COMMON_Message_Delete_Warn") + "')";
            // custKey is concatenated as given, so when it is absent the new-order dialog gets an
            // empty custkey value.
            ShowModalDialog2(btnNew, "SMENUFUNC_MENUTEXT_10003_7", "SalesBehavior/NewOrder.aspx?op=new&custkey=" + Request["custKey"], 860, 695, true);
            // BindGridView calls ToString on Request["custKey"], so it may only run when that key
            // exists.
            if (Request["custKey"] != null)
            {
                BindGridView(1);
            }
        }
    }

    /// <summary>
    /// 更新订单状态
    /// </summary>
    private void UpdateOrderStatus()
    {
        orderBL orderBl = new orderBL();
        FlowAudit.AuditBLL auditBl = new FlowAudit.AuditBLL();
        // Every order from GetOrders is scanned, not just this customer's, on each rebind.
        DataTable dataList = orderBl.GetOrders();
        if (dataList != null && dataList.Rows.Count > 0)
        {
            string orderNo = "";
            string OrderAudit = "";
            string auditStatus = "";

            foreach (DataRow row in dataList.Rows)
            {
                orderNo = row["SO_ORDER_NO"].ToString();
                OrderAudit = row["SO_AUDIT_STATUS"].ToString();
                auditStatus = row["AU_STAT_CD"].ToString();
                // Rows missing either status are skipped. Only orders still marked in audit get
                // the flow's AU_STAT_CD written back through SetOrderAuditStatus; orders with any
                // other SO_AUDIT_STATUS are left unchanged.
                if (!string.IsNullOrEmpty(OrderAudit) && !string.IsNullOrEmpty(auditStatus))
                {
                    int orderAudit = Method.FixToInt(OrderAudit);
                    //0:草稿 1:审核成功 2: 审核中 3: 审核失败 4: 挂起
                    if (orderAudit == (int)CustomerEnum.CustomerAuditStatus.审核中)
                    {
                        auditBl.SetOrderAuditStatus(orderNo, Method.FixToInt(auditStatus));
                    }
                }
            }
        }
    }

    /// <summary>
    /// 多语处理
    /// </summary>
    private void InitMuti()
    {
        // Indexes 2 to 4 follow the column order in the grid markup, so reordering the columns
        // there changes which header gets which text.
        gvBusinessInfo.Columns[2].HeaderText = GetMutillanguage("SalesBehavior_lblorderno");
        gvBusinessInfo.Columns[3].HeaderText = GetMutillanguage("SalesBehavior_lblorderdate");
        gvBusinessInfo.Columns[4].HeaderText = GetMutillanguage("SalesBehavior_OrderStatus");
    }

    #endregion

    #region 查询
    /// <summary>
    /// 查询数据
    /// </summary>
    /// <param name="pageIndex"></param>
    private void BindGridView(int pageIndex)
    {
        // 更新订单状态
        UpdateOrderStatus();

        //权限查询
        ViewState["UpdateAuth"] = Authorization.Validate(this.UserInfo.USER_ID, ConstantEnum.UserControl.ORDERMANAGEMENT, ConstantEnum.Operate.UPDATE) ? "1" : "0";
        // Stored as "1"/"0" strings because RowDataBound compares them that way, and they must be
        // set before DataBind below raises that event.
        ViewState["DelAuth"] = Authorization.Validate(this.UserInfo.USER_ID, ConstantEnum.UserControl.ORDERMANAGEMENT, ConstantEnum.Operate.DELETE) ? "1" : "0";
        ViewState["ShowAll"] = Authorization.Validate(this.UserInfo.USER_ID, ConstantEnum.UserControl.ORDERMANAGEMENT, ConstantEnum.Operate.READALL) ? "1" : "0";

        DataTable DT = new DataTable();
        orderData orderDt = new orderData();
        orderDt.PageIndex = pageIndex;
        orderDt.PageSize = DefaultPageSize;
        // Restricts the list to the requested customer; the key passes through FilterSql before it
        // is placed inside the quoted literal.
        orderDt.where = " WHERE SO_CUST_KEY ='" + FilterSql(Request["custKey"].ToString()) + "'";
        // orderDt is passed by ref, and its RecordCount is read back after the call to size the
        // pager.
        DT = orderBl.GetList(ref orderDt, "", this.UserInfo.EMP_EMP_NO);
        //多语处理
        GetMutillanguageDataTable(DT, new string[] { "OrderStatus_lanKey" });
        // 绑定数据
        gvBusinessInfo.DataSource = DT;
        // DataBind raises gvBusinessInfo_RowDataBound once per row, which reads the ViewState
        // flags set above.
        gvBusinessInfo.DataBind();


        //分页数据
        pager.PageSize = DefaultPageSize;
        pager.CurrentPageIndex = pageIndex;
        // RecordCount is assigned before CustomInfoText is built, so the PageCount passed to the
        // format string reflects the new total.
        pager.RecordCount = orderDt.RecordCount;
        pager.CustomInfoText = string.Format(GetMutillanguage("COMMON_GridView_Paging_Text"),
                         pager.RecordCount, pager.PageCount);
        // Computed from the freshly bound rows' ckbSelect checkboxes, so it has to follow
        // DataBind.
        btnDelete.Enabled = UIHelper.CtrlDeleteBtnEnable(gvBusinessInfo, "ckbSelect");
    }

    #endregion

    #region 单元格事件

    /// <summary>
    /// DataRow行设置
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>

    protected void gvBusinessInfo_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            // rmdType becomes "1" only when the query value, after trimming, is 19 or 20, and it
            // is forwarded only to the edit dialog's URL.
            string rmdType = "0";
            if (Request["rmdType"] != null)
            {
                if (Request["rmdType"].Trim() == "19" || Request["rmdType"].Trim() == "20")
                {
                    rmdType = "1";
                }
            }
            //业务链接
            KYImageButton btnEdit = (KYImageButton)e.Row.FindControl("KYImageButton1");
            Label lblOrderStatus = (Label)e.Row.FindControl("ORDERSTATUS");
            Label lblSRStatus = (Label)e.Row.FindControl("lblSRStatus");
            CheckBox ckbSelect = (CheckBox)e.Row.FindControl("ckbSelect");
            LinkButton lbtnOrderNo = e.Row.FindControl("lbtnOrderNo") as LinkButton;
            Label lblAuditStatus = e.Row.FindControl("lblAuditStatus") as Label;
            Image imgRmk = e.Row.FindControl("imgRmk") as Image;

            // These lookups assume BindGridView set all three flags; binding the grid any other
            // way would meet null entries here.
            bool updateAuth = ViewState["UpdateAuth"].ToString() == "1";
            bool delAuth = ViewState["DelAuth"].ToString() == "1";
            bool showAll = ViewState["ShowAll"].ToString() == "1";

            string tlOrderStatus = lblOrderStatus.Text.Trim();
            string tlAuditStatus = lblAuditStatus.Text.Trim();
            // The reminder icon appears only when LessThanRemind holds and the row's order has
            // products; both are business-layer calls made for every data row.
            if (orderBl.LessThanRemind() && orderBl.HasProduct(lbtnOrderNo.Text))
            {
                imgRmk.Visible = true;
            }
            #region  删除CheckBox
            //订单状态判断
            //判断删除CheckBox是否Enable
            if (!delAuth)
            {
                ckbSelect.Enabled = false;
            }
            else
            {
                // With delete permission, the checkbox stays disabled for orders in the 有效 or 失效
                // status and for orders under audit. It is enabled only when none of these
                // applies.
                if (tlOrderStatus == ((int)orderEnum.SoOrderStatus.有效).ToString() || tlOrderStatus == ((int)orderEnum.SoOrderStatus.失效).ToString())
                {
                    ckbSelect.Enabled = false;
                }
                else if (tlAuditStatus == ((int)CustomerEnum.CustomerAuditStatus.审核中).ToString())
                {
                    ckbSelect.Enabled = false;
                }
                else
                {
                    ckbSelect.Enabled = true;
                }
            }
            #endregion
            #region 编辑linkButton
            //判断编辑LinkButton是否Enable
            if (!updateAuth || lblSRStatus.Text != "0")
            {
                // Without update permission, or when lblSRStatus is anything but "0", the button
                // is disabled and gets the greyed image. Order status is then not looked at.
                btnEdit.Enabled = false;
                btnEdit.ImageUrl = "../images/disedit.png";
            }
            else
            {
                // Order status 1, 8 or 9 always blocks editing. For any other status, audit status
                // 1 or 2 blocks it, and any remaining value wires up the edit dialog.
                switch (tlOrderStatus)
                {
                    case "1":
                        //订单状态为有效 失效  编辑按钮不可用
                        btnEdit.Enabled = false;
                        btnEdit.ImageUrl = "../images/disedit.png";
                        break;
                    case "8":
                        //订单状态为有效 失效  编辑按钮不可用
                        btnEdit.Enabled = false;
                        btnEdit.ImageUrl = "../images/disedit.png";
                        break;
                    case "9":
                        //订单状态为 流产  编辑按钮不可用
                        btnEdit.Enabled = false;
                        btnEdit.ImageUrl = "../images/disedit.png";
                        break;
                    default:
                        switch (tlAuditStatus)
                        {
                            case "1":
                                //订单审核状为 审核成功  编辑按钮不可用
                                btnEdit.Enabled = false;
                                btnEdit.ImageUrl = "../images/disedit.png";
                                break;
                            case "2":
                                //订单审核状为 审核中  编辑按钮不可用
                                btnEdit.Enabled = false;
                                btnEdit.ImageUrl = "../images/disedit.png";
                                break;
                            default:
                                // Only this branch attaches a dialog, so a disabled button opens
                                // nothing. The URL carries the current status, order number,
                                // rmdType and custKey.
                                ShowModalDialog2(btnEdit, "SMENUFUNC_MENUTEXT_10003_7", "SalesBehavior/NewOrder.aspx?op=edit" + "&status=" + lblOrderStatus.Text.Trim() + "&key=" + lbtnOrderNo.Text.ToString().Trim() + "" + "&rmdType=" + rmdType + "&custkey=" + Request["custKey"].ToString(), 860, 695, true);
                                break;
                        }
                        break;
                }
            }
            #endregion
            #region 单据链接
            //单据编号链接设置
            if (lbtnOrderNo != null)
            {
                // The view link is wired for every row whatever the permissions or statuses.
                ShowModalDialog2(lbtnOrderNo, "SMENUFUNC_MENUTEXT_10003_7", "SalesBehavior/NewOrder.aspx?op=view&key=" + lbtnOrderNo.Text.Trim(), 860, 695, true);
            }
            #endregion
        }
    }

    protected void pager_PageChanged(object src, ValraLix.PageChangedEventArgs e)
    {
        pager.CurrentPageIndex = e.NewPageIndex;
        // Each page change reruns UpdateOrderStatus and the permission checks before binding.
        BindGridView(pager.CurrentPageIndex);
    }

    /// <summary>
    /// 客户名称链接点击
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void lbtnCustomerName_Click(object sender, EventArgs e)
    {
        // Marks the dialog's return value true so its opener knows the data changed, then reloads
        // page 1.
        ExecuteClientFunction("window.returnValue = true;");
        BindGridView(1);
    }

    /// <summary>
    /// 删除订单
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnDelete_Click(object sender, EventArgs e)
    {
        //找到选中的checkbox
        for (int i = 0; i < gvBusinessInfo.Rows.Count; i++)
        {
            GridViewRow row = gvBusinessInfo.Rows[i];
            LinkButton lbtnOrderNo = (LinkButton)row.FindControl("lbtnOrderNo");
            CheckBox ckbSelect = (CheckBox)row.FindControl("ckbSelect");
            ContractBL contractBl = new ContractBL();

            if (ckbSelect != null && ckbSelect.Checked)
            {
                // A failed check ends the whole loop, so later checked rows stay undeleted while
                // earlier ones are already gone.
                if (!CheckStatus(lbtnOrderNo.Text.Trim()))
                {
                    break;
                }
                //检验订单下是否有合同单
                if (CheckHasContract(lbtnOrderNo.Text.Trim()))
                {
                    // An order that has a contract is reported and also stops the loop; no part of
                    // that order is deleted.
                    DisplayClientMessageByLanKey("SalesBehavior_OrderCannotBeDelete");
                    break;
                }

                //删除订单下的所有产品
                orderBl.DelOrderProduct(lbtnOrderNo.Text.Trim());

                //删除审核流程记录
                new FlowAudit.AuditFlowBLL().DeleteAudit(lbtnOrderNo.Text.Trim(), (int)ConstantEnum.AuditRelateType.ORDER);

                //删除订单下的所有附件
                DelAttachments(lbtnOrderNo.Text.Trim());

                //删除订单
                orderBl.DelOrder(lbtnOrderNo.Text.Trim());

                // Set for every deleted order; it only signals the opener that something changed.
                ExecuteClientFunction("window.returnValue = true;");

                //写入日志(订单)
                WriteBusinessLog(ConstantEnum.LogClass.订单删除, lbtnOrderNo.Text.Trim(), ConstantEnum.LogEditType.Delete);
            }
        }

        // Runs even when the loop stopped early, so rows deleted before the stop disappear from
        // the grid.
        BindGridView(1);
    }

    /// <summary>
    /// 验证该订单状态是否被修改
    /// </summary>
    /// <param name="orderNo"></param>
    /// <returns></returns>
    private bool CheckStatus(string orderNo)
    {
        orderData ModelOrder = new orderData();
        ModelOrder = orderBl.GetOrderModel(orderNo);
        if (ModelOrder != null)
        {
            // An order with SO_ORDER_STATUS 8 is refused with a warning. An order that cannot be
            // found also returns false, but without a message.
            if (ModelOrder.SO_ORDER_STATUS == 8)
            {
                DisplayClientMessageByLanKey("COMMON_Message_StateChangedWarn");
                return false;
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// 检验该订单是否存在合同单
    /// </summary>
    /// <param name="orderNo"></param>
    /// <returns></returns>
    private bool CheckHasContract(string orderNo)
    {
        // True blocks deletion in btnDelete_Click before any products, audits or files are
        // touched.
        return orderBl.ExistContractWithOrderNo(orderNo);
    }

    /// <summary>
    /// 删除附件
    /// </summary>
    /// <param name="OrderNo"></param>
    private void DelAttachments(string OrderNo)
    {
        try
        {
            //删除附件
            SystemSetting.AttachmentBl attBll = new SystemSetting.AttachmentBl();
            // The rows are read before DeleteRel removes them, because the file paths come from
            // their AT_FILE_URL values.
            DataTable attTable = attBll.GetItems(OrderNo, 30070);

            //删除数据
            attBll.DeleteRel(OrderNo, 30070);

            string mapPath = "";
            if (attTable.Rows.Count > 0)
            {
                for (int i = 0; i < attTable.Rows.Count; i++)
                {
                    mapPath = UploadMapPath + "/" + attTable.Rows[i]["AT_FILE_URL"].ToString();
                    // Files missing on disk are skipped. Any exception here, including from
                    // GetItems or DeleteRel, is logged and swallowed, so btnDelete_Click still
                    // goes on to delete the order.
                    if (System.IO.File.Exists(mapPath))
                    {
                        System.IO.File.Delete(mapPath);
                    }
                }
            }
        }
        catch (Exception ex)
        {
            WriteExceptionLog(ex);
        }

    }
    /// <summary>
    /// Runs after the edit dialog posts back; flags the change and reloads page 1.
    /// </summary>
    protected void KYImageButton1_Click(object sender, ImageClickEventArgs e)
    {
        ExecuteClientFunction("window.returnValue = true;");
        BindGridView(1);
    }
    /// <summary>
    /// Same refresh after the new-order dialog: sets the return value and rebinds from page 1.
    /// </summary>
    protected void btnNew_Click(object sender, EventArgs e)
    {
        ExecuteClientFunction("window.returnValue = true;");
        BindGridView(1);
    }
    #endregion



}
