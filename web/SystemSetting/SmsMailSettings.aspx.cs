/*
 * Edits which receive types apply to SMS and to email, each stored as a comma-separated config
 * string of slots where "1" means selected, "0" means shown but not selected, and "9" marks the
 * end. First load builds the check box items from each stored string with showMsgType, then ticks
 * them with setMsgType, and the page starts read-only. Update unlocks the lists, and Save turns
 * them back into slot strings with getMsgType. Cancel re-reads the stored values and resets only
 * the ticks.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.BLL;
using Lorrolio.CRMS.Common;
using System.Data.SqlClient;
using Lorrolio.CRMS.BLL.SystemSetting;

public partial class SystemSetting_SmsMailSettings : PageBase
{
    private SMSSettingBL sbl = new SMSSettingBL();

    protected void Page_Load(object sender, EventArgs e)
    {
        AuthorizationReview(ConstantEnum.UserControl.SmsMailSetting);
        if (!this.IsPostBack)
        {
            string smsVal = sbl.GetSysConfigValue(ConstantEnum.SysConfig.SMS_ReceiveType);
            string emalVal = sbl.GetSysConfigValue(ConstantEnum.SysConfig.EMail_ReceiveType);
            //初始checkboxlist
            showMsgType(cblSms, smsVal);
            showMsgType(cblEmail, emalVal);
            //初始值
            setMsgType(cblSms, smsVal);
            setMsgType(cblEmail, emalVal);

            cblSms.Enabled = false;
            cblEmail.Enabled = false;
            btnSave.Enabled = false;
            btnCancel.Visible = false;
            // Save and Update appear only for users with modify rights; Save stays disabled until
            // Update is clicked.
            btnSave.Visible = btnUpdate.Visible = Authorization.Validate(base.UserInfo.USER_ID, ConstantEnum.UserControl.SmsMailSetting, ConstantEnum.Operate.MODIFIED);
        }
    }

    /// <summary>
    /// 保存
    /// </summary>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        string smsVal = getMsgType(cblSms);
        string emalVal = getMsgType(cblEmail);
        // Both settings are written and the log entry and success message follow without checking
        // a result.
        sbl.UpdateSysValue((int)Lorrolio.CRMS.Entities.ConstantEnum.SysConfig.SMS_ReceiveType, smsVal);
        sbl.UpdateSysValue((int)Lorrolio.CRMS.Entities.ConstantEnum.SysConfig.EMail_ReceiveType, emalVal);
        LogHelper.WriteBusinessLog(ConstantEnum.LogClass.SmsMailSetting, "", UserInfo.EMP_EMP_NO, ConstantEnum.LogEditType.UPDATE);
        lblMsg.Text = GetMutillanguage("COMMON_Message_Save_OK");
        cblSms.Enabled = false;
        cblEmail.Enabled = false;
        btnSave.Enabled = false;
        btnCancel.Visible = false;
        btnUpdate.Visible = true;
    }

    /// <summary>
    /// 修改
    /// </summary>
    protected void btnUpdate_Click(object sender, EventArgs e)
    {
        cblSms.Enabled = true;
        cblEmail.Enabled = true;
        btnSave.Enabled = true;
        btnCancel.Visible = true;
        btnUpdate.Visible = false;
    }

    /// <summary>
    /// 取消
    /// </summary>
    protected void btnCancel_Click(object sender, EventArgs e)
    {
        // Only the ticks are reset; the items built on first load remain through view state.
        string smsVal = sbl.GetSysConfigValue(ConstantEnum.SysConfig.SMS_ReceiveType);
        string emalVal = sbl.GetSysConfigValue(ConstantEnum.SysConfig.EMail_ReceiveType);
        setMsgType(cblSms, smsVal);
        setMsgType(cblEmail, emalVal);

        cblSms.Enabled = false;
        cblEmail.Enabled = false;
        btnSave.Enabled = false;
        btnCancel.Visible = false;
        btnUpdate.Visible = true;
        lblMsg.Text = "";
    }

    /// <summary>
    /// 绑定CheckBoxList
    /// </summary>
    private void showMsgType(CheckBoxList cbl, string val)
    {
        // Adds one item per "0" or "1" slot, using slot number i+1 as the value and localized text
        // "SystemSetting_ReceiveType" plus that number, and stops at the first "9". For example,
        // "1,0,9,9,9,9,9" yields items valued "1" and "2".
        if (string.IsNullOrEmpty(val)) return;
        string[] arrVal = val.Split(new char[] { ',' });        

        for (int i = 0; i < arrVal.Length; i++)
        {
            string ccc="SystemSetting_ReceiveType" + (i+1).ToString();
            if (arrVal[i].ToString() == "1" || arrVal[i].ToString() == "0")
            {
                cbl.Items.Add(new ListItem(GetMutillanguage(ccc), Convert.ToString(i + 1)));
            }
            if (arrVal[i].ToString() == "9")
            {
                return;
            }
        }
    }
    /// <summary>
    /// 获取checkboxlist的值
    /// </summary>
    private string getMsgType(CheckBoxList cbl)
    {
        // There are seven slots. The first two default to "0" and the rest to "9", which
        // showMsgType reads as the end of the list. Each shown box writes "1" or "0" into its slot.
        string[] arr_val = new string[] { "0", "0", "9", "9", "9", "9", "9" };
        for (int i = 0; i < cbl.Items.Count; i++)
        {
            if (cbl.Items[i].Selected)
            {
                int selectedIndex = Convert.ToInt32(cbl.Items[i].Value);            
                // The item value minus one maps back to its slot; an item valued "2" writes into
                // arr_val[1].
                arr_val[selectedIndex - 1] = "1";
            }
            else
            {
                arr_val[Convert.ToInt32(cbl.Items[i].Value) - 1] = "0";
            }
        }

        string strRtn = string.Empty;
        // Always joins all seven slots; with the first of two boxes ticked the result is
        // "1,0,9,9,9,9,9".
        for (int j = 0; j < arr_val.Length; j++)
        {
            if (j == 0)
            {
                strRtn = arr_val[j].ToString();
            }
            else
            {
                strRtn = strRtn + "," + arr_val[j].ToString();
            }
        }
        return strRtn;
    }
    /// <summary>
    /// 设置CheckBoxList选中的值
    /// </summary>
    private void setMsgType(CheckBoxList cbl, string val)
    {
        if (String.IsNullOrEmpty(val)) return;

        string[] arrVal = val.Split(new char[] { ',' });

        for (int i=0;i<cbl.Items.Count;i++)
        {
            // Items are matched to slots by position, which lines up with showMsgType because it
            // adds items in slot order for each leading "0" or "1" slot.
            cbl.Items[i].Selected = arrVal[i].ToString() == "1" ? true : false;
        }
    }
}
