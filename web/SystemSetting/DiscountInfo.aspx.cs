/*
 * Lets a user view and change the single discount-type setting, which is shown as a radio list
 * filled from the discount-type code table. The page starts read-only. Update unlocks the list,
 * Save writes the chosen value through the business layer and locks the list again, and Cancel
 * reloads the stored value and restores the buttons. Which buttons show depends on whether the
 * user holds update rights on system settings.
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

public partial class SystemSetting_DiscountInfo : PageBase
{
    DiscountBL disBl = new DiscountBL();
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            AuthorizationReview(ConstantEnum.UserControl.SYSTEM_SETTING);
            // Users without update rights on system settings see neither Save nor Update, so the
            // page stays read-only for them.
            btnSave.Visible = btnUpdate.Visible = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.SYSTEM_SETTING, ConstantEnum.Operate.Update);
            UIHelper.BindCodesToRbl(rblDiscountType, ConstantEnum.CodeType.DISCOUNT_TYPE_CD.ToString());

            InitData();


        }
    }

    private void InitData()
    {
        rblDiscountType.Enabled = false;
        // The stored type is turned into text to select the matching item, so the code table must
        // hold an item with that value.
        rblDiscountType.SelectedValue = disBl.GetDiscountType().ToString();

        
    }

    protected void btnUpdate_Click(object sender, EventArgs e)
    {
        lblMsg.Text = "";
        btnCancel.Visible = true;
        btnSave.Enabled = true;
        btnUpdate.Visible = false;
        rblDiscountType.Enabled = true;
       
    }
    protected void btnSave_Click(object sender, EventArgs e)
    {
        btnSave.Enabled = false;
       
        if (disBl.Update(Method.FixToInt(rblDiscountType.SelectedValue)))
        {
            LogHelper.WriteBusinessLog(ConstantEnum.LogClass.OFF0000925, "", UserInfo.EMP_EMP_NO, ConstantEnum.LogEditType.Update);
            lblMsg.Text = GetMutillanguage("COMMON_Message_Save_OK");
            btnUpdate.Visible = true;
            btnCancel.Visible = false;
            rblDiscountType.Enabled = false;
            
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
        btnSave.Visible = btnUpdate.Visible = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.SYSTEM_SETTING, ConstantEnum.Operate.Update);
        btnCancel.Visible = false;
        lblMsg.Text = "";
    }
}
