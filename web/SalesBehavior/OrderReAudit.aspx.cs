/*
 * Lets the current employee re-audit orders in their check list shown in a grid, from a dialog.
 * Page_Load binds the list on the first load and wires the reject button, which asks for
 * confirmation in the browser. On submit, btnReject_Click goes through the grid rows, checks each
 * ticked order against its current state, contract, opportunity and check-flow record, and then
 * records the re-audit through ReAuditCheckFlow. Any failed check shows a message, reloads the
 * grid and stops the loop, so rows handled before it stay saved. When every row passes, the dialog
 * closes and reports true to the opener.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.Data.OleDb;
using Lorrolio.CRMS.Common.Controls;
using Lorrolio.CRMS.BLL;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.Entities.SalesBehavior;
using Lorrolio.CRMS.BLL.SalesBehavior;
using Lorrolio.CRMS.Entities.CustomerResource;
using Lorrolio.CRMS.BLL.CustomerResource;

public class SalesBehavior_OrderReAudit : PageBase
{
    protected HtmlHead Head1;
    protected KYGridView gvorder;
    protected KYlabel KYlabel5;
    protected KYlabel KYlabel6;
    protected TextBox txtremark;
    protected KYButton btnAccept;
    protected KYButton btnReject;
    protected KYlabel MessageInfo;
    protected KYButton btnClose;
    protected HtmlForm form1;

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            Mullanguage();
            // Clears the hasSave flag each time the dialog opens.
            ViewState.Remove("hasSave");
            // ShowConfirm runs over gvorder in the browser with the confirmation and selection
            // messages, and cancels the postback when it returns false.
            btnReject.Attributes["onclick"] = "return ShowConfirm('gvorder','" + GetMutillanguageForScript("COMMON_Message_Approve_Confirm") + "','" + GetMutillanguageForScript("SalesBehavior_approve_Selected_Items") + "')";
            CloseConfirm(btnClose , "COMMON_Button_Cancel" ,"COMMON_Cancel_Message" ,true);
            initGrid(0);
        }
       
        // The handler is attached on every request, postbacks included, because event wiring done
        // in code does not persist between requests, and the click event would not fire without
        // it.
        btnReject.Click += new EventHandler(btnReject_Click);
    }

    /// <summary>
    /// 初始化表格中gvorder中的数据
    /// check_type:入口类型 0：sales菜单列表检视入口，1：检视按钮入口
    /// </summary>
    private void initGrid(int check_type)
    {
        OrderCheckFlowBL cfbl = new OrderCheckFlowBL();
        // Lists the check-flow entries for the signed-in employee; the status column is translated
        // from its language key before binding.
        DataTable dt = cfbl.GetCheckList(UserInfo.EMP_EMP_NO);
        GetMutillanguageDataTable(dt, "SO_ORDER_STATUS_lankey");
        gvorder.DataSource = dt;
        gvorder.DataBind();
        // With nothing to re-audit, the reject button is disabled and closing needs no
        // confirmation.
        if (dt.Rows.Count == 0)
        {
            CloseConfirm(btnClose, "COMMON_Button_Close", "", false);
            btnReject.Enabled = false;
        }
        else
        {
            CloseConfirm(btnClose, "COMMON_Button_Cancel", "COMMON_Cancel_Message",true);
        }
    }

    private void Mullanguage()
    {
        gvorder.Columns[1].HeaderText = GetMutillanguage("SalesBehavior_lblorderno");
        gvorder.Columns[2].HeaderText = GetMutillanguage("SalesBehavior_lblorderdate");
        gvorder.Columns[3].HeaderText = GetMutillanguage("SalesBehavior_lblCustName");
        gvorder.Columns[4].HeaderText = GetMutillanguage("SalesBehavior_OrderStatus");
        gvorder.Columns[5].HeaderText = GetMutillanguage("CustomerResource_Type");
        gvorder.Columns[6].HeaderText = GetMutillanguage("SalesBehavior_OrderCreator");
        gvorder.Columns[7].HeaderText = GetMutillanguage("SalesBehavior_Submitby");

    }
    protected void gvorder_RowDataBound(object sender, GridViewRowEventArgs e)
    {

        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            // Column 5 holds the check type as a code: "0" is shown as the audit label and "1" as
            // the approve label; any other text is left as it is.
            if (e.Row.Cells[5].Text == "0")
            {
                e.Row.Cells[5].Text = GetMutillanguage("SystemSetting_Audit");
            }
            else if (e.Row.Cells[5].Text == "1")
            {
                e.Row.Cells[5].Text = GetMutillanguage("SystemSetting_Approve");
            }
            LinkButton LinkOrderNo = (LinkButton)e.Row.FindControl("LinkOrderNo");
            Label lblCustKey = (Label)e.Row.FindControl("CustID");
            LinkButton lblCust = (LinkButton)e.Row.FindControl("Cust");
            Label lblRel = e.Row.FindControl("lblRel") as Label;

            // A ViewState value of "ShowAll", when present, decides the right ("1" means all
            // customers); otherwise the authorization check for reading the full list is used.
            bool hasAll = false;
            //获取是否具有所有客户的权限
            if (ViewState["ShowAll"] != null)
                hasAll = ViewState["ShowAll"].ToString() == "1";
            else
                hasAll = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.SOC_ALL_LIST, ConstantEnum.Operate.READ);

            // A row whose relation flag is "0" is not linked to the customer's details unless the
            // user may see all customers; its name is shown as plain text.
            if (lblRel.Text.Trim() == "0" && !hasAll)
            {
                lblCust.Enabled = false;
                lblCust.Text = HtmlEcodeToText(lblCust.Text);
            }
            else
            {
                ShowModalDialog2(lblCust, "CustomerResource_CustomerInfo", "CustomerResource/EditCustInfo.aspx?op=view&custkey=" + lblCustKey.Text.Trim(), 928, 712, true);
            }


            //弹出订单编辑界面
            ShowModalDialog2(LinkOrderNo, "SMENUFUNC_MENUTEXT_10003_7", "SalesBehavior/NewOrder.aspx?op=view&&key=" + LinkOrderNo.Text.ToString().Trim(), 900, 580, true);
        }
    }
    protected void LinkOrderNo_Click(object sender, EventArgs e)
    {
        initGrid(1);
    }

    private void btnReject_Click(object sender, EventArgs e)
    {
        OrderCheckFlow cf = new OrderCheckFlow();
        OrderCheckFlowBL bl = new OrderCheckFlowBL();

        orderBL bl_order = new orderBL();
        orderData order = new orderData();
        CheckBox cb = new CheckBox();

        OpportunityBL blop = new OpportunityBL();
        CustBLL custbl = new CustBLL();
        string order_no = "";
        string cf_key = "";
        // Every data row has its order loaded, ticked or not, so a deleted order in any row stops
        // the whole run.
        for (int i = 0; i < gvorder.Rows.Count; i++)
        {
            if (gvorder.Rows[i].RowType == DataControlRowType.DataRow)
            {
                cb = (CheckBox)gvorder.Rows[i].FindControl("ckbSelect");
                Label lblstatus = (Label)gvorder.Rows[i].FindControl("CF_CHECK_TYPE");
                string stype = lblstatus.Text.Trim();
                cf_key = ((Label)gvorder.Rows[i].FindControl("CF_KEY")).Text.Trim();

                order_no = ((LinkButton)gvorder.Rows[i].FindControl("LinkOrderNo")).Text.Trim();
                order = bl_order.GetOrderModel(order_no);
                string type = Request["type"].Trim();
                if (order == null)
                {
                    DisplayClientMessageByLanKey("COMMON_Message_HasDelete");
                    initGrid(Method.FixToInt(type));
                    return;
                }
                OpportunityData opData = blop.GetModel(order.SO_REF_NO);

                Lorrolio.CRMS.BLL.SystemSetting.SysslbBL sl = new Lorrolio.CRMS.BLL.SystemSetting.SysslbBL();

                if (cb != null && cb.Checked == true)
                {
                    //订单变为未提交的状态||ref. No的状态为关闭
                    if (bl_order.ExistContract(order_no) || opData.SRF_STATUS == 2 ||
                                                           order.SO_ORDER_STATUS.Equals((int) ConstantEnum.OrderStatus.CLOSED) ||
                                                           order.SO_ORDER_STATUS.Equals((int)ConstantEnum.OrderStatus.Rejected) ||
                                                           order.SO_ORDER_STATUS.Equals((int)ConstantEnum.OrderStatus.Pending))
                    {
                        DisplayClientMessageByLanKey("COMMON_Message_StateHasChanged");
                        initGrid(Method.FixToInt(type));
                        return;
                    }
                    cf = bl.GetFlowModel(cf_key);
                    if (cf == null)
                    {
                        DisplayClientMessageByLanKey("SalesBehavior_AuditHasDeleted");
                        initGrid(Method.FixToInt(type));
                        return;
                    }
                    // An invalidated order is refused when its customer and salesperson already
                    // have an opportunity with status 0.
                    if (order.SO_ORDER_STATUS.Equals((int)ConstantEnum.OrderStatus.INVALIDATED))
                    {
                        opData = blop.GetOppBySales(order.SO_CUST_KEY, order.SO_SALES_NO);
                            if (opData != null && opData.SRF_STATUS.Equals(0))
                            {
                                DisplayClientMessageByLanKey("SalesBehavior_RefferlExists");
                                initGrid(Method.FixToInt(type));
                                return;
                            }
                    }
                    // Rows handled earlier in this loop are already saved when a later row fails.
                    if (!ReAuditCheckFlow(cf_key.Trim()))
                    {
                        DisplayClientMessageByLanKey("COMMON_Message_Save_Faild");
                        initGrid(Method.FixToInt(type));
                        return;
                    }

                }
            }
        }

        ExecuteClientFunction("window.returnValue=true,window.close()");


    }

    /// <summary>
    /// 功能描述：再审核与一般的审核流程一样除了需要记入審文外不需要修改任何状体
    /// </summary>
    private bool ReAuditCheckFlow(string cfKey)
    {
        OrderCheckFlow cf = new OrderCheckFlow();
        cf = new OrderCheckFlowBL().GetFlowModel(cfKey);
        // Reloads the flow by key, then stamps the check time and remark, sets status 2 and the
        // re-audit flag before saving it through the business layer.
        cf.CF_CHECK_DT = System.DateTime.Now;
        cf.CF_CHECK_TEXT = txtremark.Text.Trim();
        cf.CF_STATUS_CD = 2;
        cf.CF_ReAuditFG = true;
        OrderCheckFlowBL bl = new OrderCheckFlowBL();
        return bl.ReAuditCheckFlow(cf);

    }
    protected void Cust_Click(object sender, EventArgs e)
    {
        initGrid(1);
    }
}
