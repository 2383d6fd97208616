/*
 * Shows and edits two settings, promotion and marketing, each as a radio list filled from the same
 * code list. The lists start read-only. Update unlocks both, Save writes both values in one
 * PromotionSet through the business layer and locks them on success, and Cancel reloads the stored
 * values. Save and Update appear only to users with update rights on system settings.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Lorrolio.CRMS.BLL.SystemSetting;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Common.Controls;
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.Entities.Customer;
using Lorrolio.CRMS.Entities.SystemSetting;

public partial class SystemSetting_PromotionInfo : PageBase
{
    PromotionSetBL setBl = new PromotionSetBL();
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            AuthorizationReview(ConstantEnum.UserControl.SYSTEM_SETTING);
            btnSave.Visible = btnUpdate.Visible = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.SYSTEM_SETTING, ConstantEnum.Operate.Update);
            UIHelper.BindCodesToRbl(rblEnd1, ConstantEnum.CodeType.ENDORNOT.ToString());
            UIHelper.BindCodesToRbl(rblEnd2, ConstantEnum.CodeType.ENDORNOT.ToString());
            InitData();


        }
    }

    private void InitData()
    {
        rblEnd1.Enabled = false;
        rblEnd2.Enabled = false;
        // rblEnd1 holds the promotion setting and rblEnd2 the marketing setting. Each stored value
        // must match an item in the code list, or setting SelectedValue throws.
        rblEnd1.SelectedValue = setBl.GetPromotionSet().ToString();
        rblEnd2.SelectedValue = setBl.GetMarketingSet().ToString();

    }
   
    protected void btnUpdate_Click(object sender, EventArgs e)
    {
        lblMsg.Text = "";
        btnCancel.Visible = true;
        btnSave.Enabled = true;
        btnUpdate.Visible = false;
        rblEnd1.Enabled = true;
        rblEnd2.Enabled = true;
    }
    protected void btnSave_Click(object sender, EventArgs e)
    {
        // Save is disabled while the update runs and enabled again only on failure, so a failed
        // save can be tried again.
        btnSave.Enabled = false;
        PromotionSet model = new PromotionSet();
        model.PROMOTION_SET = Method.FixToInt(rblEnd1.SelectedValue);
        model.MARKETING_SET = Method.FixToInt(rblEnd2.SelectedValue);
        if (setBl.Update(model))
        {
            LogHelper.WriteBusinessLog(ConstantEnum.LogClass.OFF0000926, "", UserInfo.EMP_EMP_NO, ConstantEnum.LogEditType.Update);
            lblMsg.Text = GetMutillanguage("COMMON_Message_Save_OK");
            btnUpdate.Visible = true;
            btnCancel.Visible = false;
            rblEnd1.Enabled = false;
            rblEnd2.Enabled = false;
        }
        else
        {
            lblMsg.Text = GetMutillanguage("COMMON_Message_Save_Faild");
            btnSave.Enabled = true;
        }
    }
    protected void btnCancel_Click(object sender, EventArgs e)
    {
        InitData();
        btnSave.Enabled = false;
        // Rights are checked again on cancel because the Update button was hidden during editing.
        btnSave.Visible = btnUpdate.Visible = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.SYSTEM_SETTING, ConstantEnum.Operate.Update);
        btnCancel.Visible = false;
        lblMsg.Text = "";
    }
}
