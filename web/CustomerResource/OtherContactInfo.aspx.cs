/*
 * Dialog for adding or editing one extra contact method of a contact person: a type chosen from
 * the LINK_TYPE_CD codes plus a text value. The op value 1 means add, and any other value means
 * edit of the entry whose id arrives as Cocid. When COC_CCM_KEY is present, the entry is read and
 * written through CustContactManBLL, and the session list is updated too if one exists. Without
 * it, only the list kept in Session["Othercontacts"] changes, so entries can be collected across
 * requests before a contact person key is given. After a successful save, ViewState["hasSave"]
 * blocks further saves until the page is loaded fresh. Duplicates are checked only against the
 * session list.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Web.SessionState;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Common.Controls;
using Lorrolio.CRMS.Entities.CustomerResource;
using Lorrolio.CRMS.Entities;

public partial class CustomerResource_OtherContactInfo : PageBase
{
    protected HtmlHead Head1;
    protected KYlabel KYlabel4;
    protected DropDownList ddlContactMethod;
    protected KYlabel KYlabel8;
    protected TextBox txtInfo;
    protected KYRequiredFieldValidator Req1;
    protected Label lblMsg;
    protected KYButton btnSave;
    protected KYButton btnClose;
    protected HiddenField hfOptype;
    protected HiddenField hfKey;
    protected HtmlForm form1;

    /// <summary>
    /// The getter returns null when the session has no list or holds an object of another type.
    /// </summary>
    protected List<CustOtherContact> Othercontacts
    {
        get
        {
            if (Session["Othercontacts"] != null)
            {
                return Session["Othercontacts"] as List<CustOtherContact>;
            }
            else
            {
                return null;
            }
        }
        set
        {
            if (value != null)
            {
                Session["Othercontacts"] = value;
            }
            else
            {
                Session["Othercontacts"] = null;
            }
        }
    }
    /// <summary>
    /// 1 add, otherwise edit
    /// </summary>
    protected int optype
    {
        // Defaults to 0, which means edit mode. ViewState keeps the value across postbacks, so the
        // mode fixed on first load holds for the save.
        get
        {
            if (this.ViewState["optype"] != null)
                return Convert.ToInt32(this.ViewState["optype"]);
            else
                return 0;
        }
        set { this.ViewState["optype"] = value; }
    }

    /// <summary>
    /// This is the id of the entry being edited, kept in ViewState. It is 0 when Cocid is absent,
    /// and isExist treats 0 as the add case.
    /// </summary>
    protected int CocID
    {
        get
        {
            if (this.ViewState["CocID"] != null)
                return Convert.ToInt32(this.ViewState["CocID"]);
            else
                return 0;
        }
        set { this.ViewState["CocID"] = value; }
    }

    Lorrolio.CRMS.BLL.CustomerResource.CustContactManBLL contactManbll = new Lorrolio.CRMS.BLL.CustomerResource.CustContactManBLL();
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // A missing op converts to 0, so the page then opens in edit mode.
            optype = Convert.ToInt32(Request.QueryString["op"]);
            AuthorizationReview(ConstantEnum.UserControl.CommunicationWayUserContorl);
            // Clearing the flag on first load allows one save per fresh page load.
            this.ViewState.Remove("hasSave");
            // The save button shows only with edit permission, in both add and edit mode.
            btnSave.Visible = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.CommunicationWayUserContorl, ConstantEnum.Operate.Edit);
            UIHelper.BindCodesToDdl(ddlContactMethod, "LINK_TYPE_CD", false);
            string uid = Request.QueryString["COC_CCM_KEY"];
            CocID = Convert.ToInt32(Request.QueryString["Cocid"]);
            CloseConfirm(btnClose, "COMMON_Button_Cancel", "COMMON_Cancel_Message", true);
            // Only edit mode fills the form. Add mode leaves the dropdown's first item and an
            // empty text box.
            if (optype!=1)
            {
                // With a contact person key, the entry is read by id from the store. If it is
                // gone, a message is shown and the window closes, and the return skips the rest of
                // loading.
                if (!string.IsNullOrEmpty(uid))
                {
                    CustOtherContact cocEntity = contactManbll.GetOtherContactByCoCID(CocID);
                    if (cocEntity == null)
                    {
                        DisplayClientMessageByLanKey("COMMON_Message_HasDelete");
                        ExecuteClientFunction("CloseWindow()");
                        return;
                    }
                    // If the stored type code is not in the dropdown, FindByValue returns null and
                    // the default selection stays.
                    ListItem cocTypeCdItem = ddlContactMethod.Items.FindByValue(cocEntity.COC_TYPE_CD.ToString());
                    if (cocTypeCdItem != null)
                        cocTypeCdItem.Selected = true;
                    txtInfo.Text = cocEntity.COC_VALUE;
                }
                else
                {
                    // Without a key, the entry is taken from the session list by id. If none
                    // matches, the form stays empty.
                    if (Othercontacts != null)
                    {
                        foreach (CustOtherContact otherEntity in Othercontacts)
                        {
                            if (otherEntity.COC_ID == CocID)
                            {
                                ListItem cocTypeCdItem = ddlContactMethod.Items.FindByValue(otherEntity.COC_TYPE_CD.ToString());
                                if (cocTypeCdItem != null)
                                    cocTypeCdItem.Selected = true;
                                txtInfo.Text = otherEntity.COC_VALUE;
                                break;
                            }
                        }
                    }
                }
            }
        }
    }

    protected void btnSave_Click(object sender, EventArgs e)
    {
        // A second click after a successful save does nothing, so the same entry cannot be added
        // twice.
        if (this.ViewState["hasSave"]!=null && this.ViewState["hasSave"].ToString()=="1")
        {
            return;
        }

        // Empty or whitespace-only text returns without any message.
        if (string.IsNullOrEmpty(txtInfo.Text.Trim()))
        {
            return;
        }
        string uid = Request.QueryString["COC_CCM_KEY"];
        CustOtherContact cocEntity = new CustOtherContact();
        cocEntity.COC_CCM_KEY = uid;
        cocEntity.COC_TYPE_CD = Method.FixToInt(ddlContactMethod.SelectedValue);
        cocEntity.COC_TYPE_NAME = ddlContactMethod.SelectedItem.Text;
        cocEntity.COC_VALUE = txtInfo.Text.Trim();

        // The duplicate check runs against the session list for both modes. When the session holds
        // no list, nothing counts as a duplicate.
        bool hasexsit = isExist(cocEntity);
        if (hasexsit)
        {
            lblMsg.Text = string.Format(GetMutillanguage("SalesBehavior_othercontact_exist"), cocEntity.COC_TYPE_NAME, cocEntity.COC_VALUE);
            return;
        }

        if (!string.IsNullOrEmpty(uid))
        {
            bool suc = false;
            if (optype == 1)
            {
                // After the store insert, the entry is also appended to an existing session list.
                // Its id is the list count plus one, so with two entries the new one gets 3.
                suc = contactManbll.AddOtherContact(cocEntity);
                if (Othercontacts != null && !Othercontacts.Contains(cocEntity))
                {
                    cocEntity.COC_ID = Othercontacts.Count + 1;
                    Othercontacts.Add(cocEntity);
                }
            }
            else
            {
                // The entry is read again before updating. A null result or id 0 is treated as
                // deleted, and the window closes without saving.
                CustOtherContact cocEntityold = contactManbll.GetOtherContactByCoCID(CocID);
                if (cocEntityold == null || cocEntityold.COC_ID == 0)
                {
                    DisplayClientMessageByLanKey("COMMON_Message_HasDelete");
                    ExecuteClientFunction("CloseWindow()");
                    return;
                }
                cocEntity.COC_ID = CocID;
                suc = contactManbll.UpdateOtherContact(cocEntity);
                
                // The session copy with the same id is replaced by the new object so both stay in
                // step. The null test in the loop condition skips this when there is no list.
                for (int i = 0; Othercontacts != null && i < Othercontacts.Count; i++)
                {
                    if (Othercontacts[i].COC_ID == CocID)
                    {
                        Othercontacts[i] = cocEntity;
                        break;
                    }
                }
            }

            // Only a successful store call sets the saved flag, writes the business log and closes
            // the window. On failure the dialog stays open with an error.
            if (suc)
            {
                ViewState["hasSave"] = "1";
                LogHelper.WriteBusinessLog(ConstantEnum.LogClass.CustMngement_ContactPerson_EditContactWay, uid, UserInfo.EMP_EMP_NO, ConstantEnum.LogEditType.EditType_Main);
                ExecuteClientFunction("CloseWindow()");
            }
            else
            {
                lblMsg.Text = GetMutillanguage("COMMON_Message_Save_Faild");
            }
        }
        else
        {
            if (Othercontacts == null)
            {
                // With no key and no list yet, a new list is created and stored in the session
                // before the first entry is added.
                Othercontacts = new List<CustOtherContact>();
            }
            if (optype == 1)//添加
            {
                if (!Othercontacts.Contains(cocEntity))
                {
                    // Ids follow the list count. With entries 1 and 2, a new entry gets 3.
                    cocEntity.COC_ID = Othercontacts.Count + 1;
                    Othercontacts.Add(cocEntity);
                    ViewState["hasSave"] = "1";
                    ExecuteClientFunction("CloseWindow()");
                }
                else
                {
                    lblMsg.Text = string.Format(GetMutillanguage("SalesBehavior_othercontact_exist"), cocEntity.COC_TYPE_NAME, cocEntity.COC_VALUE);
                }
            }
            else
            {
                // The matching entry is changed in place, so the list in the session sees the new
                // values. If no id matches, nothing changes but the save still counts and the
                // window closes.
                foreach (CustOtherContact otherEntity in Othercontacts)
                {
                    if (otherEntity.COC_ID == CocID)
                    {
                        otherEntity.COC_TYPE_CD = cocEntity.COC_TYPE_CD;
                        otherEntity.COC_TYPE_NAME = cocEntity.COC_TYPE_NAME;
                        otherEntity.COC_VALUE = cocEntity.COC_VALUE;
                        break;
                    }
                }
                ViewState["hasSave"] = "1";
                ExecuteClientFunction("CloseWindow()");
            }
        }
    }
    
    /// <summary>
    /// A duplicate means the same type code and the same value, compared exactly. In add mode
    /// (CocID 0) any match counts. When editing, the entry being edited is skipped, so saving entry
    /// 2 unchanged passes but giving it the values of entry 1 is rejected.
    /// </summary>
    private bool isExist(CustOtherContact otherconatact)
    {
        bool exsts = false;
        if (Othercontacts != null)
        {
            foreach (CustOtherContact otherEntity in Othercontacts)
            {
                if (CocID == 0)
                {
                    if (otherEntity.COC_TYPE_CD == otherconatact.COC_TYPE_CD && otherEntity.COC_VALUE == otherconatact.COC_VALUE)
                    {
                        exsts = true;
                        break;
                    }
                }
                else
                {
                    if (otherEntity.COC_TYPE_CD == otherconatact.COC_TYPE_CD && otherEntity.COC_VALUE == otherconatact.COC_VALUE && otherEntity.COC_ID != CocID)
                    {
                        exsts = true;
                        break;
                    }
                }
            }
        }
        return exsts;
    }
}
