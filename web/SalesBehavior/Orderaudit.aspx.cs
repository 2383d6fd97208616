/*
 * Lets the signed-in employee approve or reject pending sales orders in an order check flow. It
 * works in one of two modes, picked by the "type" query value: "0" or anything else. Page_Load
 * binds the order grid through initGrid and the approver drop-down through initApproverDDL.
 * btnSave_Click and btnReject_Click walk the grid rows, recheck each order's stored state, then
 * update the flow record and order status for the checked rows. Approving with an approver chosen
 * adds a new flow record through Submit, which may email that approver a template filled by
 * GetMailInfo. A client callback returns approver lists as a pipe-delimited string.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Common.Controls;
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.Entities.SalesBehavior;
using Lorrolio.CRMS.Entities.CustomerResource;
using Lorrolio.CRMS.BLL.SalesBehavior;
using Lorrolio.CRMS.BLL.CustomerResource;

using Lorrolio.CRMS.BLL;
using Lorrolio.CRMS.BLL.SystemSetting;
using Lorrolio.CRMS.Entities.SystemSetting;
/// <summary>
/// Description：订单审核->临时订单审核
/// </summary>
public partial class SalesBehavior_Orderaudit : PageBase, System.Web.UI.ICallbackEventHandler
{

    #region 页面加载

    /// <summary>
    /// 页面加载
    /// </summary>
    /// <param name="sender">发送者</param>
    /// <param name="e">参数</param>
    protected void Page_Load(object sender, EventArgs e)
    {
        // Setup runs only on the first request; on postbacks the controls keep their bound items
        // and values through view state.
        if (!IsPostBack)
        {
            Mullanguage();
            // Removing "hasSave" resets the flag that btnSave_Click checks first, so a freshly
            // opened page starts with that guard open.
            ViewState.Remove("hasSave");

            ShowModalDialog2(btnCustSearch, "COMMON_LABEL_CUST_SELECT", "CustomerResource/SelectCustomer.aspx?SearchType=single", 863, 660, true);
            // Both buttons ask for confirmation in the browser over the 'gvorder' grid, using text
            // from language keys. A false return from ShowConfirm cancels the postback.
            btnSave.Attributes["onclick"] = "return ShowConfirm('gvorder','" + GetMutillanguageForScript("COMMON_Message_Approve_Confirm") + "','" + GetMutillanguageForScript("SalesBehavior_approve_Selected_Items") + "')";
            btnReject.Attributes["onclick"] = "return ShowConfirm('gvorder','" + GetMutillanguageForScript("COMMON_Message_Approve_Confirm") + "','" + GetMutillanguageForScript("SalesBehavior_approve_Selected_Items") + "')";


            // btnSave_Click stores the selected index of this radio list directly as
            // CF_CHECK_TYPE, so the order of the code table's items matters.
            UIHelper.BindCodesToRbl(RedioNextType, "CDE_ORDER_CHECK_FLAG");
            AutoCompleteAsyn.SetAttribute(txtcust, "''", "''", "", "GetCustName", "", "");
            RedioNextType.SelectedIndex = 0;

            CloseConfirm(btnClose, "COMMON_Button_Cancel", "COMMON_Cancel_Message", true);

            // The page needs a "type" value in the request; without it Request["type"] is null and
            // Trim throws.
            string check_type = Request["type"].Trim();
            SysslbBL syslbBL = new SysslbBL();
            // In mode "0" both radio choices stay open unless the setting says orders need no
            // approval, which disables the second choice. The grid loads check type 0 and
            // approvers for function 6.
            if (check_type == "0")
            {
                if (!syslbBL.OrderNeedApprove())
                {
                    RedioNextType.Items[1].Enabled = false;
                }

                initGrid(0);
                initApproverDDL(6);
            }
            else
            {
                // In the other mode the grid loads check type 1 and approvers for function 7, and
                // the first radio choice is disabled with the second preselected, so only that
                // path can be taken.
                initGrid(1);
                initApproverDDL(7);
                RedioNextType.Items[0].Enabled = false;
                RedioNextType.SelectedIndex = 1;
            }

        }

        // The handler is attached on every request, postbacks included, because ASP.NET raises the
        // click event only if it is wired before postback events are processed.
        btnReject.Click += new EventHandler(btnReject_Click);
    }

    /// <summary>
    /// Rejects the checked rows. Every data row, checked or not, is first reloaded and validated.
    /// The first row that fails shows a message, rebinds the grid and returns, so checked rows
    /// earlier in the grid have already been rejected by then.
    /// </summary>
    private void btnReject_Click(object sender, EventArgs e)
    {
        OrderCheckFlow model = new OrderCheckFlow();
        OrderCheckFlowBL flow_blo = new OrderCheckFlowBL();
        orderBL order_blo = new orderBL();
        orderData order_date = new orderData();
        CheckBox ckb;
        OpportunityBL opp_blo = new OpportunityBL();
        CustBLL cust_blo = new CustBLL();
        string hidcheck_type = "";
        string orderno = "";
        string hidkey = "";
        foreach (GridViewRow _gvthis in gvorder.Rows)
        {
            if (_gvthis.RowType == DataControlRowType.DataRow)
            {
                ckb = (System.Web.UI.WebControls.CheckBox)_gvthis.FindControl("ckbSelect");
                //审核类型
                hidcheck_type = ((System.Web.UI.WebControls.Label)_gvthis.FindControl("CF_CHECK_TYPE")).Text.Trim();
                //CF_KEY_值
                hidkey = ((System.Web.UI.WebControls.Label)_gvthis.FindControl("CF_KEY")).Text.Trim();
                //关联的订单号
                orderno = ((System.Web.UI.WebControls.LinkButton)_gvthis.FindControl("LinkOrderNo")).Text.Trim();
                // The order is looked up by the number shown in the row's order link, the same
                // text gvorder_RowDataBound uses to build the view link.
                order_date = order_blo.GetOrderModel(orderno);
                string check_type = Request["type"].Trim();
                if (order_date == null)
                {
                    DisplayClientMessageByLanKey("COMMON_Message_HasDelete");
                    initGrid(Method.FixToInt(check_type));
                    return;
                }

                OpportunityData op_blo = opp_blo.GetModel(order_date.SO_REF_NO);
                // In mode "0" the order must still be in status 2 and in the other mode in status
                // 5. In both modes the linked opportunity's SRF_STATUS must be 0. Example: mode
                // "0", status 2, SRF_STATUS 3 fails the first test, but the right side of the
                // second test is true, so the state-changed message appears.
                if (check_type == "0" && (order_date.SO_ORDER_STATUS != 2))
                {
                    DisplayClientMessageByLanKey("COMMON_Message_StateHasChanged");

                    initGrid(Method.FixToInt(check_type));
                    return;
                }
                else if ((check_type == "1" && order_date.SO_ORDER_STATUS != 5) || op_blo.SRF_STATUS != 0)
                {
                    DisplayClientMessageByLanKey("COMMON_Message_StateHasChanged");

                    initGrid(Method.FixToInt(check_type));
                    return;
                }
                SysslbBL syslbBL = new SysslbBL();

                if (ckb != null && ckb.Checked)
                {
                    // The row's own check type picks the new order status: "0" gives 3 and any
                    // other value gives 6.
                    if (hidcheck_type == "0")
                    {
                        order_blo.ChangeOrderStatus(orderno, 3);
                    }
                    else
                    {
                        order_blo.ChangeOrderStatus(orderno, 6);
                    }
                    // One model object serves every row, so every rejected flow record gets the
                    // same remark text.
                    model.CF_CHECK_TEXT = txtremark.Text.Trim();
                    // The flow record named by the row's CF_KEY is set to status 2 and carries the
                    // remark.
                    flow_blo.ChangeFlowStatus(hidkey.Trim(), 2, model);
                }                
            }
        }

        // With "rmdType" in the query the page stays open and rebinds the grid. Otherwise it
        // closes itself and sets returnValue to true for the window that opened it.
        if (Request.QueryString["rmdType"] != null)
        {
            if (Request["type"].Trim() == "0")
            {
                initGrid(0);
            }
            else
            {
                initGrid(1);
            }
        }
        else
        {
            ExecuteClientFunction("window.returnValue=true,window.close()");
        }
    }

    /// <summary>
    /// 下拉框显示的人员
    /// </summary>
    /// <param name="AuthorIndex"></param>
    private void initApproverDDL(int AuthorIndex)
    {
        // Loads the employees who hold approval function AuthorIndex: 6 for initial review and 7
        // for emergency review, following GetDataSource's description.
        EmployeeBL empBLL = new EmployeeBL();
        DataTable source_table = empBLL.GetListForApproveOrder(AuthorIndex, ConstantEnum.UserControl.ORDER_CHECKER_QUERY);

        ddlApproved.DataSource = source_table;

        ddlApproved.DataTextField = "EMP_NAME";
        ddlApproved.DataValueField = "EMP_EMP_NO";

        ddlApproved.DataBind();
        // The blank item at index 0 stands for "no approver". btnSave_Click treats an empty posted
        // value as a final approval with no further step.
        ddlApproved.Items.Insert(0, new ListItem("", ""));

        SysslbBL syslbBL = new SysslbBL();
        // When orders need approval in mode "0", the blank item is removed so an approver must be
        // chosen; GetDataSource applies the same rule to callback lists.
        if (syslbBL.OrderNeedApprove() && Request["type"].Trim() == "0")
        {
            ddlApproved.Items.RemoveAt(0);
        }
    }

    /// <summary>
    /// 初始化表格
    /// </summary>
    private void initGrid(int check_type)
    {
        string where_str = "";
        // On the first load from a reminder link, the footer is hidden and the search boxes are
        // ignored. The filter becomes an existence test on SETREMID for function id 7 in mode "0",
        // or 8 otherwise. Postbacks use Conditions() instead.
        if (Request.QueryString["rmdType"] != null && !IsPostBack)
        {
            dialogFooter.Visible = false;
            //只显示待审核的资料
            int functionId = 0;
            if (Request["type"].Trim() == "0")
            {
                functionId = 7;
            }
            else
            {
                functionId = 8;
            }
            // The exists clause is not correlated with the listed rows, so it keeps every row or
            // none, depending on whether SETREMID has a row with that SR_ID and SR_FG=1.
            where_str = " AND  exists(select 1 from SETREMID where SR_ID=" + functionId + " and  SR_FG=1) ";
        }
        else
        {
            where_str = Conditions();
        }
        OrderCheckFlowBL flow_blo = new OrderCheckFlowBL();
        // Rows are limited to the given check type and the current employee's number, and the
        // where fragment is then appended.
        DataTable dt = flow_blo.GetCheckList(check_type, UserInfo.EMP_EMP_NO, where_str);
        // Replaces the language keys in the SO_ORDER_STATUS_lankey column with text before
        // binding.
        GetMutillanguageDataTable(dt, "SO_ORDER_STATUS_lankey");
        gvorder.DataSource = dt;
        gvorder.DataBind();
        // An empty grid turns the close button into a plain close with no cancel prompt and
        // disables all action buttons. A non-empty grid restores the prompt and enables them.
        if (dt.Rows.Count == 0)
        {
            CloseConfirm(btnClose, "COMMON_Button_Close", "", false);
            btnSave.Enabled = false;
            btnReject.Enabled = false;
            btnAccept.Enabled = false;
        }
        else
        {
            CloseConfirm(btnClose, "COMMON_Button_Cancel", "COMMON_Cancel_Message", true);
            btnSave.Enabled = true;
            btnReject.Enabled = true;
            btnAccept.Enabled = true;
        }
    }

    /// <summary>
    /// 查询条件整理
    /// </summary>
    /// <returns>条件</returns>
    private string Conditions()
    {
        // Starts with " and 1=1 " so each optional filter can simply append its own " and ..."
        // clause; the caller appends the result to its query.
        string where_str = " and 1=1 ";
        if (txtorderno.Text.Trim() != "")
        {
            // Matches order numbers and customer names partly with LIKE, after passing the typed
            // text through Method.FilterSql.
            where_str = where_str + " and CF_RLATION_KEY like N'%" + Method.FilterSql(txtorderno.Text.Trim()) + "%'";
        }
        if (txtcust.Text.Trim() != "")
        {
            where_str = where_str + " and b.SO_CUST_NAME like N'%" + Method.FilterSql(txtcust.Text.Trim()) + "%' ";
        }
        if (txtSubmitStart.Text.Trim() != "")
        {
            // The start date is inclusive. The end date gets one day added and is compared with
            // "<", so an end date D admits orders at any time on D. Both dates are formatted with
            // the server culture's short date pattern.
            where_str = where_str + " and b.SO_ORDER_DT>='" + Method.FixToDateTime(txtSubmitStart.Text.Trim()).ToShortDateString() + "'";
        }
        if (txtSubmitend.Text.Trim() != "")
        {
            where_str = where_str + " and b.SO_ORDER_DT<'" + Method.FixToDateTime(txtSubmitend.Text.Trim()).AddDays(1).ToShortDateString() + "'";
        }
        return where_str;
    }

    /// <summary>
    /// Sets header text for columns 1 to 6 by index, so these positions must follow gvorder's
    /// column order in the markup.
    /// </summary>
    private void Mullanguage()
    {
        gvorder.Columns[1].HeaderText = GetMutillanguage("SalesBehavior_lblorderno");
        gvorder.Columns[2].HeaderText = GetMutillanguage("SalesBehavior_lblorderdate");
        gvorder.Columns[3].HeaderText = GetMutillanguage("SalesBehavior_lblCustName");
        gvorder.Columns[4].HeaderText = GetMutillanguage("SalesBehavior_OrderStatus");
        gvorder.Columns[5].HeaderText = GetMutillanguage("SalesBehavior_OrderCreator");
        gvorder.Columns[6].HeaderText = GetMutillanguage("SalesBehavior_Submitby");

    }
    /// <summary>
    /// As a postback, the rebind takes its filter from Conditions(), that is from the search boxes.
    /// </summary>
    protected void btSearch_Click(object sender, EventArgs e)
    {
        string check_type = Request["type"].Trim();
        if (check_type == "0")
        {
            initGrid(0);
        }
        else
        {
            initGrid(1);
        }
    }

    #endregion
   /// <summary>
    /// 审核按钮
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        // Leaves the handler at once when view state marks the page as already saved.
        if (ViewState["hasSave"] != null && ViewState["hasSave"].ToString() == "1")
        {
            return;
        }
        OrderCheckFlow model = new OrderCheckFlow();
        OrderCheckFlowBL flow_blo = new OrderCheckFlowBL();
        orderBL order_blo = new orderBL();
        orderData order_date = new orderData();
        CheckBox ckb;
        OpportunityBL opp_blo = new OpportunityBL();
        CustBLL cust_blo = new CustBLL();
        string hidcheck_type = "";
        string orderno = "";
        string hidkey = "";

        #region 处理数据
        // Validates every data row the same way btnReject_Click does. The first invalid row aborts
        // the loop, and checked rows before it have already been approved.
        foreach (GridViewRow _gvthis in gvorder.Rows)
        {
            if (_gvthis.RowType == DataControlRowType.DataRow)
            {

                ckb = (System.Web.UI.WebControls.CheckBox)_gvthis.FindControl("ckbSelect");
                //审核类型
                hidcheck_type = ((System.Web.UI.WebControls.Label)_gvthis.FindControl("CF_CHECK_TYPE")).Text.Trim();
                //CF_KEY_值
                hidkey = ((System.Web.UI.WebControls.Label)_gvthis.FindControl("CF_KEY")).Text.Trim();
                //关联的订单号
                orderno = ((System.Web.UI.WebControls.LinkButton)_gvthis.FindControl("LinkOrderNo")).Text.Trim();
                order_date = order_blo.GetOrderModel(orderno);
                string check_type = Request["type"].Trim();
                if (order_date == null)
                {
                    DisplayClientMessageByLanKey("COMMON_Message_HasDelete");
                    initGrid(Method.FixToInt(check_type));
                    return;
                }
                OpportunityData op_blo = opp_blo.GetModel(order_date.SO_REF_NO);
                if (check_type == "0" && (order_date.SO_ORDER_STATUS != 2))
                {
                    DisplayClientMessageByLanKey("COMMON_Message_StateHasChanged");

                    initGrid(Method.FixToInt(check_type));
                    return;
                }
                else if ((check_type == "1" && order_date.SO_ORDER_STATUS != 5) || op_blo.SRF_STATUS != 0)
                {
                    DisplayClientMessageByLanKey("COMMON_Message_StateHasChanged");

                    initGrid(Method.FixToInt(check_type));
                    return;
                }
                SysslbBL syslbBL = new SysslbBL();

                if (ckb != null && ckb.Checked)
                {
                    // A checked row also needs its flow record to still exist; otherwise
                    // processing stops with a message.
                    OrderCheckFlow orderFlow = flow_blo.GetFlowModel(hidkey);
                    if (orderFlow == null)
                    {
                        DisplayClientMessageByLanKey("SalesBehavior_AuditHasDeleted");
                        initGrid(Method.FixToInt(check_type));
                        return;
                    }

                    // Fills the shared model for the next flow step. The check type comes from the
                    // radio index, and the approver comes from the posted "ddlApproved" form field
                    // rather than from the control's selected value.
                    model.CF_CHECK_DT = DateTime.Now;
                    model.CF_CHECK_TEXT = txtremark.Text.Trim();
                    model.CF_CHECK_TYPE = RedioNextType.SelectedIndex;
                    model.CF_EMP_NO = Request["ddlApproved"];
                    model.CF_RLATION_KEY = orderno.Trim();
                    model.CF_RLATION_TYPE = "SALES_ORDER";
                    model.CF_STATUS_CD = 0;
                    model.CF_SUBMIT_EMP_NO = UserInfo.EMP_EMP_NO;
                    AwokeBL awBLL = new AwokeBL();
                    if (Request["ddlApproved"] != "")
                    {
                        flow_blo.ChangeFlowStatus(hidkey.Trim(), 1, model);
                        Submit(model);

                        
                        // A change of check type moves the order to 4 when no approval is needed,
                        // or to 5 otherwise. A row of type "1" is then always set to 5. Example: a
                        // row of type "0" with radio index 1 and approval required ends in 5.
                        if (hidcheck_type != model.CF_CHECK_TYPE.ToString())
                        {
                            #region 更新订单相关状态
                            if (!syslbBL.OrderNeedApprove())
                            {
                                order_blo.ChangeOrderStatus(orderno, 4);
                            }
                            else
                            {
                                order_blo.ChangeOrderStatus(orderno, 5);
                            }
                            #endregion
                        }
                        if (hidcheck_type == "1")
                        {
                            order_blo.ChangeOrderStatus(orderno, 5);
                        }

                    }
                    else
                    {
                        // With no approver, the flow is closed as the final step, and the effect
                        // status from the settings picks the outcome. A row of type "0" with
                        // effect status 2 goes to 8, sends the salesman reminder 4 and stamps
                        // product sale dates; otherwise it goes to 4. Other rows with effect
                        // status 3 take the same path to 8; otherwise they go to 7 with reminder
                        // 3.
                        flow_blo.ChangeFlowStatus(hidkey.Trim(), 1, model);
                        #region 订单没有审核人的情况
                        int effectstatus = syslbBL.GetOrederEffectStatus();
                        if (hidcheck_type == "0")
                        {
                            if (effectstatus == 2)  //在审核通过新增订单
                            {
                                order_blo.ChangeOrderStatus(orderno, 8);
                                awBLL.AddRemind(order_date.SO_SALES_NO, orderno, 4);

                                ProductSaleDT(orderno);
                            }
                            else
                            {
                                order_blo.ChangeOrderStatus(orderno, 4);
                            }



                        }
                        else
                        {
                            if (effectstatus == 3)    //非审核通过新增订单
                            {
                                order_blo.ChangeOrderStatus(orderno, 8);
                                awBLL.AddRemind(order_date.SO_SALES_NO, orderno, 4);

                                ProductSaleDT(orderno);
                            }
                            else
                            {
                                order_blo.ChangeOrderStatus(orderno, 7);
                                awBLL.AddRemind(order_date.SO_SALES_NO, orderno, 3);
                            }
                        }

                        #endregion
                    }
                }
            }
        }
        #endregion

        #region 提示成功
        // The success text is shown even when no row was checked.
        MessageInfo.Text = base.GetMutillanguage("SalesBehavior_SubmitInfo");
        if (Request.QueryString["rmdType"] != null)
        {
            if (Request["type"].Trim() == "0")
            {
                initGrid(0);
            }
            else
            {
                initGrid(1);
            }
        }
        else
        {
            ExecuteClientFunction("window.returnValue=true,window.close()");
        }
        #endregion
    }
    /// <summary>
    /// 订单预提交通知
    /// </summary>
    /// <param name="model"></param>
    private void Submit(OrderCheckFlow model)
    {
        // Saves the new pending flow record first, then tries to email the chosen approver.
        OrderCheckFlowBL order_blo = new OrderCheckFlowBL();

        SetRemidBL setRemid_blo = new SetRemidBL();
        // A pending record, with CF_STATUS_CD 0, is stored with empty check text, which also
        // clears the text on the caller's shared model.
        if (model.CF_STATUS_CD.Equals(0))
        {
            model.CF_CHECK_TEXT = "";
        }

        order_blo.ADD(model);

        // 发送邮件
        try
        {
            bool hasMail = false;
            string subject = "";
            string body = "";
            Lorrolio.CRMS.Entities.SystemSetting.EMPLOYEE approver_model = new Lorrolio.CRMS.Entities.SystemSetting.EMPLOYEE();
            EmployeeBL emp_blo = new EmployeeBL();
            approver_model = emp_blo.GetModel(Request["ddlApproved"].Trim());
            // Check type 0 uses the wait-audit reminder setting and template 0; any other type
            // uses the emergency setting and template 1.
            if (model.CF_CHECK_TYPE == 0)
            {

                hasMail = setRemid_blo.GetRemindMail(ConstantEnum.MailRemind.ORDER_WAIT_AUDIT);
                GetMailInfo(ref subject, ref body, 0, model, approver_model.EMP_NAME);
            }
            else
            {

                hasMail = setRemid_blo.GetRemindMail(ConstantEnum.MailRemind.ORDER_EMERGENCY);

                GetMailInfo(ref subject, ref body, 1, model, approver_model.EMP_NAME);
            }
            // Mail goes out only when that reminder is switched on and the drop-down control's
            // selected value is not empty.
            if (hasMail && ddlApproved.SelectedValue.Trim() != "")
            {
                SendMailFunctionBL.SendMail(approver_model.EMP_EMAIL, subject, body, false);
            }
        }
        catch
        { }
    }

    /// <summary>
    /// Fills subject and body through ref parameters. If the order is missing or any step throws,
    /// it returns and leaves whatever had been set so far.
    /// </summary>
    private void GetMailInfo(ref string subject, ref string body, int type, OrderCheckFlow Flow_model, string empName)
    {
        try
        {
            CompanyInfoBL company_blo = new CompanyInfoBL();
            COMPANY_INFO cop_model = new COMPANY_INFO();
            cop_model = company_blo.GetModel();


            SetRemidMsg setfile_model = new SetRemidMsg();
            SetRemidMsgBL setFile_blo = new SetRemidMsgBL();

            orderBL order_blo = new orderBL();
            orderData order_model = order_blo.GetOrderModel(Flow_model.CF_RLATION_KEY);
            SysslbBL syslbBL = new SysslbBL();

            // A missing order leaves subject and body as the caller passed them, which are empty
            // strings from Submit.
            if (order_model == null)
            {
                return;
            }
            if (type == 0)
            {
                setfile_model = setFile_blo.GetMsgModel(ConstantEnum.MailTemplateLanguage.ORDER_WAIT_AUDIT);
                if (setfile_model != null)
                {
                    subject = setfile_model.SS_Mail_SubjectTemplet;
                    body = setfile_model.SS_Mail_BodyTemplet;
                }
            }
            else
            {
                // For emergency mail the template depends on the OrderNeedAudit setting: one
                // variant for audited orders and one for unreviewed ones.
                if (syslbBL.OrderNeedAudit())
                {
                    setfile_model = setFile_blo.GetMsgModel(ConstantEnum.MailTemplateLanguage.ORDER_EMERGENCY);

                }
                else
                {
                    setfile_model = setFile_blo.GetMsgModel(ConstantEnum.MailTemplateLanguage.UNREVIEWED_ORDER_EMERGENCY);

                }
                if (setfile_model != null)
                {
                    subject = setfile_model.SS_Mail_SubjectTemplet;
                    body = setfile_model.SS_Mail_BodyTemplet;
                }
            }
            // Replaces the bracketed placeholders with order and company data. When no template
            // was found, the body stays empty and these replacements change nothing.
            body = body.Replace("[Employee Name]", empName);
            body = body.Replace("[Order Number]", order_model.SO_ORDER_NO);
            body = body.Replace("[Order Date]", order_model.SO_ORDER_DT.ToShortDateString());
            body = body.Replace("[Customer Name]", order_model.SO_CUST_NAME);
            body = body.Replace("[Salesman]", order_model.SO_SALES_NAME);
            body = body.Replace("[Send Date]", DateTime.Now.ToShortDateString());
            if (cop_model != null)
            {
                body = body.Replace("[Company Name]", cop_model.CP_NAME);
            }
            else
            {
                body = body.Replace("[Company Name]", "");
            }
            EmployeeBL empBLL = new EmployeeBL();
            // [audit] gets the name of the order's last auditor only when orders need audit and
            // that employee is found; otherwise it becomes empty.
            EMPLOYEE emp_model = empBLL.GetModel(order_blo.GetLastAudit(Flow_model.CF_RLATION_KEY));
            if (syslbBL.OrderNeedAudit())
            {
                if (emp_model != null)
                {
                    body = body.Replace("[audit]", emp_model.EMP_NAME);
                }
                else
                {
                    body = body.Replace("[audit]", "");
                }

            }
            else
            {
                body = body.Replace("[audit]", "");

            }
        }
        catch
        { }
    }

    /// <summary>
    /// Sets each product on the order to today's sale date, with one call per detail row from
    /// GetListProduct; an order without detail rows changes nothing.
    /// </summary>
    private void ProductSaleDT(string orderNo)
    {
        orderBL order_blo = new orderBL();
        ProductListBL product_blo = new ProductListBL();

        DataTable dt = order_blo.GetListProduct(orderNo);
        for (int m = 0; m < dt.Rows.Count; m++)
        {
            product_blo.ChangeProductSaleDate(dt.Rows[m]["SOD_PROD_NO"].ToString().Trim(), DateTime.Now);

        }
    }
    /// <summary>
    /// For each data row, the customer link is disabled and its text converted when lblRel is "0"
    /// and the user may not view all customers. Otherwise it opens the customer in view mode.
    /// </summary>
    protected void gvorder_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            LinkButton lnkbtn = (LinkButton)e.Row.FindControl("LinkOrderNo");
            Label lbCode = (Label)e.Row.FindControl("CustID");
            LinkButton lnkbtnCust = (LinkButton)e.Row.FindControl("Cust");
            Label lblRel = e.Row.FindControl("lblRel") as Label;
            bool showAll = false;

            // A "ShowAll" value in view state takes precedence; without it, the permission is
            // checked through Authorization for every bound row.
            if (this.ViewState["ShowAll"] != null)
            {
                showAll = this.ViewState["ShowAll"].ToString() == "1";
            }
            else
            {
                showAll = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.CUSTOMER_QUERY_ALL, ConstantEnum.Operate.READ);
            }
            if (lblRel.Text.Trim() == "0" && !showAll)
            {
                lnkbtnCust.Enabled = false;
                lnkbtnCust.Text = HtmlEcodeToText(lnkbtnCust.Text);
            }
            else
            {
                ShowModalDialog2(lnkbtnCust, "CustomerResource_CustomerInfo", "CustomerResource/EditCustInfo.aspx?op=view&custkey=" + lbCode.Text.Trim(), 928, 712, true);
            }

            // The order link opens the order in view mode, keyed by the link text that the save
            // and reject handlers also read as the order number.
            ShowModalDialog2(lnkbtn, "SMENUFUNC_MENUTEXT_10003_7",
                "SalesBehavior/NewOrder.aspx?op=view&&key=" + lnkbtn.Text.ToString().Trim(), 900, 580, true);
        }
    }
    /// <summary>
    /// The customer selection dialog leaves its choice in Session "SearchCust". It is copied into
    /// the search box and removed so a later click cannot reuse it.
    /// </summary>
    protected void btnCustSearch_Click(object sender, ImageClickEventArgs e)
    {
        if (Session["SearchCust"] != null)
        {
            Cust cust = (Cust)Session["SearchCust"];

            txtcust.Text = cust.CUS_NM_LINE;
            Session.Remove("SearchCust");
        }
    }
    /// <summary>
    /// Rebinds the grid after the postback raised by the order link or the customer link.
    /// </summary>
    protected void LinkOrderNo_Click(object sender, EventArgs e)
    {
        string check_type = Request["type"].Trim();
        if (check_type == "0")
        {
            initGrid(0);
        }
        else
        {
            initGrid(1);
        }
    }
    protected void Cust_Click(object sender, EventArgs e)
    {
        string check_type = Request["type"].Trim();
        if (check_type == "0")
        {
            initGrid(0);
        }
        else
        {
            initGrid(1);
        }
    }
    /// <summary>
    /// Index 1 loads approvers for function 7 and any other index loads function 6, matching the
    /// pairing set in Page_Load.
    /// </summary>
    protected void RedioNextType_SelectedIndexChanged(object sender, EventArgs e)
    {
        if (RedioNextType.SelectedIndex == 1)
        {
            initApproverDDL(7);
        }
        else
        {
            initApproverDDL(6);
        }
    }
    /// <summary>
    /// Holds the result between the two callback calls: ASP.NET calls RaiseCallbackEvent first,
    /// then GetCallbackResult on the same page instance.
    /// </summary>
    public string callValue = string.Empty;
    public string GetCallbackResult()
    {
        return callValue;
    }

    /// <summary>
    /// An argument of "1" returns approvers for function 6, and any other argument returns function
    /// 7.
    /// </summary>
    public void RaiseCallbackEvent(string eventArgument)
    {
        string checkType = eventArgument;

        if (checkType == "1")
        {
            callValue = GetDataSource(6);
        }
        else
        {
            callValue = GetDataSource(7);
        }
    }

    /// <summary>
    /// 获取审核人的数据源
    /// </summary>
    /// <param name="authorIndex">权限方法ID  （初始审核：6,紧急审核：7）</param>
    /// <returns></returns>
    protected string GetDataSource(int authorIndex)
    {
        // Builds the list as entries of "name|value" joined by "||". Example: the blank entry
        // gives "|||", and an employee named A with number E1 adds "A|E1||". The blank entry is
        // left out under the same rule as in initApproverDDL.
        EmployeeBL empBLL = new EmployeeBL();
        DataTable source_table = empBLL.GetListForApproveOrder(authorIndex, ConstantEnum.UserControl.ORDER_CHECKER_QUERY);
        SysslbBL syslbBL = new SysslbBL();
        bool needApprove = syslbBL.OrderNeedApprove();
        bool initValue = true;

        if (needApprove && Request["type"].Trim() == "0")
        {
            initValue = false;
        }
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        if (initValue)
        {
            sb.Append("");
            sb.Append("|");
            sb.Append("");
            sb.Append("||");
        }
        foreach (DataRow dr in source_table.Rows)
        {
            sb.Append(dr["EMP_NAME"].ToString());
            sb.Append("|");
            sb.Append(dr["EMP_EMP_NO"].ToString());
            sb.Append("||");
        }

        return sb.ToString(); ;
    }
}
