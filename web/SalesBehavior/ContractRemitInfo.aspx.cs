/*
 * Shows, adds or edits one remittance record for a contract in a dialog, chosen by the query value
 * op: 0 view, 1 add, 2 edit. On the first load, Page_Load fills the pay-method list, copies the
 * contract number, SCP_KEY and current user into hidden fields, binds the contract's pay-item
 * grid, and then, unless adding, loads the existing remittance through InitData. On save, BindMode
 * copies the form into the entity and btnSave_Click either adds or updates it through
 * ContractRemitBL. The hidden fields carry the contract number, operation type and creator across
 * postbacks.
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
using Lorrolio.CRMS.BLL;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.Common.Controls;
using Lorrolio.CRMS.Entities.SalesBehavior;
using Lorrolio.CRMS.BLL.SalesBehavior;
using CRMSetting = Lorrolio.CRMS.BLL.CRMSetting;

public class SalesBehavior_ContractRemitInfo : PageBase
{
    protected HtmlHead Head1;
    protected HiddenField hfContractNo;
    protected HiddenField hfOptype;
    protected HiddenField hfPayItemTotal;
    protected KYGridView gvPayterms;
    protected KYlabel KYlabel3;
    protected DropDownList ddlPayMethod;
    protected KYlabel lblpaydate;
    protected DatePicker txtPayDate;
    protected KYRequiredFieldValidator reqdate;
    protected KYlabel KYlabel1;
    protected SandTrap.WebControls.NumberBox txtPayAcount;
    protected KYlabel lblterms;
    protected KYlabel KYlabel6;
    protected TextBox txRemark;
    protected KYlabel KYlabel4;
    protected TextBox txtCreator;
    protected KYlabel KYlabel2;
    protected CheckBox chkEndFG;
    protected Label lblMsg;
    protected KYButton btnSave;
    protected KYButton btnClose;
    protected HiddenField hfmsg;
    protected HiddenField hfSCPKey;
    protected HiddenField hfRemitKey;
    protected HiddenField hfCreatorNo;
    protected HtmlForm form1;

    /// <summary>
    /// Both fields are created again on every request, so on a postback remit is an empty entity;
    /// the save paths set every key field themselves (contract number, sequence, creator, and
    /// SCR_KEY when editing) instead of relying on what InitData loaded.
    /// </summary>
    ContractRemitBL remitBl = new ContractRemitBL();
    ContractRemit remit = new ContractRemit();
    public int SCP_KEY
    {
        // Read again from the query string on each access, so it keeps the same value across
        // postbacks of this dialog.
        get { return Method.QueryStringToInt("SCP_KEY"); }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        // A negative expiry makes the response already expired, so the browser fetches a fresh
        // copy each time the dialog opens.
        Response.Expires = -1;
       
        if (!IsPostBack)
        {
            UIHelper.BindCodesToDdl(ddlPayMethod, "PayMethod_CD", false);
            if (Request.QueryString["ContractNo"] != null)
            {
                hfContractNo.Value = Request.QueryString["ContractNo"].ToString();
            }
            // The creator defaults to the signed-in user; InitData replaces both values only when
            // the stored record has its own non-empty creator.
            hfSCPKey.Value = SCP_KEY.ToString();
            hfCreatorNo.Value = UserInfo.EMP_EMP_NO;
            this.txtCreator.Text = UserInfo.EMP_NAME;
            InitMultiLanguage();
            initPayItemGridView();
            InitControl(Request.QueryString["op"]);
            // In add mode there is no record to load; for view and edit, a missing record has
            // already closed the window, so the remaining setup is skipped.
            if (Request.QueryString["op"] != "1")
            {
                if (!InitData(Request.QueryString["RemitKey"]))
                    return;
            }
            // CheckAmtIsMax runs in the browser when the amount box loses focus, and hfmsg holds
            // the localized text for it to show.
            txtPayAcount.OnBlur = "CheckAmtIsMax();";
            hfmsg.Value = GetMutillanguage("CustomerResource_ContractRemitNotEqual");
        }
    }

    /// <summary>
    /// 功能描述:界面多语言替换
    /// </summary>
    private void InitMultiLanguage()
    {
        // Columns 1 to 4 are the item, rate, amount and date; column 3 also gets the system
        // currency format.
        gvPayterms.Columns[1].HeaderText = GetMutillanguage("SalesBehavior_Item");//项目
        gvPayterms.Columns[2].HeaderText = GetMutillanguage("SalesBehavior_Paypercent");//付款比率
        gvPayterms.Columns[3].HeaderText = GetMutillanguage("SalesBehavior_PayAcount");//付款金额
        gvPayterms.Columns[4].HeaderText = GetMutillanguage("SalesBehavior_PayDate");//付款日期
        CRMSetting.FormatManager.SetBoundFieldDataFormatString_Currency(gvPayterms.Columns[3]);
    }

    /// <summary>
    /// 功能描述:控件初始化
    /// 参数:
    ///     op:页面类型标识（0：查看 1：添加 2：修改）
    /// </summary>
    private void InitControl(string op)
    {
        hfOptype.Value = op;
        if (op == "0")
        {

            // View mode disables every control on the page, close button included, so the close
            // button is switched back on right after.
            UIHelper.ChangeControlsEnable(this, false);
            btnSave.Visible = false;

            btnClose.Enabled = true;

            CloseConfirm(btnClose, "COMMON_Button_Close", "", false);
        }
        else
        {
            // For add and edit, closing asks for confirmation with the cancel message, because
            // unsaved input would be lost.
            CloseConfirm(btnClose, "COMMON_Button_Cancel", "COMMON_Cancel_Message", true);
        }
    }

    /// <summary>
    /// 功能描述:付款条件列表初始化
    /// </summary>
    private void initPayItemGridView()
    {
        DataTable dt = new DataTable();
        ContractBL bl = new ContractBL();
        // Runs before InitControl and InitData and relies on hfContractNo, so the contract number
        // must be copied from the query first.
        dt = bl.GetContractPayItemsList(hfContractNo.Value);
        gvPayterms.DataSource = dt;
        gvPayterms.DataBind();
        // The count comes from PayItemsLessCount for the current SCP_KEY and is kept in a hidden
        // field.
        hfPayItemTotal.Value = bl.PayItemsLessCount(SCP_KEY).ToString();
    }

    /// <summary>
    /// 功能描述:页面控件初始化
    /// 参数：
    ///     remitkey:回款记录唯一标识
    /// </summary>
    private bool InitData(string remitkey)
    {
        // A missing or unreadable RemitKey is passed through Method.FixToInt; a null result is
        // treated as a deleted record.
        remit = remitBl.GetModel(Method.FixToInt(remitkey));
        if (remit != null)
        {
            hfRemitKey.Value = remitkey;
            ddlPayMethod.SelectedValue = remit.SCP_PAY_METHOD.ToString();
            txtPayAcount.Amount = remit.SCR_REMIT_AMT;
            txtPayDate.Text = Method.FixToDateTime(remit.SCR_REMIT_DT).ToShortDateString();
            txRemark.Text = remit.SCR_REMARK;
            // SCP_End_Fg is nullable; only the value 1 ticks the box, while null or any other
            // value leaves it unticked.
            if (remit.SCP_End_Fg != null)
            {
                if (remit.SCP_End_Fg.Value == 1)
                {
                    chkEndFG.Checked = true;
                }
            }
            if (!string.IsNullOrEmpty(remit.SCR_EMP_NAME))
            {
                txtCreator.Text = remit.SCR_EMP_NAME;
            }
            if (!string.IsNullOrEmpty(remit.SCR_EMP_NO))
            {
                hfCreatorNo.Value = remit.SCR_EMP_NO;
            }
        }
        else
        {
            // The record was deleted elsewhere, so the user is told and the dialog closes; the
            // false return stops Page_Load's remaining setup.
            DisplayClientMessageByLanKey("COMMON_Message_HasDelete");
            ExecuteClientFunction("CloseWindow()");
            return false;
        }
        return true;
    }

    /// <summary>
    /// 功能描述:数据行转换到对应实体对象
    /// </summary>
    private void BindMode()
    {
        remit.SCP_PAY_METHOD = Method.FixToInt(ddlPayMethod.SelectedValue);
        remit.SCR_REMIT_AMT = Method.FixToDec(txtPayAcount.Text);
        remit.SCR_REMIT_DT = Method.FixToDateTime(txtPayDate.Text);
        remit.SCR_REMARK = txRemark.Text.Trim();
        // The checkbox is stored as 1 or 0, never as null, so a saved record always has an
        // explicit end flag.
        if (chkEndFG.Checked)
        {
            remit.SCP_End_Fg = 1;
        }
        else
        {
            remit.SCP_End_Fg = 0;
        }
        remit.SCP_KEY = this.SCP_KEY;
    }

    /// <summary>
    /// 功能描述:点击保存按钮事件
    /// </summary>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        // If either required field is blank, Validate is run so the page's validators show their
        // messages, and nothing is saved.
        if (string.IsNullOrEmpty(txtPayAcount.Text.Trim()) || string.IsNullOrEmpty(txtPayDate.Text.Trim()))
        {
            this.Page.Validate();
            return;
        }
        //防止同一次会话多次点击保存按钮
        if (ViewState["hasSave"] != null && ViewState["hasSave"].ToString() == "1")
        {
            return;
        }
        // The contract is loaded again because it may have been deleted after the dialog opened;
        // in that case the dialog closes without saving.
        lblMsg.Text = "";
        ContractBL Blcontract = new ContractBL();
        Lorrolio.CRMS.Entities.SalesBehavior.Contract Ecnt = Blcontract.GetModel(hfContractNo.Value);
        if (Ecnt == null)
        {
            DisplayClientMessageByLanKey("COMMON_Message_HasDelete");
            ExecuteClientFunction("CloseWindow()");
            return;
        }
        // Only "1" and "2" are handled; view mode never gets here because its save button is
        // hidden.
        switch (hfOptype.Value)
        {
            #region 添加
            case "1": //添加
                BindMode();
                // The sequence is always set to 1, both when adding and when editing.
                remit.SCR_SEQ = 1;
                remit.SCR_SC_NO = hfContractNo.Value;
                remit.SCR_EMP_NO = hfCreatorNo.Value;
                // Add returning a value above zero counts as success; the hasSave flag then blocks
                // a second insert if the button is clicked again.
                if (remitBl.Add(remit) > 0)
                {
                    LogHelper.WriteBusinessLog(ConstantEnum.LogClass.SCR_KEY, hfContractNo.Value, UserInfo.EMP_EMP_NO, ConstantEnum.LogEditType.Add);
                    ViewState["hasSave"] = "1";
                    ExecuteClientFunction("CloseWindow()");
                }
                else
                {
                    lblMsg.Text = GetMutillanguage("COMMON_Message_Save_Faild"); 
                }
                break;
            #endregion
            #region 编辑

            case "2": //编辑
                BindMode();
                remit.SCR_SC_NO = hfContractNo.Value;
                // The key comes from the query string, not from hfRemitKey.
                remit.SCR_KEY = Method.FixToInt(Request.QueryString["RemitKey"].ToString());
                remit.SCR_SEQ = 1;
                remit.SCR_EMP_NO = hfCreatorNo.Value;
                // A successful edit keeps the dialog open: it shows the saved message, disables
                // saving, sets window.returnValue for the opener, and turns the close button into
                // a plain close with no confirmation.
                if (remitBl.Update(remit))
                {
                    ViewState["hasSave"] = "1";
                    LogHelper.WriteBusinessLog(ConstantEnum.LogClass.SCR_KEY, hfContractNo.Value, UserInfo.EMP_EMP_NO, ConstantEnum.LogEditType.Add);
                    lblMsg.Text = GetMutillanguage("COMMON_Message_Save_OK");
                    btnSave.Enabled = false;
                    ExecuteClientFunction("window.returnValue = true;");
                    CloseConfirm(btnClose, "COMMON_Button_Close", "", false);
                }
                else
                {
                    lblMsg.Text = GetMutillanguage("COMMON_Message_Save_Faild");
                }
                break;
            #endregion
        }
    }
}
