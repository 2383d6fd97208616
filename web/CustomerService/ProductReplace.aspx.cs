/*
 * Replaces the product serial number on a sales order line and records that change against a
 * service case. A first request that carries relationKey localizes the grid and locks the
 * new-serial box and the Change button. btnRelation_Click checks that the old serial exists,
 * unlocks the new-serial input and lists the matching order lines. btnChange_Click checks both
 * serials again, updates the serial, and writes a return-visit record and a change log built from
 * the first grid row. It then passes prokey back to the browser through a client function. The
 * shared where field is rebuilt inside each handler before it is used.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Common.Controls;
using Lorrolio.CRMS.BLL.SalesBehavior;
using System.Data;
using Lorrolio.CRMS.Entities.SalesBehavior;
using Lorrolio.CRMS.BLL.CustomerService;
using Lorrolio.CRMS.Entities.CustomerService;
public partial class CustomerService_ProductReplace : PageBase
{
    protected KYlabel lblnote;
    protected KYlabel lblOldSerial;
    protected TextBox txtOldSerial;
    protected KYlabel lblNewSerial;
    protected TextBox txtNewSerial;
    protected KYRequiredFieldValidator reqNewSerial;
    protected KYButton btnRelation;
    protected KYButton btnChange;
    protected KYButton btnCancle;
    protected KYlabel lblMsg;
    protected KYlabel KYlabel3;
    protected KYGridView gvorder;
    protected System.Web.UI.HtmlControls.HtmlTable tbbase;
    protected System.Web.UI.HtmlControls.HtmlForm form1;

    orderBL oBL = new orderBL();
    Lorrolio.CRMS.Entities.orderData model = new Lorrolio.CRMS.Entities.orderData();
    /// <summary>
    /// Holds a SQL condition template whose {0} placeholder receives a quote-escaped serial; each
    /// handler assigns it fresh, so no value carries over between postbacks.
    /// </summary>
    string where = "";
    protected void Page_Load(object sender, EventArgs e)
    {
        // A negative expiry makes the response stale at once, so the browser requests the page
        // again instead of showing a cached copy.
        Response.Expires = -1;
        if (!IsPostBack)
        {
            // Setup runs only when relationKey is present; without it, the grid headers and input
            // states stay as the markup defines them.
            if (Request["relationKey"] != null)
            {
                InitLanguage();
                this.txtNewSerial.Enabled = false;
                this.txtNewSerial.BackColor = System.Drawing.Color.FromName("#E5E5E5");
                this.btnChange.Enabled = false;
                this.lblMsg.Text = "";
            }
        }
    }

    private void InitLanguage()
    {
        // Indices 0 to 4 must match the column order in the markup. Columns 3 and 4 get currency
        // formatting and column 2 gets quantity formatting.
        this.gvorder.Columns[0].HeaderText = GetMutillanguage("SalesBehavior_lblorderno");
        this.gvorder.Columns[1].HeaderText = GetMutillanguage("SystemSetting_lblProductNumber");
        this.gvorder.Columns[2].HeaderText = GetMutillanguage("SalesBehavior_Qty");
        this.gvorder.Columns[3].HeaderText = GetMutillanguage("SalesBehavior_NetPrice");
        this.gvorder.Columns[4].HeaderText = GetMutillanguage("SalesBehavior_TotalAmount");
        Lorrolio.CRMS.BLL.CRMSetting.FormatManager.SetBoundFieldDataFormatString_Currency(this.gvorder.Columns[3], this.gvorder.Columns[4]);//货币
        Lorrolio.CRMS.BLL.CRMSetting.FormatManager.SetBoundFieldDataFormatString_Qty(this.gvorder.Columns[2]);////数量

    }

    //查询该序号对应的订单明细
    private void InitGrid()
    {
        // Lists the order lines for the trimmed old serial; btnChange_Click later reads the order
        // number, line key and product name from row 0 of this grid.
        DataTable list = oBL.GetOrderDetailBySerialNum(this.txtOldSerial.Text.Trim());
        this.gvorder.DataSource = list;
        this.gvorder.DataBind();
    }
    protected void btnRelation_Click(object sender, EventArgs e)
    {
        lblMsg.Text = "";
        // Clears any earlier failure of the new-serial validator, so checking only the old serial
        // does not show a stale error.
        reqNewSerial.IsValid = true;
        if (this.txtOldSerial.Text.Trim() == "")
        {
            lblMsg.Text = GetMutillanguage("COMMON_Message_EnterSerialNum");
            this.txtNewSerial.BackColor = System.Drawing.Color.FromName("#E5E5E5");
            this.gvorder.DataSource = new DataTable();
            this.gvorder.DataBind();
        }
        else
        {
            where = " WHERE SOD_ORDER_NO IN(SELECT SO_ORDER_NO FROM SALES_ORDER WHERE SO_ORDER_STATUS=8)"
           + " AND SOD_PROD_SERIAL ='{0}'";
            // Single quotes are doubled so the serial stays inside the quoted literal, e.g. A'1
            // becomes A''1. A count above zero means some order line with this serial belongs to
            // an order whose status is 8.
            if (oBL.CheckProSerialUnqiue(string.Format(where, this.txtOldSerial.Text.Replace("'", "''").Trim())) > 0)
            {
                this.txtNewSerial.Enabled = true;
                this.txtNewSerial.BackColor = System.Drawing.Color.White;
                reqNewSerial.EnableClientScript = true;
                this.btnChange.Enabled = true;
            }
            else
            {
                this.btnChange.Enabled = false;
                this.txtNewSerial.BackColor = System.Drawing.Color.FromName("#E5E5E5");
                this.lblMsg.Text = GetMutillanguage("SalesBehavior_ProdNotExists");
            }
            // The grid is rebound in both branches, so the user sees any lines for the serial even
            // when the check fails.
            InitGrid();
        }
    }
    //更换序列号
    protected void btnChange_Click(object sender, EventArgs e)
    {
        lblMsg.Text = "";
        // The button is disabled first. It stays disabled after success and after a failed
        // old-serial check, and is re-enabled only when the new serial is already taken.
        this.btnChange.Enabled = false;
        string oldSerial = this.txtOldSerial.Text.Trim();
        string newSerial = this.txtNewSerial.Text.Trim();

       
        //验证输入的序列号是否已经在系统中存在
        where = " WHERE SOD_ORDER_NO IN(SELECT SO_ORDER_NO FROM SALES_ORDER WHERE SO_ORDER_STATUS=8)"
       + " AND SOD_PROD_SERIAL ='{0}'";
        // The old serial is checked again because the text box may have changed since
        // btnRelation_Click ran.
        if (oBL.CheckProSerialUnqiue(string.Format(where, this.txtOldSerial.Text.Replace("'", "''").Trim())) <= 0)
        {
            this.btnChange.Enabled = false;
            this.txtNewSerial.BackColor = System.Drawing.Color.FromName("#E5E5E5");
            this.lblMsg.Text = GetMutillanguage("SalesBehavior_ProdNotExists");
            InitGrid();
            return;
        }


        //判断状态为待审批状态的订单不包括在内
        where = " WHERE SOD_ORDER_NO NOT IN(SELECT SO_ORDER_NO FROM SALES_ORDER WHERE SO_ORDER_STATUS=9)"
               + " AND SOD_PROD_SERIAL ='{0}'";
        // The new serial is accepted only with zero matches among lines of orders not in status 9.
        // Entering the old serial again is rejected, because its own line in a status-8 order
        // counts as one match.
        if (oBL.CheckProSerialUnqiue(string.Format(where, newSerial.Replace("'", "''"))) == 0)
        {

            // Only a positive result from the update goes on to record the visit and the log;
            // otherwise the handler ends with no message and Change stays disabled.
            if (oBL.UpdateProductSerial(oldSerial, newSerial) > 0)
            {

                #region 更新服务流程中间记录。
                string Key = Request["relationKey"];

                ReturnVisit rvModel = new ReturnVisit();
                ReturnVisitBL revbll = new ReturnVisitBL();
                rvModel.REV_ADV_CLP_KEY = Key;
                rvModel.REV_DEALWITH_DT = System.DateTime.Now;
                rvModel.REV_DEALWITH_BY = UserInfo.EMP_EMP_NO;
                // Both query values pass through FixToInt. A REV_TYPE of 1 takes the waiting
                // employee from the advisory, and any other value takes it from the complaint.
                rvModel.REV_TYPE = Method.FixToInt(Request["revType"]);
                rvModel.REV_RESULT_TYPE = Method.FixToInt(Request["actionType"]);

                rvModel.REV_CUST_SATIS = 0;//未知
                rvModel.REV_NEXT_ACTION = 0;//没有安排

                if (rvModel.REV_TYPE == 1)
                {
                    Advisories msgModel = (new AdvisoriesBL()).GetModel(rvModel.REV_ADV_CLP_KEY);
                    if (msgModel != null)
                    {
                        rvModel.REV_WAIT_EMP_NO = msgModel.ADV_CREATE_BY;
                    }
                }
                else
                {
                    Complaint msgModel = (new ComplainBL()).GetModel(rvModel.REV_ADV_CLP_KEY);
                    if (msgModel != null)
                    {
                        rvModel.REV_WAIT_EMP_NO = msgModel.CLP_EMP_NO;
                    }
                }
                rvModel.REV_COMPLETE_FG = true;
                rvModel.REV_CREAT_DT = System.DateTime.Now;

                SalesChangeProduct ChangeModel = new SalesChangeProduct();//添加更换日志实体
                // With an empty grid the handler returns here, after the serial update but before
                // the visit record or the log is written. When several lines share the serial,
                // only the first one is used.
                if (this.gvorder.Rows.Count > 0)
                {
                    System.Web.UI.WebControls.GridViewRow gr = this.gvorder.Rows[0];
                    System.Web.UI.WebControls.LinkButton lkOrderNo = gr.FindControl("LinkOrderNo") as System.Web.UI.WebControls.LinkButton;
                    System.Web.UI.WebControls.HiddenField hfSodKey = gr.FindControl("hfSodKey") as System.Web.UI.WebControls.HiddenField;
                    System.Web.UI.WebControls.HiddenField hfProdName = gr.FindControl("hfProdName") as System.Web.UI.WebControls.HiddenField;


                    ChangeModel.SCP_ORDER_NO = lkOrderNo.Text;
                    ChangeModel.SCP_SOD_KEY = Method.FixToInt(hfSodKey.Value);
                    ChangeModel.SCP_OLD_PROD_SERIAL = oldSerial;
                    ChangeModel.SCP_NEW_PROD_SERIAL = newSerial;
                    ChangeModel.SCP_CREATE_BY = UserInfo.EMP_EMP_NO;
                    ChangeModel.SCP_CRATE_DT = System.DateTime.Now;                    
                    // Fills the localized template with five values: order number, the text of
                    // cell 1 (the product number column), product name, old serial and new serial.
                    rvModel.REV_RESULT = string.Format(GetMutillanguage("CustomerService_ChangeProductInfo"),lkOrderNo.Text, gr.Cells[1].Text,hfProdName.Value,oldSerial,newSerial);
                }
                else
                {
                    return;
                }


                revbll.Add(rvModel);
               // Writes the change log only when a grid row supplied an order number.
               if (!string.IsNullOrEmpty(ChangeModel.SCP_ORDER_NO))
               { 
                    new orderBL().ChangeProduct(ChangeModel);//插入产品更换日志记录
               }
                #endregion
                this.txtNewSerial.Text = "";
                this.txtOldSerial.Text = "";
                this.txtNewSerial.BackColor = System.Drawing.Color.FromName("#E5E5E5");
                this.txtNewSerial.Enabled = false;
                this.btnRelation.Visible = true;
                CloseConfirm(this.btnCancle, "COMMON_Button_Close", "", false);
                this.DisplayClientMessageByLanKey("COMMON_Message_Submit_OK");//提交成功！
                // prokey is escaped for JavaScript, so quotes or backslashes in it stay inside the
                // single-quoted argument.
                this.ExecuteClientFunction("returnVal('" + HttpUtility.JavaScriptStringEncode(Method.FixToString(Request["prokey"])) + "')");
            }
        }
        else
        {
            this.btnChange.Enabled = true;
            this.lblMsg.Text = GetMutillanguage("SalesBehavior_SrialNumber_IsExist");
        }
    }

    protected void btnCancle_Click(object sender, EventArgs e)
    {
        this.txtNewSerial.Text = "";
        // Cancel clears only the new serial, re-enables Change and hides itself; the old serial
        // and the grid stay as they were.
        this.btnChange.Enabled = true;
        this.btnCancle.Visible = false;
    }

    protected void gvorder_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            LinkButton linkOrderNo = (LinkButton)e.Row.FindControl("LinkOrderNo");
            // Each data row's order-number link opens the order in view mode in an 860 by 695
            // dialog, keyed by the trimmed order number.
            ShowModalDialog2(linkOrderNo, "SMENUFUNC_MENUTEXT_10003_7", "SalesBehavior/NewOrder.aspx?op=view&status=1&key=" + linkOrderNo.Text.ToString().Trim() + "&rmdType=0", 860, 695, true);
        }
    }
}
