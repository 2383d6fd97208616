/*
 * Lets a user view, add or edit one email address of a customer, choosing the mode from the "op"
 * query value. The mode, customer key and address key are read from the query string on the first
 * request and kept in ViewState, so they survive postbacks. Page_Load sets up the controls and
 * fills the text box, and btnSave_Click later reads the same ViewState values to add or update the
 * record through CustEmailsBLL.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.BLL.CustomerResource;
using Lorrolio.CRMS.Entities.CustomerResource;
using Lorrolio.CRMS.Entities;


public partial class CustomerResource_CustEmailInfo : PageBase
{
    CustEmailsBLL ceBll = new CustEmailsBLL();

    /// <summary>
    /// 操作类型
    /// </summary>
    public int Operate
    {
        get
        {
            if (ViewState["OP"] != null)
            {
                return Method.FixToInt(ViewState["OP"]);
            }
            return 0;
        }
        set
        {
            ViewState["OP"] = value;
        }
    }

    /// <summary>
    /// 客户Id
    /// </summary>
	public string CustKey
    {
        get
        {
            if (ViewState["CustKey"] != null)
            {
                return ViewState["CustKey"].ToString();
            }
            return string.Empty;
        }
        set
        {
            ViewState["CustKey"] = value;
        }
    }

	/// <summary>
    /// 地址ID
    /// </summary>
	public int CE_KEY
    {
        get
        {
            if (ViewState["CE_KEY"] != null)
            {
                return Method.FixToInt(ViewState["CE_KEY"]);
            }
            return 0;
        }
        set
        {
            ViewState["CE_KEY"] = value;
        }
    }

    #region 页面函数

    protected void Page_Load(object sender, EventArgs e)
    {
        // All setup runs only on the first request, because postbacks restore these values from
        // ViewState.
        if (!Page.IsPostBack)
        {
            AuthorizationReview(ConstantEnum.UserControl.confidential);
            btnSave.Visible = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.confidential, ConstantEnum.Operate.CUST_UPA);

            Operate = Method.QueryStringToInt("op");
            CustKey = Method.QueryString("CustKey");
            CE_KEY = Method.QueryStringToInt("CE_KEY");

            if (Operate == 0)//查看
            {
                CloseConfirm(btnClose, "COMMON_Button_Close", "", false);
                // View mode disables every control on the page, then turns the close button back
                // on so the window can still be closed.
                UIHelper.ChangeControlsEnable(this, false);
                btnClose.Enabled = true;
                btnSave.Visible = false;
            }
            else
            {
                CloseConfirm(btnClose, "COMMON_Button_Cancel", "COMMON_Cancel_Message", true);
            }

            // Any mode other than add loads the existing address. For example, op=2 with CE_KEY=5
            // fills the text box from record 5 and leaves the page editable.
            if (Operate != 1)//添加
            {
                BingData(CE_KEY);
            }

		    // The save click first runs the client-side CheckEmailExist check with the record key,
		    // the text box id, a localized warning and btnAdd's id. A false return stops the
		    // postback.
		    btnSave.Attributes["onclick"] = "return CheckEmailExist('" + CE_KEY + "','" + txtEmail.ClientID + "','" + GetMutillanguageForScript("CustomerResource_EmailExistWarning") + "','" + btnAdd.ClientID + "')";
        }
    }

    private void BingData(int key)
    {
        // Key 0 means there is nothing to load, as in add mode.
        if (key.Equals(0))
        {
            return;
        }
        CUST_Emails model = ceBll.GetModel(key);
        if (model != null)
        {
            txtEmail.Text = model.CE_EmailAddress;
        }
        else
        {
            DisplayClientMessageByLanKey("COMMON_Message_HasDelete");
            ExecuteClientFunction("CloseWindow()");
        }
    }

    #endregion

    #region 保存操作

    protected void btnSave_Click(object sender, EventArgs e)
    {
        // Input that is blank after trimming marks the validator invalid and saves nothing.
        if (string.IsNullOrEmpty(txtEmail.Text.Trim()))
        {
            rdfddress.IsValid = false;
            return;
        }

        if (!string.IsNullOrEmpty(txtEmail.Text))
        {
            CUST_Emails model = new CUST_Emails();
            model.CE_Key = CE_KEY;
            model.CE_CUST_KEY = CustKey;
            model.CE_EmailAddress = txtEmail.Text.Trim();

            model.CE_CREATE_BY = UserInfo.EMP_EMP_NO;
            model.CE_CREATE_DT = DateTime.Now;
            model.CE_LST_MAINT_BY = UserInfo.EMP_EMP_NO;
            model.CE_LST_MAINT_DT = DateTime.Now;

            // In add mode, a successful insert writes the business log and closes the window
            // without showing a message.
            if (Operate == 1)
            {
                if (ceBll.Add(model))
                {
                    LogHelper.WriteBusinessLog(ConstantEnum.LogClass.CUST_070800, model.CE_CUST_KEY, UserInfo.EMP_EMP_NO, ConstantEnum.LogEditType.update);

                    ExecuteClientFunction("CloseWindow()");
                }
                else
                {
                    lblMsg.Text = GetMutillanguage("COMMON_Message_Save_Faild");
                }
            }
            else
            {
                // The record is read again before updating, because it may have been deleted since
                // the page was opened.
                CUST_Emails emailModel = ceBll.GetModel(model.CE_Key);
                if (emailModel == null)
                {
                    DisplayClientMessageByLanKey("COMMON_Message_HasDelete");
                    ExecuteClientFunction("CloseWindow()");
                    return;
                }
                if (ceBll.Update(model))
                {
                    ViewState["hasSave"] = "1";
                    LogHelper.WriteBusinessLog(ConstantEnum.LogClass.CUST_070800, model.CE_CUST_KEY, UserInfo.EMP_EMP_NO, ConstantEnum.LogEditType.update);
                    // The record is reloaded so the text box shows what was stored. The close
                    // button then closes without a confirm prompt, and save is disabled so the
                    // same edit can't be posted twice from this page.
                    BingData(CE_KEY);

                    lblMsg.Text = GetMutillanguage("COMMON_Message_Save_OK");
                    RefreshCustInfo(CustKey.ToString());
                    CloseConfirm(btnClose, "COMMON_Button_Close", "", false);
                    btnSave.Enabled = false;
                }
                else
                {
                    lblMsg.Text = GetMutillanguage("COMMON_Message_Save_Faild");
                }
            }
        }
    }

    #endregion
}
