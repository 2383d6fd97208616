/*
 * Dialog page that adds or edits one phone entry of a direct contact person. The first load copies
 * the op, ccmkey and key query values into ViewState and loads the existing phone when a key is
 * given. It then sets a client-side CheckPhone call on the save button; the message it passes
 * differs between a new phone and a loaded one. CheckPhone receives btnAdd's client id, and
 * btnAdd_Click does the server save. That handler first checks that a number was typed, that
 * nothing was saved yet (hasSave) and that the contact still exists. It then inserts or updates
 * according to op. ViewState keys op, ccmkey, key and hasSave carry the page state between these
 * steps.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.BLL;
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.Entities.CustomerResource;
using Lorrolio.CRMS.BLL.CustomerResource;

/// <summary>
/// 直接联系人联系方式登记
/// </summary>
public partial class CustomerResource_ContactManTelInfo : PageBase
{
    /// <summary>
    /// Shared by BingData and btnAdd_Click for the lookup, insert and update.
    /// </summary>
    CustContactManPhoneBL ccmPhonebl = new CustContactManPhoneBL();


    protected void Page_Load(object sender, EventArgs e)
    {
        if (!Page.IsPostBack)
        {
            ViewState.Remove("hasSave");
            AuthorizationReview(ConstantEnum.UserControl.ContactManTelInfo);
            ////初始化控件
            Initialize();
            // op is kept as the raw string. "view" makes the page read-only here, and only "new"
            // inserts in btnAdd_Click. Any other value, including a missing one, is treated as an
            // edit.
            ViewState["op"] = Request["op"];
            ViewState["ccmkey"] = "";
            // "0" stands for no existing phone row; btnAdd_Click parses it into CMPH_KEY.
            ViewState["key"] = "0";    //联系方式表的key默认为0
            btnSave.Visible = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.ContactManTelInfo, ConstantEnum.Operate.Update);
            //根据参数op判断显示为添加还是查看
            if (Request["op"] == "view")
            {
                CloseConfirm(btnClose, "COMMON_Button_Close", "", false);
                // Disables every control on the page, then only the close button is enabled again.
                UIHelper.ChangeControlsEnable(this, false);
                btnClose.Enabled = true;
                btnSave.Visible = false;            //查看时将确定按纽隐藏
            }
            else
            {
                CloseConfirm(btnClose, "COMMON_Button_Cancel", "COMMON_Cancel_Message", true);
            }

            //根据参数ccmkey判断是否有参数
            if (Request["ccmkey"] != null)
            {
                ViewState["ccmkey"] = Request["ccmkey"].ToString();
            }

            //根据参数key判断是否加载数据
            if (Request["key"] != null)
            {
                ViewState["key"] = Request["key"].ToString();

                // hdnCphKey is filled only when this lookup finds a row. So the branch below picks
                // the update message only for a loaded phone.
                BingData(Method.FixToInt(Request["key"]));
            }
            //电话为空时
            if (Method.FixToInt(hdnCphKey.Value) == 0)
            {
                // The leading "return" lets a false result from CheckPhone cancel the button's
                // postback. CheckPhone gets the phone key, the client ids of area code, number and
                // extension, the localized message, and btnAdd's id.
                btnSave.Attributes["onclick"] = "return CheckPhone('" + hdnCphKey.Value.Trim() + "','" + txtAreaCode.ClientID + "','"
                    + txtTel.ClientID + "','" + txtExtNo.ClientID + "','" + GetMutillanguageForScript("CustomerResource_Cust_CustPhoneExits")
                     + "','" + btnAdd.ClientID + "')";
            }
            else
            {
                btnSave.Attributes["onclick"] = "return CheckPhone('" + hdnCphKey.Value.Trim() + "','" + txtAreaCode.ClientID + "','"
                    + txtTel.ClientID + "','" + txtExtNo.ClientID + "','" + GetMutillanguageForScript("CustomerResource_Cust_CustPhoneExits_Update")
                     + "','" + btnAdd.ClientID + "')";
            }
        }
    }

    /// <summary>
    /// 初始化控件
    /// </summary>
    protected void Initialize()
    {
        // Must run before BingData, because setting SelectedValue to a value missing from the
        // bound list throws in ASP.NET.
        UIHelper.BindCodesToDdl(ddlTelType, "CUS_PHONE_TYP_CD", false);
        ddlTelType.SelectedIndex = 0;
    }

    /// <summary>
    /// 绑定数据
    /// </summary>
    /// <param name="key">key</param>
    private void BingData(int key)
    {
        CustContactManPhone cphdata = new CustContactManPhone();
        // The new instance above is replaced at once; a null result leaves every control
        // unchanged.
        cphdata = ccmPhonebl.SearchCustContactManPhoneByKey(key);
        if (cphdata != null)
        {
            hdnCphKey.Value = cphdata.CMPH_KEY.ToString();
            ddlTelType.SelectedValue = cphdata.CMPH_PHONE_TYP_CD.ToString();
            txtCountryCode.Text = cphdata.CMPH_PHONE_CNTRY;
            txtAreaCode.Text = cphdata.CMPH_PHONE_AREA_CD;
            txtTel.Text = cphdata.CMPH_PHONE_NO;
            txtExtNo.Text = cphdata.CMPH_PHONE_EXT;
        }
    }

    protected void btnAdd_Click(object sender, EventArgs e)
    {
        //如果为空,验证大于0
        if (string.IsNullOrEmpty(txtTel.Text.Trim()))
        {
            // An empty number triggers the page validators so their messages show, and nothing is
            // saved.
            this.Page.Validate();
            return;
        }

        // Once a save has succeeded, a repeated postback from the same page does not insert or
        // update again.
        if (this.ViewState["hasSave"] != null && this.ViewState["hasSave"].ToString() == "1")
        {
            return;
        }

        CustContactMan contact = new CustContactMan();
        // If the contact no longer exists, the window closes without saving.
        contact = new CustContactManBLL().GetCustContactManByKey(ViewState["ccmkey"].ToString());

        if (contact == null)
        {
            ExecuteClientFunction("CloseWindow()");            //关闭当前窗口
            return;
        }
        CustContactManPhone tel = new CustContactManPhone();

        // CMPH_KEY is 0 when no key was passed, otherwise the loaded phone's key. CMPH_CUST_KEY
        // receives the contact-person key, not a customer key.
        tel.CMPH_KEY = Method.FixToInt(ViewState["key"].ToString());
        tel.CMPH_CUST_KEY = ViewState["ccmkey"].ToString();
        tel.CMPH_PHONE_TYP_CD = Method.FixToInt(ddlTelType.SelectedValue);
        tel.CMPH_PHONE_CNTRY = txtCountryCode.Text.Trim();
        tel.CMPH_PHONE_AREA_CD = txtAreaCode.Text.Trim();
        tel.CMPH_PHONE_NO = txtTel.Text.Trim();
        tel.CMPH_PHONE_EXT = txtExtNo.Text.Trim();
        tel.CMPH_CREATE_BY = UserInfo.EMP_EMP_NO;
        tel.CMPH_LST_MAINT_BY = UserInfo.EMP_EMP_NO;
        tel.CMPH_LST_MAINT_DT = DateTime.Now;


        // Only the exact op value "new" inserts; everything else goes down the edit path.
        if (Convert.ToString(ViewState["op"]) == "new")            //当是添加数据时
        {
            if (ccmPhonebl.Add(tel))
            {
                ViewState["hasSave"] = "1"; 
                LogHelper.WriteBusinessLog(ConstantEnum.LogClass.CustomerMan, tel.CMPH_KEY.ToString(), UserInfo.EMP_EMP_NO, ConstantEnum.LogEditType.Add);
                // After an insert the dialog closes at once, whereas an update keeps it open with
                // a message.
                ExecuteClientFunction("CloseWindow()");
            }
            else
            {
                lblMsg.Text = GetMutillanguage("COMMON_Message_Save_Faild");
            }
        }
        else                                                //编辑页
        {
            // The phone is read again before updating. If it was deleted in the meantime, the
            // deleted message is shown and the window closes.
            if (ccmPhonebl.SearchCustContactManPhoneByKey(Method.FixToInt(ViewState["key"].ToString()))!=null)
            {
                if (ccmPhonebl.Update(tel))  //更新数据
                {


                     ViewState["hasSave"] = "1";
                    lblMsg.Text = GetMutillanguage("COMMON_Message_Save_OK");   //显示保存成功

                    // After the update the contact's data is refreshed and the close button no
                    // longer asks for confirmation. Save is disabled, matching the hasSave guard.
                    RefreshCustInfo(ViewState["ccmkey"].ToString());
                    CloseConfirm(btnClose, "COMMON_Button_Close", "", false);
                    btnSave.Enabled = false;
                    LogHelper.WriteBusinessLog(ConstantEnum.LogClass.CustomerMan, tel.CMPH_KEY.ToString(), UserInfo.EMP_EMP_NO, ConstantEnum.LogEditType.Update);
                }
                else
                {
                    lblMsg.Text = GetMutillanguage("COMMON_Message_Save_Faild");
                }
            }
            else
            {

                DisplayClientMessageByLanKey("COMMON_Message_HasDelete");
                ExecuteClientFunction("CloseWindow()");

            }
        }

    }
}
