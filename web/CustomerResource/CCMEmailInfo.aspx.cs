/*
 * Shows, adds or edits one email address belonging to a customer record in a pop-up window. On the
 * first request Page_Load copies the query values op, CCM_Key and CCE_KEY into view state so that
 * postbacks still have them, sets up the close and save buttons, and loads the stored address
 * unless a new one is being added. btnSave_Click checks the text box and builds an entity. It then
 * either adds the record and closes the window, or checks that the record still exists, updates
 * it, reloads it and locks the form against a second save.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;

using Lorrolio.CRMS.BLL.CustomerResource;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Common.Controls; using Lorrolio.CRMS.Entities.CustomerResource;

public partial class CustomerResource_CCMEmailInfo : PageBase
{
    #region 字段，属性
    /// <summary>
    /// One instance serves each request and is shared by BingData and btnSave_Click.
    /// </summary>
    CCMEmailsBLL ceBll = new CCMEmailsBLL();
    /// <summary>
    /// 操作
    /// 1:添加/2:编辑/0:查看
    /// </summary>
    public int Operate
    {
        // When op was never stored, the result is 0, which the page treats as view-only mode.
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
    /// 客户关键字
    /// </summary>
    public string CCMKey
    {
        get
        {
            if (ViewState["CCM_Key"] != null)
            {
                return ViewState["CCM_Key"].ToString();
            }
            return string.Empty;
        }
        set { ViewState["CCM_Key"] = value; }
    }

    /// <summary>
    /// 经理附加资料-Email关键字
    /// </summary>
    public int CCE_KEY
    {
        get
        {
            if (ViewState["CCE_KEY"] != null)
            {
                return Method.FixToInt(ViewState["CCE_KEY"]);
            }
            return 0;
        }
        set { ViewState["CCE_KEY"] = value; }
    }
    #endregion

    #region 页面事件
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            AuthorizationReview(Lorrolio.CRMS.Entities.ConstantEnum.UserControl.ContactPhone);

            // This only covers the Edit permission; view mode hides the button below whatever this
            // returns.
            btnSave.Visible = Authorization.Validate(UserInfo.USER_ID, Lorrolio.CRMS.Entities.ConstantEnum.UserControl.ContactPhone, Lorrolio.CRMS.Entities.ConstantEnum.Operate.Edit);
            //获取页面种类OP和客户关键字

            Operate = Method.QueryStringToInt("op");
            CCMKey = Method.QueryString("CCM_Key");
            CCE_KEY = Method.QueryStringToInt("CCE_KEY");

            if (Operate == 0)//只有查看的时候才禁用编辑，操作按钮不能禁用。
            {
                CloseConfirm(btnClose, "COMMON_Button_Close", "", false);
                // Disabling every control on the page also disables btnClose, so it must be
                // re-enabled afterwards.
                UIHelper.ChangeControlsEnable(this, false);
                btnClose.Enabled = true;
                btnSave.Visible = false;
            }
            else
            {
                CloseConfirm(btnClose, "COMMON_Button_Cancel", "COMMON_Cancel_Message", true);
            }

            // Both view (0) and edit (2) load the stored address; BingData also returns early when
            // the key is 0.
            if (Operate != 1)//新增时不绑定数据
            {
                BingData(CCE_KEY);
            }

            // The script result is returned, so when CheckEmailExist yields false the postback is
            // cancelled; for example, a record key of 0 is passed to it as '0'.
            btnSave.Attributes["onclick"] = "return CheckEmailExist('" + CCE_KEY + "','" + txtEmail.ClientID
                + "','" + GetMutillanguageForScript("CustomerResource_EmailExistWarning") + "','" + btnAdd.ClientID + "')";
        }
    }
    #endregion

    #region 方法
    /// <summary>
    /// 绑定CCM_Emails对象
    /// </summary>
    /// <param name="key">经理附加资料-Email关键字</param>
    private void BingData(int key)
    {
        // A key of 0 means there is no stored record to show, so the text box keeps its current
        // content.
        if (key.Equals(0)) return;

        Lorrolio.CRMS.Entities.CustomerResource.CCM_Emails entity = ceBll.GetModel(key);

        // A null result means the record was removed after the list was opened, so the user is
        // told and the window closes.
        if (entity != null)
        {
            txtEmail.Text = entity.CCE_EmailAddress;
        }
        else
        {
            //数据已经删除
            DisplayClientMessageByLanKey("COMMON_Message_HasDelete");
            ExecuteClientFunction("CloseWindow()");
        }
    }
    /// <summary>
    /// 保存Email数据
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        //验证非空
        if (string.IsNullOrEmpty(txtEmail.Text.Trim()))
        {
            // Marking the validator invalid shows its message, and nothing is saved.
            rdfddress.IsValid = false;
            return;
        }
        if (!string.IsNullOrEmpty(txtEmail.Text))
        {
            Lorrolio.CRMS.Entities.CustomerResource.CCM_Emails entity = new Lorrolio.CRMS.Entities.CustomerResource.CCM_Emails();

            entity.CCE_Key = CCE_KEY;
            entity.CCE_CCM_KEY = CCMKey;
            entity.CCE_EmailAddress = txtEmail.Text.Trim();
            entity.CCE_CREATE_BY = UserInfo.EMP_EMP_NO;
            // Both the create and the maintenance stamps are set on every save, including updates;
            // whether Update stores the create fields depends on ceBll.
            entity.CCE_CREATE_DT = DateTime.Now;
            entity.CCE_LST_MAINT_BY = UserInfo.EMP_EMP_NO;
            entity.CCE_LST_MAINT_DT = DateTime.Now;

            // Only op 1 adds a record; every other value takes the update path.
            if (Operate == 1)
            {
                if (ceBll.Add(entity))
                {
                    //写入日志
                    LogHelper.WriteBusinessLog(Lorrolio.CRMS.Entities.ConstantEnum.LogClass.CustomerResource_E_mail,
                        entity.CCE_CCM_KEY.ToString(), UserInfo.EMP_EMP_NO, Lorrolio.CRMS.Entities.ConstantEnum.LogEditType.ModifyOld);

                    ExecuteClientFunction("CloseWindow()");
                }
                else
                {
                    lblMsg.Text = GetMutillanguage("COMMON_Message_Save_Faild");
                }
            }
            else
            {
                // The record is read again before updating so that a deletion made since the page
                // opened is caught.
                Lorrolio.CRMS.Entities.CustomerResource.CCM_Emails model = ceBll.GetModel(entity.CCE_Key);
                if (model == null)
                {
                    //数据已经删除
                    DisplayClientMessageByLanKey("COMMON_Message_HasDelete");
                    ExecuteClientFunction("CloseWindow()");
                    return;
                }

                if (ceBll.Update(entity))
                {
                    // Records in view state that this page completed an update.
                    ViewState["hasSave"] = "1";
                    //写入日志
                    LogHelper.WriteBusinessLog(Lorrolio.CRMS.Entities.ConstantEnum.LogClass.CustomerResource_E_mail,
                        entity.CCE_CCM_KEY.ToString(), UserInfo.EMP_EMP_NO, Lorrolio.CRMS.Entities.ConstantEnum.LogEditType.ModifyOld);

                    //更新页面显示内容
                    BingData(CCE_KEY);
                    lblMsg.Text = GetMutillanguage("COMMON_Message_Save_OK");

                    RefreshCustInfo(CCMKey);

                    // 更改按键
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
