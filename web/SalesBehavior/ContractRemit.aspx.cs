/*
 * Lists the remittance records of one sales contract, passed in as the ContractNo query value, in
 * a grid with a currency total, and lets users add, edit or delete them through a modal info page.
 * On first load the contract number goes into ViewState. BindGridView reads it from there to build
 * the filter for ContractRemitBL.GetRemitList, then sums SCR_REMIT_AMT into hfPayAmount and
 * lblTotal. The new, edit and delete handlers rebind the grid and set window.returnValue so the
 * opener can see that data may have changed. Without ContractNo the page stops before binding and
 * before the rights check.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Common.Controls;
using Lorrolio.CRMS.BLL.SalesBehavior;
using Lorrolio.CRMS.BLL.CRMSetting;
using Lorrolio.CRMS.Entities;

public partial class SalesBehavior_ContractRemit : PageBase
{
    /// <summary>
    /// Business object used by both the binding code and the delete handler.
    /// </summary>
    private ContractRemitBL remitBl = new ContractRemitBL();
    /// <summary>
    /// 页面加载
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Page_Load(object sender, EventArgs e)
    {
        // Setup runs only on first load; later postbacks find ContractNo in ViewState.
        if (!Page.IsPostBack)
        {
            // ShowConfirm runs client side over the gvRemit checkboxes, and a false return cancels
            // the postback, so btnDel_Click does not run.
            btnDel.Attributes["onclick"] = "return ShowConfirm('gvRemit','" +
                this.GetMutillanguageForScript("COMMON_Message_Delete_Confirm")
                + "','" +
                this.GetMutillanguageForScript("COMMON_Message_Delete_Warn")
                + "')";
            InitMuti();
            if (Request["ContractNo"] != null)
            {
                // ContractNo must be in ViewState before BindGridView runs, because BindGridView
                // reads it from there and not from the query string.
                this.ViewState["ContractNo"] = Request["ContractNo"].ToString();
                // op=1 opens the info dialog in create mode for this contract.
                PageBase.ShowModalDialog2(btnNew, "SalesBehavior_RemitRecord",
                                    "SalesBehavior/ContractRemitInfo.aspx?op=1&ContractNo=" + Request["ContractNo"].ToString().Trim(),
                                    350, 330, true);
                BindGridView();
            }
            else
            {
                // Without a contract number the grid stays unbound, and the rights check and
                // close-button setup below are skipped.
                return;
            }
            // Users without Modify rights on contract receipts lose both buttons and the first two
            // grid columns.
            if (!base.AuthorizationRight(ConstantEnum.UserControl.SalesContractReceipt, ConstantEnum.Operate.Modify)) //删除按钮控制
            {
                btnDel.Visible = false;
                btnNew.Visible = false;
                gvRemit.Columns[0].Visible = false;
                gvRemit.Columns[1].Visible = false;
            }
            this.CloseConfirm(btnClose, "COMMON_Button_Close", "", false);
        }
    }

    /// <summary>
    /// 设置多语言
    /// </summary>
    private void InitMuti()
    {
        // Columns are addressed by position, so reordering columns in the markup means changing
        // these indexes.
        gvRemit.Columns[2].HeaderText = base.GetMutillanguage("SalesBehavior_RemitAmount");
        gvRemit.Columns[3].HeaderText = base.GetMutillanguage("SalesBehavior_RemitDate");
        gvRemit.Columns[4].HeaderText = base.GetMutillanguage("SalesBehavior_ContractPayMethod");
        gvRemit.Columns[5].HeaderText = base.GetMutillanguage("SalesBehavior_Remit_Creator");
        gvRemit.Columns[6].HeaderText = base.GetMutillanguage("SalesBehavior_Remark");

        // Column 2 holds the amount, so it alone gets the currency format.
        Lorrolio.CRMS.BLL.CRMSetting.FormatManager.SetBoundFieldDataFormatString_Currency(gvRemit.Columns[2]);
    }

    /// <summary>
    /// Bind GridView
    /// </summary>
    private void BindGridView()
    {
        StringBuilder sbSqlWhere = new StringBuilder();
        // Each fragment starts with AND so the business layer can append it to its own where
        // clause; quotes are doubled, e.g. A'1 becomes N'A''1'.
        sbSqlWhere.Append(" AND SCR_SC_NO=N'" + this.ViewState["ContractNo"].ToString().Replace("'", "''") + "'");
        if (Request["itemID"] != null && Request["itemID"].ToString().Trim() != "")
        {
            // itemID is optional; when present it passes through Method.FixToInt, so only an
            // integer is appended.
            sbSqlWhere.Append(" AND SCR_SCP_KEY=" + Method.FixToInt(Request["itemID"].ToString()).ToString());
        }
        DataTable dt = new DataTable();
        dt = remitBl.GetRemitList(sbSqlWhere.ToString());
        gvRemit.DataSource = dt;
        gvRemit.DataBind();
        btnDel.Enabled = UIHelper.CtrlDeleteBtnEnable(gvRemit, "chkSelect");
        // The total covers every returned row, e.g. 100.50 and 49.50 give 150.00, stored raw in
        // hfPayAmount and formatted in lblTotal.
        decimal decRemitTotalAmount = 0;
        foreach (DataRow dr in dt.Rows)
        {
            decRemitTotalAmount = decRemitTotalAmount + Convert.ToDecimal( dr["SCR_REMIT_AMT"]);
        }
        hfPayAmount.Value = decRemitTotalAmount.ToString();
        this.lblTotal.Text = FormatManager.FormatCurrency(decRemitTotalAmount);
    }

    /// <summary>
    /// Rebinds after the create dialog so the list and total reflect any new record.
    /// </summary>
    protected void btnNew_Click(object sender, EventArgs e)
    {
        BindGridView();
        ExecuteClientFunction("window.returnValue=true;");
    }
    /// <summary>
    /// 刷新付款情况
    /// </summary>
    private void RefreshPayInfo()
    {
        // Payable comes from hfAmount and paid from hfPayAmount, which BindGridView fills.
        decimal decPayable = Method.FixToDec(this.hfAmount.Value);
        decimal decPaid = Method.FixToDec(this.hfPayAmount.Value);
        decimal decUnPay = 0;
        string strPaid = "";
        string strUnPayed = "";
        // Unpaid is floored at zero: payable 1000 and paid 400 give 600, but paid 1200 gives 0,
        // not -200.
        if (decPaid <= decPayable)
        {
            decUnPay = decPayable - decPaid;
        }
        strPaid = this.GetMutillanguageWithColon("SalesBehavior_Paid") + " " + FormatManager.FormatCurrency(decPaid);
        strUnPayed = this.GetMutillanguageWithColon("SalesBehavior_UnPaid") + " " + FormatManager.FormatCurrency(decUnPay);
        ExecuteClientFunction("ShowPayInfo('" + strPaid + "','" + strUnPayed + "');");
    }

    /// <summary>
    /// 删除
    /// </summary>
    protected void btnDel_Click(object sender, EventArgs e)
    {
        // A row without chkSelect ends the handler at once, skipping the rebind below.
        foreach (GridViewRow row in gvRemit.Rows)
        {
            CheckBox cbox = (CheckBox)row.FindControl("chkSelect");
            if (cbox == null)
            {
                return;
            }
            if (cbox.Checked)
            {
                HiddenField hfKey = (HiddenField)row.FindControl("hfRemitKey");
                // Existence is checked first, so a record already gone is skipped; one log entry
                // per successful delete is written against the contract as a Modify.
                if (remitBl.GetModel(Method.FixToInt(hfKey.Value)) != null)
                {
                    if (remitBl.Delete(Method.FixToInt(hfKey.Value)))
                    {
                        //记录日志
                        this.WriteBusinessLog(ConstantEnum.LogClass.SalesBehavior_ContractRemit, ViewState["ContractNo"].ToString(), ConstantEnum.LogEditType.Modify);
                    }
                }
            }
        }
        // One rebind after all deletions refreshes the total and the delete button state.
        BindGridView();
        ExecuteClientFunction("window.returnValue=true;");
    }
    protected void gvRemit_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            ImageButton Edit = e.Row.FindControl("ibtnEdit") as ImageButton;
            CheckBox ckbSelect = e.Row.FindControl("chkSelect") as CheckBox;
            HiddenField hf = e.Row.FindControl("hfRemitKey") as HiddenField;
            HiddenField hf_SCPKey = e.Row.FindControl("hfSCPKey") as HiddenField;
            // op=2 opens edit mode with the row's remit key and SCP key taken from hidden fields.
            PageBase.ShowModalDialog2(Edit, "SalesBehavior_RemitRecord",
                                    "SalesBehavior/ContractRemitInfo.aspx?op=2&ContractNo="
                                    + Request["ContractNo"].ToString().Trim()
                                    + "&RemitKey=" + hf.Value
                                    + "&SCP_KEY=" + hf_SCPKey.Value,
                                    350, 330, true);
        }
    }
    /// <summary>
    /// Rebinds after the edit dialog so changed amounts show in the grid and total.
    /// </summary>
    protected void ibtnEdit_Click(object sender, ImageClickEventArgs e)
    {
        BindGridView();
        ExecuteClientFunction("window.returnValue=true;");
    }
    protected void lbtnTitle_Click(object sender, EventArgs e)
    {
        BindGridView();
    }
}
