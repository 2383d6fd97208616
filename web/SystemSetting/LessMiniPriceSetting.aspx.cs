/*
 * Lets a user view and change three on/off flags kept together in one system setting as a
 * comma-separated string, in the order order, quotation, contract. First load reads the stored
 * string into three check boxes and locks them. Update unlocks them, Save writes them back and
 * relocks them on success, and Cancel reloads the stored value and relocks them. The
 * SmsMailSetting permission controls access to the page and whether the Save and Update buttons
 * are shown.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.BLL;
using Lorrolio.CRMS.Common;
using System.Data.SqlClient;
using Lorrolio.CRMS.BLL.SystemSetting;
using Lorrolio.CRMS.Entities.SystemSetting;

public partial class SystemSetting_LessMiniPriceSetting : PageBase
{
    private SysInfoBL sysInfoBl = new SysInfoBL();

    protected void Page_Load(object sender, EventArgs e)
    {
        AuthorizationReview(ConstantEnum.UserControl.SmsMailSetting);
        if (!this.IsPostBack)
        {
            PageDataBind();

            cbOrder.Enabled = false;
            cbQuotation.Enabled = false;
            cbContract.Enabled = false;
            btnSave.Enabled = false;
            btnCancel.Visible = false;
            // Save and Update appear only for users with modify rights; Save also stays disabled
            // until Update has been clicked.
            btnSave.Visible = btnUpdate.Visible = Authorization.Validate(base.UserInfo.USER_ID, ConstantEnum.UserControl.SmsMailSetting, ConstantEnum.Operate.MODIFIED);

        }
    }

    protected void btnSave_Click(object sender, EventArgs e)
    {
        string orderChecked = cbOrder.Checked ? "1" : "0";
        string quotationChecked = cbQuotation.Checked ? "1" : "0";
        string contractChecked = cbContract.Checked ? "1" : "0";

        // Slot order must match the indexes PageDataBind reads back; for example, ticking order
        // and contract but not quotation stores "1,0,1".
        string strVal = string.Format("{0},{1},{2}", orderChecked, quotationChecked, contractChecked);
        int rt = sysInfoBl.Update((int)Lorrolio.CRMS.Entities.ConstantEnum.SysInfo.NotAllowOrderPriceLtMinimumPrice, strVal);
        // The log entry, relock and success message happen only when the update reports affected
        // rows; on 0 the boxes stay editable and no message is shown.
        if (rt > 0)
        {
            LogHelper.WriteBusinessLog(ConstantEnum.LogClass.LessThanMiniPriceConstraintSetting, "", UserInfo.EMP_EMP_NO, ConstantEnum.LogEditType.UPDATE);
            cbOrder.Enabled = false;
            cbQuotation.Enabled = false;
            cbContract.Enabled = false;
            btnSave.Enabled = false;
            btnCancel.Visible = false;
            btnUpdate.Visible = true;
            lblMsg.Text = GetMutillanguage("COMMON_Message_Save_OK");
        }
    }

    protected void btnUpdate_Click(object sender, EventArgs e)
    {
        cbOrder.Enabled = true;
        cbQuotation.Enabled = true;
        cbContract.Enabled = true;
        btnSave.Enabled = true;
        btnCancel.Visible = true;
        btnUpdate.Visible = false;
    }

    protected void btnCancel_Click(object sender, EventArgs e)
    {
        PageDataBind();
        cbOrder.Enabled = false;
        cbQuotation.Enabled = false;
        cbContract.Enabled = false;
        btnSave.Enabled = false;
        btnCancel.Visible = false;
        btnUpdate.Visible = true;
        lblMsg.Text = "";
    }

    private void PageDataBind()
    {
        SysInfo si = sysInfoBl.Select((int)Lorrolio.CRMS.Entities.ConstantEnum.SysInfo.NotAllowOrderPriceLtMinimumPrice);
        if (si != null)
        {
            string val = si.Sys_Value;
            string[] arrVal = val.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            // Any slot other than "0" counts as checked, so "1" ticks the box.
            cbOrder.Checked = arrVal[0].Equals("0") ? false : true;
            cbQuotation.Checked = arrVal[1].Equals("0") ? false : true;
            cbContract.Checked = arrVal[2].Equals("0") ? false : true;
        }
    }
}
