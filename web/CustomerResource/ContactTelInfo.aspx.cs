/*
 * Add, edit and view dialog for one customer phone number, driven by the op, custkey and key query
 * values that Page_Load copies into view state. On first load it fills the type list, loads an
 * existing record into the fields and the hidden key, and wires a client duplicate check onto the
 * save button. btnAdd_Click builds a CustPhones record from the fields and view state, then either
 * adds it or, for any other op, updates it after confirming it still exists. A hasSave flag in
 * view state blocks a second save from the same page.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Common.Controls;
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.Entities.CustomerResource;
using System.Data.SqlClient;
using Lorrolio.CRMS.BLL.CustomerResource;

public class CustomerResource_ContactTelInfo : PageBase 
{
    #region 控件
    protected KYlabel lblPhoneType;
    protected DropDownList ddlTelType;

    protected HtmlInputHidden hdnCphKey;

    protected KYlabel lblCountryNo;
    protected TextBox txtCountryCode; 
    protected KYlabel lblAreaCode;
    protected TextBox txtAreaCode;
    protected KYRegularExpressionValidator revAreaCode1;
    protected KYlabel lblTelNo;
    protected TextBox txtTel;
    protected KYRequiredFieldValidator rdfTel;
    protected KYlabel lblExtNo;
    protected TextBox txtExtNo;
    protected Label lblMsg;
    protected KYButton btnSave;
    protected KYButton btnClose;
    protected KYButton btnAdd;
    protected HtmlForm form1;
    #endregion

    private CustPhonesBLL custPhonesbll = new CustPhonesBLL();

    /// <summary>
    /// 页面载入
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            //清除保存状态标识
            ViewState.Remove("hasSave");
            this.AuthorizationReview(ConstantEnum.UserControl.CUSTOMER);
            Initialize();
            ViewState["op"] = Request["op"];
            ViewState["custkey"] = "";
            // These are the defaults for a new phone, with no customer and key 0. The query values
            // below replace them when present.
            ViewState["key"] = "0";

            btnSave.Visible = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.CUSTOMER, ConstantEnum.Operate.UPDATE);

            string op = Request["op"];
            // view makes the dialog read-only: every control is disabled, close alone is
            // re-enabled, save is hidden and close needs no confirmation. Any other op gets a
            // cancel button that asks before closing.
            if (op == "view")
            {
                CloseConfirm(btnClose , "COMMON_Button_Close" ,"",false);
                UIHelper.ChangeControlsEnable(this, false);
                btnClose.Enabled = true;
                btnSave.Visible = false;
            }
            else
            {
                CloseConfirm(btnClose, "COMMON_Button_Cancel" ,"COMMON_Cancel_Message", true);
            }

            if (Request["custkey"] != null)
            {
                ViewState["custkey"] = Request["custkey"].ToString();
            }
            if (Request["key"] != null)
            {
                ViewState["key"] = Request["key"].ToString();
                // Loading the record also fills hdnCphKey, which the check below reads. A key that
                // finds no record leaves the fields and hidden key as they were.
                BingData(Method.FixToInt(Request["key"]));
            }

            // A zero hidden key means a new number, so the duplicate check uses the new-phone
            // message, while a loaded record gets the update message. Both pass CheckPhone the
            // key, the area, number and extension input IDs, and the add button's client ID.
            if (Method.FixToInt(hdnCphKey.Value) == 0)
            {
                btnSave.Attributes["onclick"] = "return CheckPhone('" + hdnCphKey.Value.Trim() + "','" +
                                                         txtAreaCode.ClientID + "','" + txtTel.ClientID + "','" + txtExtNo.ClientID +
                                                          "','" + GetMutillanguageForScript("CustomerResource_Cust_CustPhoneExits") + "','" +
                    btnAdd.ClientID + "')";
            }
            else
            {
                btnSave.Attributes["onclick"] = "return CheckPhone('" + hdnCphKey.Value.Trim() + "','" +
                                                         txtAreaCode.ClientID + "','" + txtTel.ClientID + "','" + txtExtNo.ClientID +
                                                          "','" + GetMutillanguageForScript("CustomerResource_Cust_CustPhoneExits_Update") + "','" +
                    btnAdd.ClientID + "')";
            }
        }
    }

    protected void Initialize()
    {
        // Fills the type list from the CUS_PHONE_TYP_CD codes and selects the first, so a new
        // phone always starts with a type.
        UIHelper.BindCodesToDdl(ddlTelType, "CUS_PHONE_TYP_CD", false);
        ddlTelType.SelectedIndex = 0;
    }

    private void BingData(int key)
    {
        CustPhones phone = custPhonesbll.SearchCustPhonesByKey(key);
        if (phone != null)
        {
            hdnCphKey.Value = phone.CPH_KEY.ToString();
            ddlTelType.SelectedValue = phone.CPH_PHONE_TYP_CD.ToString();
            txtCountryCode.Text = phone.CPH_PHONE_CNTRY;
            txtAreaCode.Text = phone.CPH_PHONE_AREA_CD;
            txtTel.Text = phone.CPH_PHONE_NO;
            txtExtNo.Text = phone.CPH_PHONE_EXT;
        }
    }

    protected void btnAdd_Click(object sender, EventArgs e)
    {
        //业务文档没有描述此字段为必填项，但是根据需要保存的表结构定义，此字段为不允许为空且无默认值的必填项
        //故特殊处理，当此字段为空时不保存，也不提示保存失败，直接返回
        if (String.IsNullOrEmpty(txtTel.Text.Trim()))
        {
            // Runs the page validators so the required-field message for the number appears
            // instead of a save error.
            Page.Validate();
            return;
        }

        // Once a save has succeeded, later clicks on this page do nothing, which stops a double
        // click from saving the same number twice.
        if (ViewState["hasSave"] != null && ViewState["hasSave"].ToString() == "1")
        {
            return;
        }

        Cust cust = new Cust();
        CustBLL custBll = new CustBLL();
        cust = custBll.SearchCustByKey(ViewState["custkey"].ToString());

        // If the customer no longer exists, the dialog closes without saving.
        if (cust == null)
        {
            ExecuteClientFunction("CloseWindow()");
            return;
        }

        CustPhones phone = new CustPhones();
        
        // For a new phone this is 0 from the view state default, and for an edit it is the key
        // passed in the query string.
        phone.CPH_KEY = Method.FixToInt(ViewState["key"].ToString());
        phone.CPH_CUST_KEY = ViewState["custkey"].ToString();
        phone.CPH_PHONE_TYP_CD = Method.FixToInt(ddlTelType.SelectedValue);
        phone.CPH_PHONE_CNTRY = txtCountryCode.Text.Trim();
        phone.CPH_PHONE_AREA_CD = txtAreaCode.Text.Trim();
        phone.CPH_PHONE_NO = txtTel.Text.Trim();
        phone.CPH_PHONE_EXT = txtExtNo.Text.Trim();
        phone.CPH_CREATE_BY = UserInfo.EMP_EMP_NO;
        phone.CPH_LST_MAINT_BY = UserInfo.EMP_EMP_NO;
        phone.CPH_LST_MAINT_DT = DateTime.Now;

        // Only op new adds. edit, or any other or missing op, goes to the update branch.
        if (Convert.ToString(ViewState["op"]) == "new")
        {
            if (custPhonesbll.Add(phone))
            {
                //标记为已经保存成功，防止重复保存
                ViewState["hasSave"] = "1";

                //记录日志
                LogHelper.WriteBusinessLog(ConstantEnum.LogClass.CustomerPhones_Edit, phone.CPH_KEY.ToString(), UserInfo.EMP_EMP_NO, ConstantEnum.LogEditType.Add);
                ExecuteClientFunction("CloseWindow()");
            }
            else
            {
                lblMsg.Text = GetMutillanguage("COMMON_Message_Save_Faild");
            }
        }
        else
        {
            // The record is read again first, so an edit of a number deleted elsewhere shows the
            // deleted message and closes instead of calling Update.
            if (custPhonesbll.SearchCustPhonesByKey(Method.FixToInt(ViewState["key"].ToString())) != null)
            {
                if (custPhonesbll.Update(phone))
                {
                    //标记为已经保存成功，防止重复保存
                    ViewState["hasSave"] = "1";

                    lblMsg.Text = GetMutillanguage("COMMON_Message_Save_OK");
                    //有更新
                    RefreshCustInfo(ViewState["custkey"].ToString());
                    // After an update the dialog stays open with save disabled, close no longer
                    // confirming and the customer view refreshed. An add, by contrast, closes at
                    // once.
                    CloseConfirm(btnClose, "COMMON_Button_Close", "", false);
                    btnSave.Enabled = false;

                    //记录日志
                    LogHelper.WriteBusinessLog(ConstantEnum.LogClass.CustomerPhones_Edit, phone.CPH_KEY.ToString(), UserInfo.EMP_EMP_NO, ConstantEnum.LogEditType.Update);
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
